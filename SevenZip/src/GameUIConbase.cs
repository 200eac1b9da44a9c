/*
 * Opens a UI prefab loaded from Resources by uiObjName under this holder. InitObj runs before the
 * prefab is created and InitData after it, and subclasses use InitObj to hand static parameters to
 * the target UI. When hide is set, a HidePanel is added to block the UI behind it.
 */
using UnityEngine;

public class GameUIConbase : MonoBehaviour
{
    public string uiObjName;
    /// <summary>
    /// Holds only the latest instance, and Close destroys this one.
    /// </summary>
    private GameObject obj;
    public bool hide = true;//默认有屏蔽层。即需要屏蔽其他UI界面对该UI界面的操作
    public virtual GameObject InstanceUIObj()
    {
        InitObj();
        obj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(this.uiObjName));
        GameUI gameUI = obj.GetComponent<GameUI>();
        if (gameUI != null)
        {
            GameUI_MainManager.uiList.Add(gameUI);
        }
        obj.transform.parent = this.gameObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.SetActive(true);
        //挂载 屏蔽背景
        if (hide)
        {
            GameObject panel = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GameUIPrefab/HidePanel"));
            // The prefab must have at least one child, because the panel is attached to its first
            // child.
            panel.transform.parent = obj.transform.GetChild(0).transform;
            panel.transform.localPosition = new Vector3(0, 0, 10);//这样能能保证比背景ui界面至少高1层
            panel.transform.localRotation = Quaternion.identity;
            panel.transform.localScale = new Vector3(3000, 3000, 1);
        }
       

        this.InitData();
        return obj;
    }
    public virtual void InitObj()
    {
        
    }

    public virtual void Close()
    {     
        GameObject.Destroy(obj);
    }

    public virtual void InitData() { }
}
