/*
 * Opens its prefab with both hooks but without a blocking panel or uiList registration.
 */
using UnityEngine;

public class GameUI_Con_WakeUp : GameUIConbase
{
    public static GameUI_Con_WakeUp Ins;
    void Awake()
    {
        Ins = this;
    }
    public override GameObject InstanceUIObj()
    {
         InitObj();
         // Kept in a local, so the base obj field that Close destroys is not set here.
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
