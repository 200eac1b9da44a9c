/*
 * Shows the two daily meal windows with their time ranges and eaten or not-eaten text, and offers
 * one eat button for whichever meal GameEat currently allows. Awake subscribes to GameEat's
 * success event and then builds the labels. Eat sends the chosen meal index to GameEat, and the
 * success callback shows a confirmation and rebuilds everything through Init. Closing destroys the
 * whole window object.
 */
using UnityEngine;

public class GameUI_Eat : GameUI {

    public UILabel first;
    public UILabel second;
    public UILabel mornningTime;
    public UILabel nightTime;

    public GameObject eatBtn;

    /// <summary>
    /// Meal index passed to GameEat.Eat: 0 for the morning meal, 1 for the night meal; only Init
    /// sets it.
    /// </summary>
    int index;

    void Awake()
    {
        // Subscribes before Init, so a success reported at any point after Awake reaches
        // EatOKCallBack.
        InitCallBack();
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        Init();
        PlayerUIAnimation();
      
    }
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }
    public override void CloseUI(GameUIType type)
    {
       base.CloseUI(type);
       Close();
    }
    public void ClickClose()
    {
        this.CloseUI(GameUIType.NONE);
        // Also closes the GameUI_TotalHuoDong window when an instance exists; the null check lets
        // this close work when that window was never opened.
        if(GameUI_TotalHuoDong.Ins!=null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    public override void Init()
    {
        eatBtn.SetActive(false);
        string[] ms = ClientBaseConfig.Instance.data.meal_time1;
        string[] ns = ClientBaseConfig.Instance.data.meal_time2;
        // Keeps the first five characters of the start and end entries, so each array needs two
        // entries of at least five characters or Substring throws; an entry such as "11:30:00"
        // would display as "11:30".
        mornningTime.text = ms[0].Substring(0, 5) + "~" + ms[1].Substring(0, 5);
        nightTime.text = ns[0].Substring(0, 5) + "~" + ns[1].Substring(0, 5);
       
        if (GameEat.Instance.morning.HaveEat)
        {
            first.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10011);
        }
        else {
            first.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10012);
        }

        if (GameEat.Instance.morning.canEat)
        {
            if (!GameEat.Instance.morning.HaveEat)
            {
                eatBtn.SetActive(true);
            }
            index = 0;
        }
        else {
            eatBtn.SetActive(false);
        }

        if (GameEat.Instance.night.HaveEat)
        {
            second.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10011);
        }
        else {
            second.text =ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10012);
        }

        if (GameEat.Instance.night.canEat)
        {
               

            if (!GameEat.Instance.night.HaveEat)
            {
                eatBtn.SetActive(true);
            }
            // Night is checked after morning, so when both meals are open index ends as 1 and the
            // button eats the night meal.
            index = 1;        
        }
        else {
            // Hides the button only when neither meal is open; if the morning meal is open and
            // uneaten, the button shown above stays visible.
            if (!GameEat.Instance.morning.canEat)
            {
                eatBtn.SetActive(false);

            }
         
        }
    }
    
    public override void InitCallBack()
    {
        GameEat.Instance.gameEatOKCallBack += EatOKCallBack;

    }
    public override void UnitCallBack()
    {
        GameEat.Instance.gameEatOKCallBack -= EatOKCallBack;
    }
    
    public void Eat()
    {
        GameEat.Instance.Eat(index);
    }

    void EatOKCallBack(int index)
    {
        string Msg = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10013);
        // After the confirmation, Init re-reads GameEat so the eaten meal's label flips and the
        // button hides.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, Msg);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        Init();
    }

    void SetTime()
    {
        string[] times = ClientBaseConfig.Instance.data.GetMealTime();
    }

    void SetFirstHaveEat()
    {
        first.text = ClientLanguageData.Instance.GetLanguage(34);
    }

    void SetFirstHavent()
    {
        first.text = ClientLanguageData.Instance.GetLanguage(35);
    }

    void SetSecondHaveEat()
    {
        second.text = ClientLanguageData.Instance.GetLanguage(34);
    }

    void SetSecondHavent()
    {
        second.text = ClientLanguageData.Instance.GetLanguage(35);
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
