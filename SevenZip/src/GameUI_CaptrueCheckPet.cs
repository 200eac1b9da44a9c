/*
 * Shows the pet cards of one of three capture lists in a scrolling grid three cards wide, reusing
 * a fixed pool of card objects. InitData picks the list from a tab index, marks that tab and binds
 * the pool one card per frame. ClickTitle snaps the grid back to its first rows before calling
 * InitData. When the list holds 18 or more ids, Update calls CheckPos every frame, which moves a
 * row of three cards from one end of the pool to the other and rebinds them as the panel scrolls.
 * The card order in list_Card and each card's index field are the state both paths share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_CaptrueCheckPet : GameUI {
	public static GameUI_CaptrueCheckPet Ins;

    public LabelDisplayCtrl[] title;
	public List<GameUI_Ctrl_HandbookCard> list_Card;
    public GameObject triggerObj;
    public UIPanel itemPanel;
    /// <summary>
    /// When true, Update runs the recycling check every frame; InitData sets it only for lists of
    /// 18 or more ids.
    /// </summary>
    public bool needChange;
	List<string> list_CardId;
    int itemMaxCount;
    /// <summary>
    /// Height of one grid row: the vertical gap between card 0 and card 3, which sit one row apart
    /// in a three-wide grid.
    /// </summary>
    public float offect;
	
	void OnDestroy(){
		itemPanel = null;
		Ins = null;
	}
	
    void Awake()
    {
		Ins = this;
        PlayerUIAnimation();
        // The pool size is fixed here, before any recycling reorders list_Card; at least four
        // cards are needed for the row height below.
        itemMaxCount = list_Card.Count;
        offect = list_Card[0].gameObject.transform.localPosition.y - list_Card[3].gameObject.transform.localPosition.y;
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Object.Destroy(this.gameObject);
    }

    void Close()
    {
        CloseUI(GameUIType.NONE);
        // Closing destroys this object, then the capture screen is shown again.
        GameUI_PetCaptrue.Ins.AppearUI();
		
    }

    public void InitData(int index)
    {
        for (int i = 0; i < title.Length; i++)
        {
            if (i == index)
            {
                title[i].SetisChecked(true);
            }
            else
            {
                title[i].SetisChecked(false);
            }
        }
        // Index 0 selects pet_Margin, 1 selects pet_Middle and any other value selects pet_Deep.
        if (index == 0)
        {
            list_CardId = ClientPetCaptrue.Instance.pet_Margin;
        }
        else if (index == 1)
        {
            list_CardId = ClientPetCaptrue.Instance.pet_Middle;
        }
        else
        {
            list_CardId = ClientPetCaptrue.Instance.pet_Deep;
        }
        if (list_CardId.Count >= 18)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }
        StartCoroutine(SlowInitData());
    }

	/// <summary>
	/// Binds card i to id i and records i as its data index, pausing one frame per card; cards past
	/// the end of the list are hidden, so a list of 5 ids shows cards 0 to 4.
	/// </summary>
	IEnumerator SlowInitData(){
		int count = list_CardId.Count;
		for (int i = 0; i < list_Card.Count; i++)
        {
            if (i <= count - 1)
            {
                list_Card[i].InitCaptruePetData(list_CardId[i]);
                list_Card[i].gameObject.SetActive(true);
                list_Card[i].index = i;
            }
            else
            {
                list_Card[i].gameObject.SetActive(false);
            }
			yield return 0;
        }
	}

    void ClickTitle(GameObject ob)
    {
        needChange = false;
        // The tab index is the text after the first underscore of the clicked object's name, so an
        // object named "Tab_1" selects the middle list.
        int _index = int.Parse(ob.name.Split('_')[1]);
        ResetListIndex();
        this.InitData(_index);
    }

    void ResetListIndex()
    {
        // Puts the pool back in grid order: card i goes to row i / 3 at y = -offect * row, so card
        // 7 lands two rows down at -2 * offect; x is kept.
        for (int i = 0; i < itemMaxCount; i++)
        {
            Vector3 _position = list_Card[i].transform.localPosition;
            _position.y = offect * (i / 3) * -1;
            list_Card[i].transform.localPosition = _position;
        }
        itemPanel.transform.localPosition = new Vector3(0, 0, -5);
        Vector4 clip = itemPanel.clipRange;
        clip.y = 0;
        itemPanel.clipRange = clip;
        // Disabling the spring stops any running scroll motion from moving the panel away from the
        // reset position.
        SpringPanel _sp = itemPanel.GetComponent<SpringPanel>();
        if (_sp != null)
        {
            _sp.enabled = false;
        }
    }

    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
        
    }

    void CheckPos()
    {
        GameObject firstObject = list_Card[0].gameObject;
        GameObject lastObject = list_Card[itemMaxCount - 1].gameObject;

        // Adding the first and last card's heights relative to the trigger gives twice the pool's
        // middle offset: first at 300 and last at -600 sum to -300, below -186, so the bottom row
        // is moved above the top.
        float y1 = firstObject.transform.position.y - triggerObj.transform.position.y;
        float y2 = lastObject.transform.position.y - triggerObj.transform.position.y;

        float y3 = y1 + y2;

        if (y3 < -186)
        {
            if (!Topest())
            {
                // Each pass takes the current last card, lifts it six rows and puts it at the
                // front, so after three passes the old bottom row sits above the old top row in
                // the same order. Its data index drops by the pool size, e.g. 20 becomes 2 for a
                // pool of 18.
                for (int i = 0; i < 3; i++)
                {
                    int _last = itemMaxCount - 1;
                    list_Card[_last].gameObject.transform.localPosition += new Vector3(0, offect * 6, 0);

                    GameUI_Ctrl_HandbookCard _card = list_Card[_last];
                    list_Card.RemoveAt(_last);
                    list_Card.Insert(0, _card);
                    _card.index -= itemMaxCount;
                    _card.InitCaptruePetData(list_CardId[_card.index]);

                    if (!_card.gameObject.activeSelf)
                    {
                        _card.gameObject.SetActive(true);
                    }
                }
            }
        }
        else if (y3 > 186)
        {
            if (!Butest())
            {
                for (int i = 0; i < 3; i++)
                {
                    // Mirror of the upward case: the first card drops six rows to the end of the
                    // list and its data index grows by the pool size; a card whose new index is
                    // past the last id is hidden instead of bound.
                    list_Card[0].gameObject.transform.localPosition -= new Vector3(0, offect * 6, 0);

                    GameUI_Ctrl_HandbookCard _card = list_Card[0];
                    list_Card.RemoveAt(0);
                    list_Card.Add(_card);
                    _card.index += itemMaxCount;
                    if (_card.index <= list_CardId.Count - 1)
                    {
                        _card.InitCaptruePetData(list_CardId[_card.index]);
                        if (!_card.gameObject.activeSelf)
                        {
                            _card.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        _card.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True once the first card shows the list's first id, so no earlier rows remain to move up.
    /// </summary>
    bool Topest()
    {
        if (list_Card[0].index == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True once the last card's index reaches the last id, so no further rows exist below.
    /// </summary>
    bool Butest()
    {
        if (list_Card[itemMaxCount - 1].index >= list_CardId.Count - 1)
        {
            return true;
        }
        return false;
    }
}
