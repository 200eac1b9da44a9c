/*
 * Opens its prefab with a blocking panel always attached, and skips the base InitObj and InitData
 * hooks and the uiList registration.
 */
using UnityEngine;

public class GameUI_Con_ListBattle : GameUIConbase
{

    public static GameUI_Con_ListBattle Ins;
    void Awake()
    {
        Ins = this;
    }
    /// <summary>
    /// Holds the latest instance apart from the base obj field, which is the one Close destroys.
    /// </summary>
    private GameObject tempObj;
    public override GameObject InstanceUIObj()
    {
        tempObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(this.uiObjName));
        tempObj.transform.parent = this.gameObject.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localRotation = Quaternion.identity;
        tempObj.transform.localScale = new Vector3(1, 1, 1);
        tempObj.SetActive(true);

        //挂载 屏蔽背景
        GameObject panel = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GameUIPrefab/HidePanel"));
        panel.transform.parent = tempObj.transform.GetChild(0).transform;//屏蔽panel的位置应该是这个UI界面最底下的bg上
        // Uses a z of 5 here, while the base places the panel at 10.
        panel.transform.localPosition = new Vector3(0, 0, 5);//这样能能保证比背景ui界面至少高1层
        panel.transform.localRotation = Quaternion.identity;
        panel.transform.localScale = new Vector3(3000, 3000, 1);


        return tempObj;
    }

}
