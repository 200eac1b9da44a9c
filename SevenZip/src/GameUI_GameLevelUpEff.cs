/*
 * Plays a level-up effect when ServerPlayer reports a new player level, subscribing in Awake and
 * unsubscribing in OnDestroy. The level is always stored, but the effect plays only when the
 * current scene is City or FieldMap, and then 0.5 seconds later.
 */
using UnityEngine;

public class GameUI_GameLevelUpEff : MonoBehaviour
{
    public static GameUI_GameLevelUpEff Ins;
    public string Prefab_Path;
    private GameObject Prefab_obj;

    private void Awake()
    {
        Ins = this;
        ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += new ServerPlayer.ServerUpdatePlayerLevelCallBack(this.LevelUPCallBack);
    }
    private void OnDestroy()
    {
        ServerPlayer.Instance.serverUpdatePlayerLevelCallBack -= new ServerPlayer.ServerUpdatePlayerLevelCallBack(this.LevelUPCallBack);
    }
    public void PlayAnim()
    {
        // Keeps at most one effect: the previous one is destroyed, the prefab loaded from
        // Prefab_Path is placed under this object, and each of its transforms takes this object's
        // layer so it is drawn by the same layer-culled cameras.
        if (Prefab_obj != null)
        {
            Destroy(Prefab_obj);
        }
        Prefab_obj = Instantiate(Resources.Load(Prefab_Path)) as GameObject;
        Prefab_obj.SetActive(true);
        Prefab_obj.transform.parent = this.transform;
        Prefab_obj.transform.localPosition = new Vector3(0f, 0f, -2200f);
        Prefab_obj.transform.localScale = Vector3.one;
        Transform[] objArr = Prefab_obj.GetComponentsInChildren<Transform>();

        foreach (Transform obj in objArr)
        {
            obj.gameObject.layer = this.gameObject.layer;
        }

        // The stored level reaches the effect only here, after the delay.
        Prefab_obj.GetComponent<LevelUpManager>().InitData(level);
    }
    private int level;
    public void LevelUPCallBack(int level)
    {
        this.level = level;
        if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
        {
            Invoke("PlayAnim", 0.5f);
        }
    }

    public void CloseUI()
    {
        if (Prefab_obj != null)
        {
            Destroy(Prefab_obj);
        }
    }

}
