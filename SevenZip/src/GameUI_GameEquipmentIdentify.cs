/*
 * Runs the identify panel for the equipment in the static equipmentId. Awake registers the
 * instance, subscribes to GameEquipment's identify-OK event and fills the labels from the shared
 * equipment record and the first identify message for that equipment. Clicking identify sends a
 * request through GameEquipment, after a confirm dialog when plusLevel is above 1. The server
 * answer arrives in GameIdentifyEquipmentOKCallBack, which writes the new level, type and value
 * back into the shared record, shows them and switches the buttons to re-identify and ensure.
 * Closing fires the close event, unsubscribes, clears Ins and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GameEquipmentIdentify : GameUI
{
    /// <summary>
    /// Awake reads this through Init, so it must be set before the panel object is created.
    /// </summary>
    public static string equipmentId;
    /// <summary>
    /// Set in Awake and set back to null in Close.
    /// </summary>
    public static GameUI_GameEquipmentIdentify Ins;

    public UILabel equipmentName;//装备名字	
    public UILabel costItemNum;//消耗幸运符数量
    public UILabel costCoinNum;//消耗金币数

    public UILabel addValueBefore;//鉴定前属性描述
    public UILabel addValueAfter;//鉴定后属性描述
    public UILabel addValueMax;//属性最大值

    public UITexture icon;//装备图标
    public UITexture matIcon;//材料图标

    public GameObject btn_Identify;//鉴定按钮
    public GameObject btn_ReIdentify;//重鉴按钮
    public GameObject btn_Ensure;//确认（停）按钮

    public delegate void CloseEquipmentIdentifyCallBack();
    // 背包界面 刷新回调
    public event CloseEquipmentIdentifyCallBack closeEquipmentIdentifyCallBack;

    /// <summary>
    /// GameIdentifyEquipmentOKCallBack looks entries up by res.type.ToString(), so the keys are
    /// type numbers as strings.
    /// </summary>
    Dictionary<string, IdentifyMessage> messages;//key为种类，该装备有多少种材料就有多少个messages
    IdentifyMessage tempMessage;//消耗的材料的鉴定信息

    /// <summary>
    /// Subscribing before Init means a reply can be received as soon as the panel exists.
    /// </summary>
    void Awake()
    {
        Ins = this;
        InitCallBack();
        Init();
    }
    public GameObject iconEffect;
    public GameObject valueEffect;
    public Transform iconPos;
    public Transform valuePos;
    void InstantiateEffect()
    {
        GameObject eff = Instantiate(iconEffect) as GameObject;
        eff.transform.parent = iconPos;
        eff.transform.localPosition = Vector3.zero;
        eff.transform.localScale = Vector3.one;

        GameObject valueEff = Instantiate(valueEffect) as GameObject;
        valueEff.transform.parent = valuePos;
        valueEff.transform.localPosition = Vector3.zero;
        valueEff.transform.localScale = Vector3.one;
    }

    public override void Init()
    {
        base.Init();

        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ctrl.icon);

        equipmentName.text = ctrl.name;

        messages = ClientEquipment.Instance.dic_IdentifyMessage[ctrl.equipId];
        // This empty instance is kept only when messages has no entries; otherwise the loop
        // replaces it.
        tempMessage = new IdentifyMessage();
        // Takes only the first entry in enumeration order. Its item and gold drive the cost labels
        // and the item id sent with every request.
        foreach (KeyValuePair<string, IdentifyMessage> value in messages)
        {
            tempMessage = value.Value;
            break;
        }
        ClientItemCtrl itemCtrl = ClientItemData.Instance.datas[tempMessage.itemId];

        // Shows owned over required, e.g. 3 owned and 5 needed gives "3/5".
        costItemNum.text = GameItemData.Instance.GetItemCount(tempMessage.itemId) + "/" + tempMessage.itemCount;
        costCoinNum.text = tempMessage.gold.ToString();

        matIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon);

        // A plusType of 0 shows a language text. Any other type shows e.g. "LV.2 <type text> 15".
        if (ctrl.plusType == 0)
        {

            addValueBefore.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_377);

        }
        else
        {


            addValueBefore.text = "LV." + ctrl.plusLevel + " " + GameUI_Detail_Equipment.GetTypeDetail(ctrl.plusType) + " " + ctrl.plusValue;

        }

        // Placeholder until a server answer fills the real result.
        addValueAfter.text = string.Format("LV.1 ????");
        addValueMax.text = string.Empty;

        // Start state: only identify is visible. The OK callback shows re-identify and ensure, and
        // ClickEnsure returns to this state.
        btn_Identify.SetActive(true);
        btn_ReIdentify.SetActive(false);
        btn_Ensure.SetActive(false);
    }



    public void ClickIdentify()
    {
        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];
        // Above level 1, IdentifyEquipment is attached to the confirm dialog's callback, so the
        // request is sent only when the player confirms.
        if (ctrl.plusLevel > 1)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_378));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += IdentifyEquipment;
        }
        else
        {
            IdentifyEquipment();
        }
    }
    public void ClickReIdentify()
    {
        // The last result becomes the "before" value before the next roll is requested.
        addValueBefore.text = addValueAfter.text;
        IdentifyEquipment();
    }
    public void IdentifyEquipment()
    {

        // Only sends the request. The labels change later in GameIdentifyEquipmentOKCallBack.
        GameEquipment.Instance.IdentifyEquipment(equipmentId, tempMessage.itemId);

    }
    public void ClickEnsure()
    {
        btn_Identify.SetActive(true);
        btn_ReIdentify.SetActive(false);
        btn_Ensure.SetActive(false);

        // Accepting keeps the shown result as the current value.
        addValueBefore.text = addValueAfter.text;
    }
    public void GameIdentifyEquipmentOKCallBack(ServerEquipmentIdentifyFeedBack res)
    {
        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];
        // Writing into the shared record lets other screens that read it see the new values.
        // Progress exp restarts at 0.
        ctrl.plusLevel = res.level;
        ctrl.plusExp = 0;
        ctrl.plusType = res.type;
        ctrl.plusValue = res.value;
        addValueAfter.text = "LV." + res.level + " " + GameUI_Detail_Equipment.GetTypeDetail(res.type) + " " + res.value;
        
        // The maximum for the rolled type is appended to a language text.
        IdentifyMessage message = messages[res.type.ToString()];
        addValueMax.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_379) + message.maximum;

        // Recounts owned items, because identifying consumed some.
        costItemNum.text = GameItemData.Instance.GetItemCount(tempMessage.itemId) + "/" + tempMessage.itemCount;

        btn_Identify.SetActive(false);
        btn_ReIdentify.SetActive(true);
        btn_Ensure.SetActive(true);
        InstantiateEffect();
    }

    void Close()
    {
        // The bag is notified first; then the panel unsubscribes so a destroyed panel gets no
        // replies.
        if (closeEquipmentIdentifyCallBack != null)
            closeEquipmentIdentifyCallBack();

        UnitCallBack();

        Ins = null;

        Destroy(gameObject);
    }

    public void ClickClose()
    {
        // Going through CloseUI runs the base close before Close destroys the object.
        CloseUI(GameUIType.NONE);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();

    }


    public override void InitCallBack()
    {
        GameEquipment.Instance.gameIdentifyEquipOKCallBack += GameIdentifyEquipmentOKCallBack;
    }

    public override void UnitCallBack()
    {
        GameEquipment.Instance.gameIdentifyEquipOKCallBack -= GameIdentifyEquipmentOKCallBack;
    }

}
