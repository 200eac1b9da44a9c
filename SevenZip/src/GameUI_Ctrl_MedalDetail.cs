using System;
using UnityEngine;

/// <summary>
/// 军团详细信息
/// </summary>
public class GameUI_Ctrl_MedalDetail : MonoBehaviour
{
    /// <summary>
    /// 静态实例
    /// </summary>
    public static GameUI_Ctrl_MedalDetail instance;
    /// <summary>
    /// 名称贴图
    /// </summary>
    public UITexture nameTex;
    /// <summary>
    /// 图标贴图
    /// </summary>
    public UITexture iconTex;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel levelLabel;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel descLabel;
    /// <summary>
    /// 增加的描述
    /// </summary>
    public UILabel[] addDescLabels;
    /// <summary>
    /// 军团Id
    /// </summary>
    string medalId;
    /// <summary>
    /// Last enabled instance wins the static slot; it is never cleared on destroy.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    void Update()
    {
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        // Textures are detached before the references are nulled, so calling Release twice throws
        // on the second call.
        nameTex.mainTexture = null;
        nameTex = null;
        iconTex.material = null;
        iconTex = null;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="medalId"></param>
    public void Init(string medalId)
    {
        // Throws KeyNotFoundException if the id is not in GameMedal datas.
        this.medalId = medalId;
        GameMedalCtrl gmc = GameMedal.Instance.datas[medalId];
        nameTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal("name"+gmc.id, false);
        iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(gmc.id, false);
        levelLabel.text = "Lv." + gmc.level;

        // One label per level, starting at level 1; every id_level key up to the label count must
        // exist in attributeDatas, e.g. 3 labels need id_1, id_2 and id_3.
        for (int i = 0; i < addDescLabels.Length; i++)
        {
            // The localized text is swapped for "+" inside the medal name, so a name with that
            // text reads as a bonus prefix before the value.
            addDescLabels[i].text = "LV." + (i+1) + ":" + gmc.data.name.Replace(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10129), "+") + ClientMedalData.Instance.attributeDatas[gmc.id + "_" + (i+1)].value;
        }
        descLabel.text = gmc.data.desc;
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    public void ClickClose()
    {
        gameObject.SetActive(false);
    }
}
