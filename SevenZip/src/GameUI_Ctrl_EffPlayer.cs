/*
 * Loads a UI effect prefab from Resources at "UIEff/" plus effName and attaches it as a child with
 * zero local offset and no rotation. Play destroys the previous instance first, while Clear drops
 * the reference without destroying the object.
 */
using UnityEngine;

public class GameUI_Ctrl_EffPlayer : MonoBehaviour 
{	
	public string effName;
	public GameObject effObj;

	public void Clear()
	{
		effObj = null;
	}

	public void Play()
	{
		if(effObj != null)
		{
			Destroy(effObj);
		}
		effObj = Instantiate(Resources.Load("UIEff/"+effName.ToString())) as GameObject;
		effObj.transform.parent = this.gameObject.transform;
		effObj.transform.localPosition = Vector3.zero;
		effObj.transform.localRotation = Quaternion.identity;
		effObj.transform.localScale = new Vector3(1,1,1);
	}
}
