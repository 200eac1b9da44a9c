/*
 * Drives one grid slot on the capture and tame screen. InitData resets the slot to an empty look
 * and, for a grid that is not open, shows either a gem price or a VIP level depending on the grid
 * type. InitPetData fills the slot with a captured pet and GiveUpPet empties it again. Clicks are
 * routed by writing a method name into the UIButtonMessage on the same object: "ClickBuyGrid"
 * starts the confirm dialog, "ClickChoosePet" hands the pet to GameUI_CaptruePetTame, and an empty
 * name names no handler.
 */
using UnityEngine;

public class GameUI_Ctrl_CaptrueTameCtrl : MonoBehaviour
{
    /// <summary> 擷取進來的寵物Icon </summary>
    public UITexture Icon;
    public UITexture Icon_Bg;
    /// <summary> 還未開啟Root </summary>
    public GameObject buyRoot;
    /// <summary> VIP Root </summary>
    public GameObject vipRoot;
    /// <summary> 還未開啟所要消耗的鑽石 </summary>
    public UILabel label_CostUseGem;
    /// <summary> VIP不足的等級 </summary>
    public UILabel label_VipLevel;

    /// <summary> 驅使格子的種類 </summary>
    private eCaptrueGridType gridType;
    /// <summary> 現在是否有擷取進來的寵物 </summary>
    public bool isHavePet;
    /// <summary> 現在擷取桌建擷取進來的寵物的Ins Id </summary>
    public string petInsId;
    /// <summary> 現在擷取桌建擷取進來的寵物的Client Id </summary>
    public string clientId;
    /// <summary> 這個格子配置的Index(用以開啟判斷) </summary>
    public int gridIndex;
    /// <summary> 解鎖需要花費的鑽石 </summary>
    public int openGems;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData(ServerCaptrueGridCtrl ctrl, int index)
    {
        // Reset everything this method may set, so a reused slot does not keep the price, roots or
        // handler from an earlier call.
        openGems = 0;
        buyRoot.SetActive(false);
        vipRoot.SetActive(false);

        gridType = ctrl.gridType;
        gridIndex = index;

        // The UIButtonMessage must sit on this same GameObject; GetComponent returns null
        // otherwise and the assignment below would throw.
        UIButtonMessage buttonMsg = GetComponent<UIButtonMessage>();

        Icon.gameObject.SetActive(false);
        // Empty slots always use the "Q_Lv1" frame; InitPetData replaces it with the pet's quality
        // frame.
        Icon_Bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv1");
        buttonMsg.functionName = string.Empty;

        // 還沒有開啟的
        if (!ctrl.isOpen)
        {
            // An open grid never reaches this switch, so it keeps both roots hidden and no
            // handler. Only COST and VIP are handled; any other type also stays inert.
            switch (gridType)
            {
                // 付費
                case eCaptrueGridType.COST:
                    buyRoot.SetActive(true);
                    label_CostUseGem.text = ctrl.openGem.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_234);
                    // The price is kept in openGems because ClickBuyGrid and
                    // BuyGridConfirmCallBack run later without the ctrl.
                    openGems = ctrl.openGem;

                    buttonMsg.functionName = "ClickBuyGrid";

                    break;

                // VIP
                case eCaptrueGridType.VIP:
                    // A player at or above the VIP threshold for ctrl.index gets the same buy UI
                    // as a COST grid. For example, threshold 3 and vipLevel 3 gives the buy
                    // button. The threshold comes from ctrl.index, not the index parameter.
                    if (GamePlayer.Instance.data.vipLevel >= ClientVipData.Instance.GetCaptrueGridVIPCount(ctrl.index))
                    {
                        buyRoot.SetActive(true);
                        label_CostUseGem.text = ctrl.openGem.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_234);
                        openGems = ctrl.openGem;

                        buttonMsg.functionName = "ClickBuyGrid";
                    }
                    else if (PELTERIA_Helper.GetVipLock())
                    {
                        // Below the threshold, the requirement is shown only when GetVipLock
                        // returns true; otherwise the slot stays blank and unclickable.
                        vipRoot.SetActive(true);
                        label_VipLevel.text = ClientVipData.Instance.GetCaptrueGridVIPCount(ctrl.index).ToString();
                        buttonMsg.functionName = string.Empty;
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// 初始化寵物資料
    /// </summary>
    public void InitPetData(ServerCaptruePetCtrl pet)
    {
        isHavePet = true;
        petInsId = pet.InsId;
        clientId = pet.clientId;
        Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[pet.cardId].icon);
        // The frame name is built from the card quality, e.g. quality 3 gives "Q_Lv3".
        Icon_Bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[pet.cardId].quality.ToString());
        Icon.gameObject.SetActive(true);
        Icon_Bg.gameObject.SetActive(true);

        // Switching the handler here is what makes a filled slot selectable.
        GetComponent<UIButtonMessage>().functionName = "ClickChoosePet";
    }

    /// <summary>
    /// 放棄這隻寵物
    /// </summary>
    public void GiveUpPet()
    {
        // Restores the empty look from InitData, but leaves buyRoot, vipRoot and openGems as they
        // were.
        isHavePet = false; 
        petInsId = string.Empty;
        Icon.gameObject.SetActive(false);
        Icon_Bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv1");
        GetComponent<UIButtonMessage>().functionName = string.Empty;
    }


    /// <summary>
    /// 選擇寵物
    /// </summary>
    void ClickChoosePet()
    {
        // gridIndex tells the taming screen which slot the pet came from.
        GameUI_CaptruePetTame.Ins.ChoosePet(petInsId, gridIndex); 
    }

    /// <summary>
    /// 選擇開啟格子
    /// </summary>
    void ClickBuyGrid()
    {
        // The message is the LANG_107 text, then the stored price, then the LANG_143 text.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_107) + openGems.ToString() 
                                                  + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_143));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        // Both handlers are attached here, and each one detaches both. Only one answer per dialog
        // reaches this slot.
        GameUI_Confirm.Ins.clickConfirmCallBack += BuyGridConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += BuyGridCancelCallBack;
    }
    /// <summary>
    /// 開啟格子確認Callback
    /// </summary>
    void BuyGridConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= BuyGridConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= BuyGridCancelCallBack;

        // Uses the grid type and price saved by InitData.
        GameUI_CaptruePetTame.Ins.BuyGridIndex(gridType, openGems);
    }
    /// <summary> 開啟格子拒絕Callback </summary>
    void BuyGridCancelCallBack()
    {
        // Cancel only detaches; no purchase request is sent.
        GameUI_Confirm.Ins.clickConfirmCallBack -= BuyGridConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= BuyGridCancelCallBack;
    }
}
