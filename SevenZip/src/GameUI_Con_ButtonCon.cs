/*
 * Records itself as Ins and opens its prefab without a blocking panel or uiList registration.
 */
using UnityEngine;

public class GameUI_Con_ButtonCon: GameUIConbase
{
    public static GameUI_Con_ButtonCon Ins;
    void Awake()
    {
        Ins = this;
    }
    public override GameObject InstanceUIObj()
    {
        InitObj();
        // The instance lives in a local, so the base obj field used by Close is not set.
        GameObject obj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(this.uiObjName));
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.SetActive(true);       
        this.InitData();
        return obj;
    }
}
