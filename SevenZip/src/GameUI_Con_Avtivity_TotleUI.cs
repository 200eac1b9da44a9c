/*
 * Tracks which activity page to open and builds its panel as a child of this object.
 */
using UnityEngine;


public class GameUI_Con_Avtivity_TotleUI : GameUIConbase
{
	public static GameUI_Con_Avtivity_TotleUI Ins=null;

	/// <summary>
	/// Set in the inspector; Awake and ResetOpenUIType copy it into curType.
	/// </summary>
	public GameUIType defaultOpenType = GameUIType.Game_Activity_Eat;
	
	public GameUIType curType;
	
	void Awake()
	{
		Ins=this;
		curType = defaultOpenType;
	}
	
	/// <summary>
	/// Loads the uiObjName prefab from Resources, parents the copy here and resets its local
	/// transform.
	/// </summary>
	public override GameObject InstanceUIObj()
	{
		GameObject   uiObj = (GameObject)Instantiate((GameObject)Resources.Load(uiObjName));
		uiObj.transform.parent = gameObject.transform;
		uiObj.transform.localPosition = Vector3.zero;
		uiObj.transform.localRotation = Quaternion.identity;
		uiObj.transform.localScale = new Vector3(1,1,1);
		uiObj.SetActive(true);	
		return uiObj;
	}

	public void ResetOpenUIType()
	{
		curType = defaultOpenType;
	}
}
