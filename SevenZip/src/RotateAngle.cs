/*
 * Spins the object by Angle degrees per second about its local axes.
 */
using UnityEngine; 

public class RotateAngle : MonoBehaviour
{
	
	public Vector3 Angle=Vector3.zero;
	
	void LateUpdate()
	{
		Vector3 Temp=Angle*Time.deltaTime;
		this.transform.Rotate(Temp);
	}
}
