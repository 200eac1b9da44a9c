/*
 * Drives the gem inlay screen for one equipment item; its id must be stored in the static
 * mEquipmentId before the object wakes. Awake publishes the instance in Ins, subscribes to the
 * mall purchase and crystal unlock, install and uninstall results, and draws the equipment and its
 * slots. Tapping a slot opens the punch panel for a locked slot, the gem bag for an empty one, or
 * the gem info view for a filled one. viewIndex remembers that slot between the tap and the later
 * server requests. Each success callback redraws every slot from mEquipment.crystals and shows a
 * message.
 */
using UnityEngine;

public class GameUI_Ctrl_PreciousStone_Inlay : GameUI
{
    public static GameUI_Ctrl_PreciousStone_Inlay Ins;
    // 装备ID
    public static string mEquipmentId;
    // 装备图片
    public UITexture    mEquipIcon;
    // 装备的名字
    public UILabel mEquipName;
    // 宝石
    public GameUI_Ctrl_PreciousStone_InlayItem[] mInlayItem;
    // 打孔界面
    public GameObject mPunch;
    // 已有宝石数量
    public UILabel mPunchStoneCount;
    // 提示字样
    public UILabel mPunchSubtitle;
    // 装备
    private GameEquipmentCtrl mEquipment;
    // 镶嵌界面
    public GameObject mInlayobj;
    // 宝石界面
    public GameUI_Ctrl_PreciousInfo mInfoObj;
    // 宝石的下标 
    private int viewIndex;
    // 当前档次需要的数量
    private int needcount;
    
    // 开孔石
    private string dakongshi = ClientBaseConfig.Instance.data.dakongshi;
    void Awake()
    {
        Ins = this;
        Init();
    }
    public override void Init()
    {
        InitCallBack();
        InitGameData();
    }
    public override void InitCallBack()
    {
         GameMall.Instance.gameMallBuyItemOkCallBack += BuyItemOkCallBack ;
         GameEquipment.Instance.gameUnLockCrystalOKCallBack += punchCallBack;
         GameEquipment.Instance.gameInstallCrystalOKCallBack += InstalCallBack;
         GameEquipment.Instance.gameUnstallCrystalOKCallBack += UnistalCallback;
    }
    /// <summary>
    /// Removes, handler by handler, the four subscriptions InitCallBack adds, so the shared
    /// GameMall and GameEquipment events drop their references to this screen.
    /// </summary>
    public override void UnitCallBack ()
    {
         GameMall.Instance.gameMallBuyItemOkCallBack -= BuyItemOkCallBack ;
         GameEquipment.Instance.gameUnLockCrystalOKCallBack -= punchCallBack;
         GameEquipment.Instance.gameInstallCrystalOKCallBack -= InstalCallBack;
         GameEquipment.Instance.gameUnstallCrystalOKCallBack -= UnistalCallback;
    }
    void InitGameData()
    {
        // mEquipmentId must already be a key of GameEquipment.Instance.dic, or the indexer throws.
        mEquipment = GameEquipment.Instance.dic[mEquipmentId];

        mEquipName.text = mEquipment.name;
        mEquipName.color = GameTools.GetSkillColor(mEquipment.quality);

        mEquipIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(mEquipment.icon);

        // With no crystal array, every slot is drawn as locked. Otherwise slot i mirrors
        // crystals[i], so the array must be at least as long as mInlayItem.
        if(mEquipment.crystals==null)
        {
            for (int i=0 ;i<mInlayItem.Length ;i++)
            {
                 mInlayItem[i].NotOpen(true);
            }
        }else
        {
             for (int i = 0; i <mInlayItem.Length ; i++)
             {
                 mInlayItem[i].Init(mEquipment.crystals[i], true);
             }
        }
    }
    public void ClickClose()
    {
        // Before this object is destroyed, the equipment detail screen is re-initialised and shown
        // again.
        CloseUI(GameUIType.NONE);
        GameUI_Detail_Equipment.Ins.Init();
        GameUI_Detail_Equipment.Ins.gameObject.SetActive(true);
        Destroy(this.gameObject);
   }
    public void InlayStone(GameObject obj)
    {
        // The slot index is the last character of the clicked object's name, so slot objects must
        // end in one digit; "Stone2" gives viewIndex 2. Server requests and the punch cost use the
        // 1-based viewIndex + 1.
        viewIndex = int.Parse(obj.name.Substring(obj.name.Length - 1));
        if (mEquipment.crystals == null)
        {
            mPunch.SetActive(true);
            InitPunchdata(viewIndex+1);
            return;
        }
        if (mEquipment.crystals[viewIndex].open == true)
        {
            if (mEquipment.crystals[viewIndex].crystal == null)
            {
                // For an empty open slot, the bag is told it was opened for inlay and receives
                // each slot's current gem type, NONE where the slot is empty.
                GameUI_Con_Bag_Precious.isInlay = true;
                for (int i=0 ; i<mEquipment.crystals.Length;i++)
                {
                    if (mEquipment.crystals[i].crystal != null)
                    {
                        GameUI_Con_Bag_Precious.type[i]= (GameProType)mEquipment.crystals[i].crystal.type;
                    }
                    else
                    {
                        GameUI_Con_Bag_Precious.type[i]=GameProType.NONE;
                    }
                }
                GameUI_Con_Bag_Precious.Ins.InstanceUIObj();
            }
            else
            {
                mInlayobj.SetActive(false);
                mInfoObj.gameObject.SetActive(true);
                mInfoObj.InitGameData(mEquipment.crystals[viewIndex].crystal);
            }
        }else
        {
            mPunch.SetActive(true);
            InitPunchdata(viewIndex+1);
        }
    }
    //镶嵌
    public void InstalCrystal(string cryid)
    {
        // Only the request is sent here; the slots are redrawn when gameInstallCrystalOKCallBack
        // invokes InstalCallBack.
        GameEquipment.Instance.InstallCrystal(mEquipmentId, viewIndex+1,cryid);
    }
    public void InstalCallBack()
    {
        for (int i  = 0; i < mInlayItem.Length;i++ )
        {
            mInlayItem[i].Init(mEquipment.crystals[i],true );
        }
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10182));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
    //拆卸
    public void UnInstalCrystal()
    {
        // The view returns to the slot list at once, without waiting for UnistalCallback to
        // confirm the removal.
        GameEquipment.Instance.UnstallCrystal(mEquipmentId, viewIndex+1);
        mInlayobj.SetActive(true);
        mInfoObj.gameObject.SetActive(false);
        
    }
    public void UnistalCallback()
    {
        for (int i = 0; i < mInlayItem.Length; i++)
        {
            mInlayItem[i].Init(mEquipment.crystals[i], true);
        }
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10183));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
    //返回镶嵌界面
    public void RebackInlay()
    {
        mInlayobj.SetActive(true);
        mInfoObj.gameObject.SetActive(false);
    }
    public  void InitPunchdata(int index)
    {
        // index is 1-based. needcount is stored so that BuyItemOkCallBack, PunchOk and
        // punchCallBack compare against the same cost. The owned count shows in one colour when
        // short and another otherwise; owning 2 of 5 gives "2" followed by "/5".
        int itemCount = GameItemData.Instance.GetItemCount(dakongshi);
        needcount =  ClientCrystal.Instance.GetdakongCount(index.ToString());
        if (itemCount < needcount)
            mPunchStoneCount.text = "[ff0000]" + itemCount.ToString() + "[-]/" + needcount.ToString();
        else
            mPunchStoneCount.text = "[00ff00]" + itemCount.ToString() + "[-]/" + needcount.ToString();

        mPunchSubtitle.text = "Confirm to use " + needcount.ToString() + " Slotting Stone to unlock this slot?";
    }
    public void BuyPunchStone()
    {
        Game_Con_BuyItem.Ins.SetData(dakongshi);
        Game_Con_BuyItem.Ins.InstanceUIObj();
        
    }
    /// <summary>
    /// Fires after any mall purchase; it re-reads the slotting stones owned, so stones just bought
    /// show against needcount.
    /// </summary>
    public void BuyItemOkCallBack(string flag)
    {
        int itemCount = GameItemData.Instance.GetItemCount(dakongshi);
        if (itemCount < needcount)
            mPunchStoneCount.text = "[ff0000]" + itemCount.ToString() + "[-]/" + needcount.ToString();
        else
            mPunchStoneCount.text = "[00ff00]" + itemCount.ToString() + "[-]/" + needcount.ToString();

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_152));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
    public void PunchOk()
    {
        int itemCount = GameItemData.Instance.GetItemCount(dakongshi);
        // When stones are short, buyItem is attached to the shared confirm click. buyItem detaches
        // itself before opening the purchase window, so a later confirm does not call it again.
        if (itemCount < needcount)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10185));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += buyItem;
            return;
        }
        // With enough stones, the unlock request goes out for slot viewIndex + 1, and
        // punchCallBack handles the result.
        GameEquipment.Instance.UnLockCrystal(mEquipmentId, viewIndex + 1);
    }
    public void buyItem()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= buyItem;
        BuyPunchStone();
        
    }
    public void punchCallBack()
    {
        int itemCount = GameItemData.Instance.GetItemCount(dakongshi);
        if (itemCount < needcount)
            mPunchStoneCount.text = "[ff0000]" + itemCount.ToString() + "[-]/" + needcount.ToString();
        else
            mPunchStoneCount.text = "[00ff00]" + itemCount.ToString() + "[-]/" + needcount.ToString();

        // Redrawing reads crystals[i] for every slot, so after a successful unlock the equipment
        // must hold a crystal array.
        for (int i = 0; i < mInlayItem.Length; i++)
        {
            mInlayItem[i].Init(mEquipment.crystals[i], true);
        }
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10181));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        mPunch.SetActive(false);
    }
    public void ClickClosePunch()
    {
        mPunch.SetActive(false);
    }
    //打开宝石背包
    public void OpenPreciousBag()
    {
        // Opening the bag from this button clears isInlay and resets every entry of the shared
        // type array to NONE, undoing what InlayStone sets.
        GameUI_Con_Bag_Precious.isInlay = false;
        for (int i = 0; i < GameUI_Con_Bag_Precious.type.Length; i++)
        {
            GameUI_Con_Bag_Precious.type[i] = GameProType.NONE;
        }
        GameUI_Con_Bag_Precious.Ins.InstanceUIObj();
    }
}
