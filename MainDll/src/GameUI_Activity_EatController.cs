/*
 * Panel for the twice-daily meal activity. InitUI stores the root object, subscribes to the
 * eat-success event and shows the first child. It then fills the panel from GameEat state and the
 * meal-time config, plays the background tween and shows the controls. The eat button sends the
 * chosen meal index to GameEat, and the success callback shows a message and refreshes the panel
 * through Init. Close unsubscribes and destroys the root; the instance is created once and shared
 * through MonoManager's dictionary under the type name.
 */
using UnityEngine;

public class GameUI_Activity_EatController:GameUIbase {
    private int index;

	public float ctrlAppearTime = 0f;

    GameUI_Activity_EatController() { }
	
	public UILabel first
	{
		get {return uicompent.GetUILabel("firstState");}
	}
	
	public UILabel second
	{
		get {return uicompent.GetUILabel("secondState");}
	}
	
	public UILabel mornningTime
	{
		get {return uicompent.GetUILabel("firstTime");}
	}
	
	public UILabel nightTime
	{
		get {return uicompent.GetUILabel("secondTime");}
	}
	
	public TweenScale mainBG
	{
		get {return uicompent.GetTweenScale("MainBG");}
	}
	
	public GameObject eatBtn
	{
	    get { return uicompent.GetTransform("Btn-Eat").gameObject; }
	}
	
	public GameObject uiCtrl
	{
		get {return uicompent.GetTransform("Ctrls").gameObject;}
	}
    static GameUI_Activity_EatController ins;
    public static GameUI_Activity_EatController Ins
    {
        get
        {
            // Reuses an instance already stored under the type name, or else creates one and
            // stores it, so later lookups by name return the same object.
            if (ins == null)
            {
                string typeName = "GameUI_Activity_EatController";
                object v;
                if (MonoManager.Ins.methodctorDic.TryGetValue(typeName, out v))
                {
                    ins = (GameUI_Activity_EatController)v;
                }
                else
                {
                    ins = new GameUI_Activity_EatController();
                    MonoManager.Ins.methodctorDic.Add(typeName, ins);
                }
            }
            return ins;
        }
    }
	
	GameObject mself=null;
	public override void InitUI(GameObject obj)
	{
		base.InitUI(obj);
		mself = obj;
		InitCallBack();
		mself.transform.GetChild(0).gameObject.SetActive(true);
		Init();
        PlayerUIAnimation();
	    Debug.Log("huodong base init over...");
	}
	
	public virtual void PlayerUIAnimation()
	{
		if(mainBG!=null)
		{
		    mainBG.Reset();
		    mainBG.Play(true);
		}
		UICtrlShow();
		
	}
	
	public virtual void UICtrlShow()
	{
		if(uiCtrl!=null){
		uiCtrl.SetActive(true);
		}
		GameUI_CallBack.Instance.GameUIOpen();
	}

	public void CloseUI()
	{
		Close();
	}

	public void ClickClose(GameObject go)
	{
		CloseUI();
		// Also closes the activity hub panel when one exists.
		if(GameUI_TotalHuoDong.Ins!=null)
		   GameUI_TotalHuoDong.Ins.Close();
	}
	
	public void Init()
	{
	    eatBtn.SetActive(false);
	    string[] morningTime = ClientBaseConfig.Instance.data.meal_time1;
	    string[] nightingTime = ClientBaseConfig.Instance.data.meal_time2;
	    // Each meal time holds a start string and an end string, and only the first five
	    // characters of each are shown. For example, "07:00:00" and "09:00:00" show as
	    // "07:00~09:00", so each string needs at least five characters.
	    mornningTime.text = morningTime[0].Substring(0, 5) + "~" + morningTime[1].Substring(0, 5);
	    nightTime.text = nightingTime[0].Substring(0, 5) + "~" + nightingTime[1].Substring(0, 5);
	    
        if (GameEat.Instance.morning.HaveEat)
        {
            first.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10011);
        }
        else
        {
            first.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10012);
        }

        if (GameEat.Instance.morning.canEat)
        {
            if (!GameEat.Instance.morning.HaveEat)
            {
                eatBtn.SetActive(true);
            }
            // index selects the meal sent by Eat. When both meals can be eaten, night wins if it
            // has not been eaten, because it is checked later.
            index = 0;
        }
        else
        {
            eatBtn.SetActive(false);
        }

        if (GameEat.Instance.night.HaveEat)
        {
            second.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10011);
        }
        else
        {
            second.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10012);
        }
        if (GameEat.Instance.night.canEat)
        {
            if (!GameEat.Instance.night.HaveEat)
            {
                eatBtn.SetActive(true);
                index = 1;
            }
        }
        else if (!GameEat.Instance.morning.canEat)
        {
            // Reached only when neither meal can be eaten; when the morning can be eaten, the
            // button state set above stays.
            eatBtn.SetActive(false);
        }

	}
	
	/// <summary>
	/// Pairs with UnitCallBack. Close also unhooks the callback.
	/// </summary>
	public void InitCallBack()
	{
        GameEat.Instance.gameEatOKCallBack -= EatOKCallBack;
        // Removing before adding keeps a single subscription when InitUI runs more than once.
        GameEat.Instance.gameEatOKCallBack += EatOKCallBack;
	}
    public void UnitCallBack()
    {
        GameEat.Instance.gameEatOKCallBack -= EatOKCallBack;
    }
    public void Eat(GameObject go)
    {
        GameEat.Instance.Eat(index);
    }

    /// <summary>
    /// The index passed in is not used; Init rereads both meal states and resets the button and the
    /// field index.
    /// </summary>
    void EatOKCallBack(int index)
    {
        string info = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10013);
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, info);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        Init();
    }
            
    public void Close()
	{
		UnitCallBack();
		// mself is cleared so that a second Close only unsubscribes.
		if (mself!=null){
			GameObject.Destroy(mself);
			mself = null;
		}
	}
}
