/*
 * Places one potential marker on the line from the local origin toward MaxPos, at the fraction
 * value/max. Init caches that line's direction and length. For example, MaxPos at (0,100,0) with
 * max 200 and now 50 gives (0,25,0), and ResetData(30) gives 80/200, placing the marker at
 * (0,40,0).
 */
using UnityEngine;

public class GameUI_Ctrl_PotentialPoint : MonoBehaviour {
	
	public PotentialType mType;
	
	public GameObject MaxPos;
	
	public int maxVal;
	public int nowVal;
	
	public UILabel nowPoint;
	public UILabel addPoint;
	
	private float per;
	private float dis;
	private Vector3 dir;
	
	public void Clear() {
		MaxPos 		= null;
		nowPoint 	= null;
		addPoint 	= null;
	}
	
	public void Init(int now,int max) {
		nowVal = now;
		
		maxVal = max;
		
		dis 	= Vector3.Distance(Vector3.zero,MaxPos.transform.localPosition);
		
		dir 	= MaxPos.transform.localPosition - Vector3.zero;
		dir.Normalize();
	}
	
	public void CheckPos() {
		per = (float)nowVal/(float)maxVal;
		this.gameObject.transform.localPosition = dir * dis * per;
	}
	
	public void ResetData(int addPoint) {
		per = ((float)nowVal + (float)addPoint) / maxVal;
		
		this.gameObject.transform.localPosition = dir * dis * per;
	}
	
	public void ResetData() { CheckPos(); }
}
