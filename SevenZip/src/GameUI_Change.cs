/*
 * Two NGUI windows for re-rolling one skill slot of a card. GameUI_Skill_ResetMain reads the
 * static cardId and index and asks GameCards for the six candidate skills. It sends refresh, spin,
 * confirm and cancel requests, and each reply comes back through a GameCards event subscribed in
 * Awake. The spin reply starts a frame-driven animation that highlights the six controls in turn
 * until it settles on the returned skill. GameUI_Skill_SkillList shows the current-stage or
 * next-stage skill pool from its static lists, builds one tile per frame into a reusable pool, and
 * opens a detail window for a clicked tile.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// cardId and index must be set before the window is created, because Start reads them. index is
/// the zero-based slot, and every cost or pool lookup passes index + 1.
/// </summary>
public class GameUI_Skill_ResetMain : GameUI
{
	static public string cardId;
	static public int index;
	/// <summary>
	/// Skill id returned by the last spin. Update stops the animation only on the control whose
	/// skillId equals it, and ClickConfirm sends it.
	/// </summary>
	private string nowId;
	public UILabel needGold;
	public UILabel needGem;
	public UILabel needItemCount;
	public GameUI_Ctrl_ResetSkillCtrl[] skills;
	public GameObject btn_ref;
	public GameObject btn_rotate;
	public GameObject btn_confirm;
	public GameObject btn_cancel;
	public ResetState state;
	
	static public GameUI_Skill_ResetMain ins;

	public delegate void CloseCallBack();
	public event CloseCallBack closeCallBack;

	/// <summary>
	/// Subscribes before Start calls GetSkillList, so the list reply already has a handler. Buttons
	/// start in the refresh/spin layout; confirm and cancel stay hidden until a spin settles.
	/// </summary>
	void Awake()
	{
		ins = this;
		InitCallBack ();
		btn_ref.SetActive (true);
		btn_rotate.SetActive (true);
		btn_confirm.SetActive (false);
		btn_cancel.SetActive (false);
		offTime = 0.05f;
		addTime = 0f;
		rotate = false;
	}

    void Start()
    {
		GetResetSkill();
		InitCost ();
		PlayerUIAnimation();
	}

	/// <summary>
	/// Gold cost grows with the slot's refresh count as baseRefreshGold + refCount *
	/// refreshGoldOns, so base 100, two refreshes and 50 per refresh give 250. ClickRef later
	/// parses this label text back as the price it checks and sends.
	/// </summary>
	public void InitCost()
	{
		ClientResetSkillCostCtrl costCtrl = ClientSkillReset.Instance.GetCost(GameCards.Instance.dic[cardId].stage, index + 1);
		needGold.text = (costCtrl.baseRefreshGold + GameCards.Instance.dic[cardId].skills[index].refCount * costCtrl.refreshGoldOns).ToString();
		needGem.text = costCtrl.costGems.ToString();
		needItemCount.text = costCtrl.costRecoverItem.ToString();
		nowItemCount.text = GameItemData.Instance.GetItemCount("it_jineng_chongzhi").ToString();
	}
    
	private int nowIndex;
	public UILabel nowItemCount;

    private float offTime;
    private float m_time;
	private bool rotate;
	private float addTime;
    /// <summary>
    /// Each step hides the current control and shows the next, wrapping after the sixth. offTime
    /// grows by addTime, which itself grows by 0.004 per step, so the spin slows down. Starting
    /// from RotateCallBack's 0.1, the intervals run 0.1, 0.1, 0.104, 0.112, 0.124 and so on. Once
    /// offTime reaches the 0.5 cap, the spin stops on the first control holding nowId and swaps to
    /// the confirm/cancel buttons.
    /// </summary>
    void Update()
    {
        if(!rotate)
        {
            return;
        }
		m_time += Time.deltaTime;
		if(m_time >= offTime)
		{
			// The timer is reset to zero rather than reduced, so time left over past the interval
			// is dropped at each step.
			m_time = 0f;
			skills[nowIndex].Hide();
			nowIndex ++ ; if(nowIndex==6){nowIndex=0;}
			skills[nowIndex].Appear();
			offTime += addTime;
			addTime += 0.004f;
			if(offTime >= 0.5f)
			{
				offTime = 0.5f;
				if(skills[nowIndex].skillId.Equals(nowId))
				{
					rotate = false;
					btn_ref.SetActive(false);
					btn_rotate.SetActive(false);
					btn_confirm.SetActive(true);
					btn_cancel.SetActive(true);

					GameUI_CallBack.Instance.SkillRotateOver();
				}
			}
		}
    }

	public override void Init ()
    {
	}
	
	public override void InitCallBack ()
	{
		// UnitCallBack removes exactly these five handlers.
		GameCards.Instance.gameGetSkillListOKCallBack += GetResetSkillCallBack;
		GameCards.Instance.gameRefSkillOKCallBack += RefSkillCallBack;
		GameCards.Instance.gameRotateSkillOKCallBack += RotateCallBack;
		GameCards.Instance.gameResetSkillOKCallBack += ConfirmCallBack;
		GameCards.Instance.gameCancelResetSkillOKCallBack += CancelCallBack;
	}
	public override void UnitCallBack ()
	{
		GameCards.Instance.gameGetSkillListOKCallBack -= GetResetSkillCallBack;
		GameCards.Instance.gameRefSkillOKCallBack -= RefSkillCallBack;
		GameCards.Instance.gameRotateSkillOKCallBack -= RotateCallBack;
		GameCards.Instance.gameResetSkillOKCallBack -= ConfirmCallBack;
		GameCards.Instance.gameCancelResetSkillOKCallBack -= CancelCallBack;
	}

	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI (_type);
	}

	public override void CloseUI(GameUIType type)
	{
		Close();
	}

	/// <summary>
	/// Only the first child is hidden, so the root stays active and Update and the event handlers
	/// keep running while the skill list covers it.
	/// </summary>
	public override void HideUI()
	{
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
	}
	
	public override void AppearUI()
	{
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
	}

	/// <summary>
	/// Deactivates at once, then schedules destroying the first skill control's object after 0.1 s
	/// and the window itself after 0.3 s.
	/// </summary>
	void Close()
	{
		this.gameObject.SetActive(false);
		Invoke("InvokeCloseSkill", 0.1f);
		Invoke("InvokeClose", 0.3f);
	}

	public void InvokeClose()
	{
		Destroy(this.gameObject);
	}

	public void InvokeCloseSkill()
	{
		Destroy(skills[0].gameObject.transform.gameObject);
	}
	
	void GetResetSkill()
	{
		GameCards.Instance.GetSkillList(cardId, index);
	}
	
	/// <summary>
	/// Listeners are notified before closing begins. ConfirmCallBack also closes the window through
	/// here.
	/// </summary>
	public void ClickClose()
	{
		if (closeCallBack != null)
		{
			closeCallBack();
		}
		CloseUI (GameUIType.NONE);
	}
	
	/// <summary>
	/// Refuses while a spin is running. The request is sent only when the player's money is at
	/// least the price InitCost displayed. RefSkillCallBack then refills the six controls and the
	/// costs.
	/// </summary>
	public void ClickRef()
    {
		if(rotate)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_249));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if(int.Parse(needGold.text) > GamePlayer.Instance.data.money)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_244));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
        GameCards.Instance.RefSkill(cardId, index, int.Parse(needGold.text));
    }
	
	/// <summary>
	/// Refuses while a spin is running. A spin is requested if the player holds at least
	/// costRecoverItem of the reset item, or otherwise at least costGems gems; with neither, a
	/// message is shown. Only the checks run here, and RotateCallBack starts the animation once the
	/// reply arrives.
	/// </summary>
	public void ClickRotate()
	{
		if(rotate)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_249));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		int count = GameItemData.Instance.GetItemCount("it_jineng_chongzhi");
		int itemCount = ClientSkillReset.Instance.GetCost(GameCards.Instance.dic[cardId].stage, index + 1).costRecoverItem;
		if(count >= itemCount)
		{
			GameCards.Instance.RotateSkill(cardId, index);
			return;
		}
		if(GamePlayer.Instance.data.gem >= ClientSkillReset.Instance.GetCost(GameCards.Instance.dic[cardId].stage, index + 1).costGems)
		{
			GameCards.Instance.RotateSkill(cardId, index);
			return;
		}
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_251));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
	}

	/// <summary>
	/// Loads this slot's skill pools for the current stage and the next stage, filtered by card
	/// nature. The card's skill type is the only key in skillTypes. This window is then hidden
	/// until the list reports its close. GameUI_Skill_SkillList.ins is assigned in that class's
	/// Awake, so the subscription goes to the list window that woke most recently.
	/// </summary>
	public void ClickSkillList()
	{
		GameCardCtrl card = GameCards.Instance.dic[cardId];
        GameUI_Con_SkillResetList.Ins.nowSkills = ClientSkillReset.Instance.GetSkillList(GameCards.Instance.dic[cardId].stage, index + 1, card.data.nature);
		GameUI_Con_SkillResetList.Ins.nextSkills = ClientSkillReset.Instance.GetSkillList(GameCards.Instance.dic[cardId].stage + 1, index + 1, card.data.nature);
		GameUI_Con_SkillResetList.Ins.skillTypes = new Dictionary<string, string>();
		GameUI_Con_SkillResetList.Ins.skillTypes.Add(card.skill.type, null);
		GameUI_Con_SkillResetList.Ins.InstanceUIObj();
		GameUI_Skill_SkillList.ins.closeCallBack += CloseSkillListCallBack;		
		HideUI();
	}
	
	public void ClickHelp()
	{
	}
	
	/// <summary>
	/// Commits the skill the spin landed on. The reply closes the window through ConfirmCallBack.
	/// </summary>
	public void ClickConfirm()
	{
		GameCards.Instance.ResetSkill(cardId, index, nowId);
	}
	
	public void ClickCancel()
	{
		GameCards.Instance.CancelResetSkill(cardId, index);
	}
	
	/// <summary>
	/// Expects at least six ids, and id i goes to control i.
	/// </summary>
	void GetResetSkillCallBack(List<string> args)
	{
		for(int i = 0; i < 6; i ++)
		{
			skills[i].skillId = args[i];
			skills[i].Init();
		}
	}
	
	void RefSkillCallBack(List<string> args)
	{
		for(int i = 0; i < 6; i ++)
		{
			skills[i].skillId = args[i];
			skills[i].Init();
		}
		InitCost ();
	}
	
	/// <summary>
	/// Restarts the animation at control 0 with its 0.1 s starting interval. InitCost refreshes
	/// every cost label and the held item count.
	/// </summary>
	private void RotateCallBack(string id)
	{
		nowId = id;
		rotate = true;
		offTime = 0.1f;
		addTime = 0f;
		nowIndex = 0;
		InitCost ();
	}
	
	void ConfirmCallBack()
	{
		ClickClose();
	}

	/// <summary>
	/// Restores the button layout from Awake and hides the control the spin stopped on.
	/// </summary>
	void CancelCallBack()
	{
		btn_ref.SetActive (true);
		btn_rotate.SetActive (true);
		btn_confirm.SetActive (false);
		btn_cancel.SetActive (false);
        skills[nowIndex].Hide();
	}
	
	/// <summary>
	/// Unsubscribes first, so a list window opened later doesn't call back into this handler twice,
	/// then shows the hidden child again.
	/// </summary>
	void CloseSkillListCallBack()
	{
		GameUI_Skill_SkillList.ins.closeCallBack -= CloseSkillListCallBack;
		AppearUI();
	}
}

/// <summary>
/// Update reads the static nowSkills and nextSkills, so they must be filled before the window
/// wakes. beNow picks which list is shown. Switching resets that list's build index, so Update
/// redraws it into the shared tiles.
/// </summary>
public class GameUI_Skill_SkillList : GameUI
{
	public delegate void CloseCallBack();
	public event CloseCallBack closeCallBack;
	
	public GameUI_Ctrl_SkillListCtrl baseCtrl;
	public GameUI_Ctrl_SkillListCtrl nextCtrl;
	public GameObject resObj;
	public static List<string> nowSkills;
	public static List<string> nextSkills;
	public static Dictionary<string, string> skillTypes;
	public UITable nowTable;
	public UITable nextTable;
	public float startX;
	public float startY;
	public float offX;
	public float offY;
	/// <summary>
	/// Next tile to fill for each list. Update builds one tile per frame until the index equals the
	/// list's count.
	/// </summary>
	private int nowSkillIndex;
	private int nextSkillIndex;
	
	static public GameUI_Skill_SkillList ins;
	public GameObject btn_nowStage;
	public GameObject btn_nextStage;
	public UILabel nowInfo;
	public UILabel nextInfo;
	
	/// <summary>
	/// Tiles shared by both lists and reused by position. Extra tiles are destroyed once a shorter
	/// list finishes.
	/// </summary>
	public List<GameObject> skillPool = new List<GameObject>();
	
	private bool beNow = true;
	
	/// <summary>
	/// beNow starts true, so ClickNow here only sets the stage buttons. nowSkillIndex stays 0,
	/// which makes Update build the current list.
	/// </summary>
	void Awake()
	{
		ins = this;
		ClickNow();
		PlayerUIAnimation();
	}
	
	/// <summary>
	/// Fills one tile per frame. A tile past the end of the pool is instantiated and placed on a
	/// four-column grid: index 5 gives row 1, column 1, at (startX + offX, startY + offY). Its name
	/// carries the 1-based index, which the click handling parses back.
	/// </summary>
	void Update()
	{
		if(beNow)
		{
			if(nowSkillIndex < nowSkills.Count)
			{
				GameObject temp = null;
				if(skillPool.Count > nowSkillIndex)
				{
					temp = skillPool[nowSkillIndex];
				}else
				{
					temp = (GameObject)Instantiate(resObj);
					temp.name = "SkillList" + (nowSkillIndex + 1);
					temp.transform.parent = nowTable.gameObject.transform;
					int indexY = Mathf.FloorToInt(nowSkillIndex / 4.0f);
					int indexX = nowSkillIndex - 4 * indexY;
					temp.transform.localPosition = new Vector3(startX + indexX * offX, startY + indexY * offY, 0f);
					temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					temp.SetActive(true);
					skillPool.Add(temp);
				}
				string skillId = nowSkills[nowSkillIndex];
				ClientSkillCtrl ctrl = ClientSkillData.Instance.dic[skillId];
				// Only the first four children are inspected, matched by name; any other name
				// falls through to default.
				for(int i = 0; i < 4; i ++)
				{
					string t_name = temp.transform.GetChild(i).gameObject.name;
                    switch (t_name)
                    {
                        case "Icon":
                            {
                                temp.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = HxIO.Ins.LoadSkill(ctrl.icon);
                                break;
                            }
                        case "Name":
                            {
                                temp.transform.GetChild(i).gameObject.GetComponent<UILabel>().text = ctrl.name;
                                temp.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = GameTools.GetSkillColor((QuType)ctrl.quality);
                                break;
                            }
                        case "Quality":
                            {
                                temp.transform.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = "Q_" + ctrl.quality;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
				}
				nowSkillIndex ++;
				// After the last tile, pooled tiles past the list's end are destroyed from the
				// back. A pool of 10 tiles with a 6-skill list removes tiles 9 down to 6.
				if(nowSkillIndex == nowSkills.Count)
				{
					for(int i = skillPool.Count - 1; i >= nowSkillIndex; i --)
					{
						Destroy(skillPool[i]);
						skillPool.RemoveAt(i);
					}
				}
			}
		}else
		{
			if(nextSkillIndex < nextSkills.Count)
			{
				GameObject temp = null;
				if(skillPool.Count > nextSkillIndex)
				{
					temp = skillPool[nextSkillIndex];
				}else
				{
					temp = (GameObject)Instantiate(resObj);
					temp.name = "SkillList" + (nextSkillIndex + 1);
					temp.transform.parent = nowTable.gameObject.transform;
					int indexY = Mathf.FloorToInt(nextSkillIndex / 4.0f);
					int indexX = nextSkillIndex - 4 * indexY;
					temp.transform.localPosition = new Vector3(startX + indexX * offX, startY + indexY * offY, 0f);
					temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					temp.SetActive(true);
					skillPool.Add(temp);
				}
				string skillId = nextSkills[nextSkillIndex];
				ClientSkillCtrl ctrl = ClientSkillData.Instance.dic[skillId];
				for(int i = 0; i < 4; i ++)
				{
					string t_name = temp.transform.GetChild(i).gameObject.name;
                    switch (t_name)
                    {
                        case "Icon":
                            {
                                temp.transform.GetChild(i).gameObject.GetComponent<UITexture>().mainTexture = HxIO.Ins.LoadSkill(ctrl.icon);
                                break;
                            }
                        case "Name":
                            {
                                temp.transform.GetChild(i).gameObject.GetComponent<UILabel>().text = ctrl.name;
                                temp.transform.GetChild(i).gameObject.GetComponent<UILabel>().color = GameTools.GetSkillColor((QuType)ctrl.quality);
                                break;
                            }
                        case "Quality":
                            {
                                temp.transform.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = "Q_" + ctrl.quality;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
				}
				nextSkillIndex ++;
				if(nextSkillIndex == nextSkills.Count)
				{
					for(int i = skillPool.Count - 1; i >= nextSkillIndex; i --)
					{
						Destroy(skillPool[i]);
						skillPool.RemoveAt(i);
					}
				}
			}
		}

		// While a detail window opened from here is up, clicks are ignored. DetailClose clears the
		// lock.
		if(beLock)
			return;
		if (Input.GetMouseButtonDown ( 0 ))
		{
			Ray ray = GameUI_MainManager.uiManager.uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit temp;
			if(Physics.Raycast(ray, out temp))
			{
				GameObject obj = temp.collider.gameObject;
				if(obj.name.Contains("SkillList") == false)
					return;
				// A hit on the tile named SkillList3 yields 3, which becomes index 2 into the
				// shown list.
				string sId = obj.name.Replace("SkillList", string.Empty);
				int index = int.Parse(sId);
				index --;
				if(beNow)
				{
					GameSkillCtrl ctrl = new GameSkillCtrl();
					ctrl.InitData(nowSkills[index], string.Empty, 1);
					GameUI_Con_Detail_Skill.skill = ctrl;
					GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
					GameUI_Detail_Skill.ins.closeSkillDetailCallBack += DetailClose;
					beLock = true;
				}else
				{
					GameSkillCtrl ctrl = new GameSkillCtrl();
					ctrl.InitData(nextSkills[index], string.Empty, 1);
					GameUI_Con_Detail_Skill.skill = ctrl;
					GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
					GameUI_Detail_Skill.ins.closeSkillDetailCallBack += DetailClose;
					beLock = true;
				}
			}
		}
	}

    void DetailClose()
    {
    	beLock = false;
    	GameUI_Detail_Skill.ins.closeSkillDetailCallBack -= DetailClose;
    }

	void OnPress(bool press)
	{
		if(press)
		{
			Ray ray = GameUI_MainManager.uiManager.uiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit temp;
			if(Physics.Raycast(ray, out temp))
			{
				GameObject obj = temp.collider.gameObject;
				// The whole collider name is parsed as the 1-based index, so this path resolves
				// only objects named with a bare number.
				int index = int.Parse(obj.name);
				index --;
				if(beNow)
				{
					GameSkillCtrl ctrl = new GameSkillCtrl();
					ctrl.InitData(nowSkills[index], string.Empty, 1);
					GameUI_Con_Detail_Skill.skill = ctrl;
					GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
				}else
				{
					GameSkillCtrl ctrl = new GameSkillCtrl();
					ctrl.InitData(nextSkills[index], string.Empty, 1);
					GameUI_Con_Detail_Skill.skill = ctrl;
					GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
				}
			}
		}
	}
	
	/// <summary>
	/// The buttons are swapped even when the current list is already shown. The list is rebuilt
	/// only on an actual switch.
	/// </summary>
	public void ClickNow()
	{
		btn_nowStage.SetActive(false);
		btn_nextStage.SetActive(true);
		if(beNow)
		{
			return;
		}
		beNow = true;
		nowSkillIndex = 0;
		nowInfo.enabled = true;
		nextInfo.enabled = false;
	}
	
	/// <summary>
	/// A missing or empty next-stage list shows a message and keeps the current view.
	/// </summary>
	public void ClickNext()
	{
		if(nextSkills == null || nextSkills.Count == 0)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_252));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		if(!beNow)
		{
			return;
		}
		beNow = false;
		nextSkillIndex = 0;
		btn_nextStage.SetActive(false);
		btn_nowStage.SetActive(true);
		nowInfo.enabled = false;
		nextInfo.gameObject.SetActive(true);
		nextInfo.enabled = true;
	}

	public override void Init ()
    {
	}

	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI (_type);
	}
	
	public override void CloseUI(GameUIType type)
	{
		close();
	}
	
	public void ClickClose()
	{
		if (closeCallBack != null)
		{
			closeCallBack();
		}
		CloseUI (GameUIType.NONE);
	}
	
	/// <summary>
	/// Deactivates at once and destroys the window 0.3 s later.
	/// </summary>
	void close()
	{
        this.gameObject.SetActive(false);
		Invoke("InvokeCloseAll", 0.3f);
	}

	void InvokeCloseNowStage()
	{
		Destroy(nowTable.gameObject);
	}

	void InvokeCloseNextStage()
	{
		Destroy(nextTable.gameObject);
	}

	void InvokeCloseAll()
	{
		Destroy(gameObject);
	}
	
	private bool beLock = false;
}
