/*
 * Shows the bonus activity panel. Awake fills the title, description, time range, drop slots and
 * claim button from GameActivities.bonus, then subscribes to gameBonusCallBack and plays the entry
 * animation. Clicking claim calls OpBonus. The callback shows the items received and switches
 * between the clickable and grey button using bonus.CanGet. OnDestroy removes the subscription.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_FuLi : GameUI
{
    public UILabel label_Des;
    public UILabel label_Title;
    public UILabel label_Time;
    public GameUI_Ctrl_FuLiDrop[] dropUIs;

    public GameObject Btn_Get;//领取按钮 可点击
    public GameObject Btn_Get_Hui;//领取按钮 桂灰色

    void Awake()
    {
        Init();
        InitCallBack();
        PlayerUIAnimation();
    }

    /// <summary>
    /// Runs when a bonus claim returns. It shows the received items over this panel, then refreshes
    /// the button state, because CanGet may have changed.
    /// </summary>
    private void HandlegameBonusCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, this.transform);

        if (GameActivities.Instance.bonus.CanGet)
        {
            Btn_Get.SetActive(true);
            Btn_Get_Hui.SetActive(false);
        }
        else
        {
            Btn_Get.SetActive(false);
            Btn_Get_Hui.SetActive(true);
        }
    }

    #region 点击方法
    void ClickClose()
    {
        CloseUI(GameUIType.NONE);
        // Also closes the surrounding activity window when one exists.
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    void ClickGetAward()
    {
        // When claiming is no longer allowed, the button is greyed and no request is sent.
        if (!GameActivities.Instance.CanBonus)
        {
            Btn_Get.SetActive(false);
            Btn_Get_Hui.SetActive(true);
            return;
        }
        GameActivities.Instance.OpBonus();
    }
    #endregion
    /// <summary>
    /// Only destroys the object; the base close is not called. Unsubscribing happens in OnDestroy.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        Destroy(gameObject);
    }

    public override void Init()
    {
        // Destroy takes effect at the end of the frame, so when claiming is closed the rest of
        // Init still runs on this frame.
        if (!GameActivities.Instance.CanBonus)
        {
            ClickClose();
        }
        label_Title.text = GameActivities.Instance.bonus.title;
        label_Des.text = GameActivities.Instance.bonus.info;
        label_Time.text = PELTERIA_Helper.DateTimeToString(GameActivities.Instance.bonusStartTime) + " ~ " + PELTERIA_Helper.DateTimeToString(GameActivities.Instance.bonusEndTime);

        OpDropCtrl[] drops = GameActivities.Instance.bonus.drops;
        // index is the last usable slot. Drops beyond the slot count are skipped: with 4 slots and
        // 6 drops, only the first 4 are shown. Slots without a drop keep their prefab active
        // state.
        int index = dropUIs.Length - 1;
        for (int i = 0; i < drops.Length; i++)
        {
            if (i <= index)
            {
                dropUIs[i].gameObject.SetActive(true);
                dropUIs[i].Init(drops[i]);
            }
        }

        if (GameActivities.Instance.bonus.CanGet)
        {
            Btn_Get.SetActive(true);
            Btn_Get_Hui.SetActive(false);
        }
        else
        {
            Btn_Get.SetActive(false);
            Btn_Get_Hui.SetActive(true);
        }
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameBonusCallBack += HandlegameBonusCallBack;
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameBonusCallBack -= HandlegameBonusCallBack;
    }

    void OnDestroy()
    {
        UnitCallBack();
    }
}
