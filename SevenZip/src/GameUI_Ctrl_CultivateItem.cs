/*
 * One selectable cell in the cultivation lists. A manager fills its fields. Each click adds or
 * removes its exp in GameCultivate.Instance.tempAddExp and records the choice in the shared pet or
 * chip collection for the current consumeType. It then asks GameUI_Ctrl_CultivateManager to redraw
 * the progress readout. Vertical drags go to GameUI_Ctrl_CultivateManagerNew.Compare.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_CultivateItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel leveOrCountLabel;
    public UISprite selectSprite;
    public UISprite qualitySprite;
    public UISprite departmentSprite;
    public UITexture iconTex;

    public GameObject selectObj;
    /// <summary>
    /// Selection flag for pet and skill cells; the managers reset it to false whenever they refill
    /// a cell.
    /// </summary>
    public bool clicked = false;

    /// <summary>
    /// The exp one click adds, taken from the point tables by quality when the cell is filled.
    /// </summary>
    public int exp;
    public string id;
    public string skillId;
    public int quality;
    public ConsumeType type;

	// Use this for initialization
	void Start () 
    {
     
	}

    #region 释放资源
    public void Release()
    {
        selectSprite = null;
        qualitySprite = null;
        departmentSprite = null;
        iconTex = null;
        selectObj = null;
    }
    #endregion

	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnClick()
    {
        bool add = false;
        // Pet and skill items toggle: a second click takes the item back and subtracts its exp.
        // Chip items add exp on every click up to the owned count and never deselect.
        if (GameCultivate.Instance.consumeType == ConsumeType.Pet || GameCultivate.Instance.consumeType == ConsumeType.Skill)
        {
            if (clicked)
            {
                //放掉此item
                GameCultivate.Instance.tempAddExp -= exp;
                clicked = false;
                selectSprite.gameObject.SetActive(false);
                add = false;
            }
            else
            {
                GameCultivate.Instance.tempAddExp += exp;
                clicked = true;
                selectSprite.gameObject.SetActive(true);
                add = true;
            }
        }
        else
        {
            int chosen;
            // Stops once the chosen count has reached the owned count: with 3 owned and 3 already
            // chosen, a further click changes nothing.
            if (GameCultivate.Instance.consumeType == ConsumeType.PetBlock
                && GameCultivate.Instance.delPetBlockCards.TryGetValue(id, out chosen)
                && chosen >= GameCards.Instance.chipDic[id].count)
            {
                return;
            }
            // A chip that has not been chosen yet and has zero owned is likewise ignored;
            // SkillBlock clicks pass both checks.
            if (GameCultivate.Instance.consumeType == ConsumeType.PetBlock
                && !GameCultivate.Instance.delPetBlockCards.ContainsKey(id)
                && GameCards.Instance.chipDic[id].count <= 0)
            {
                return;
            }
            // Chip clicks only add, so add stays false for them.
            GameCultivate.Instance.tempAddExp += exp;
            selectSprite.gameObject.SetActive(true);
        }

        switch (GameCultivate.Instance.consumeType)
        {
            case ConsumeType.Pet:
                // Expects id to be a key of GameCards.Instance.dic; add decides whether the card
                // joins or leaves delPetCards.
                GameCardCtrl card = GameCards.Instance.dic[id];
                if (add)
                {
                    GameCultivate.Instance.delPetCards.Add(card);
                }
                else
                {
                    GameCultivate.Instance.delPetCards.Remove(card);
                }
                break;
            case ConsumeType.PetBlock:
                GameCardChipCtrl cardBlock = GameCards.Instance.chipDic[id];
                // The chosen count is stored under id and rises by one per click: the first click
                // stores 1, the next 2. Remove followed by Add replaces the entry.
                int count = 1;
                if (GameCultivate.Instance.delPetBlockCards.ContainsKey(id))
                {
                    count = GameCultivate.Instance.delPetBlockCards[id] + 1;
                    GameCultivate.Instance.delPetBlockCards.Remove(id);
                }
                GameCultivate.Instance.delPetBlockCards.Add(id, count);

                // Shows how many remain: with 5 owned and 2 chosen, the label shows 3.
                leveOrCountLabel.text = (cardBlock.count - count).ToString();
                break;
            case ConsumeType.Skill:
                // A skill click changes only tempAddExp and the select sprite; no skill collection
                // is touched here.
                break;
            case ConsumeType.SkillBlock:
                Debug.LogError("NO SKILL CHIP");
                break;
        }
        GameUI_Ctrl_CultivateManager.instance.RefreshPropertyInfo();
    }

    void OnDrag(Vector2 delta)
    {
        GameUI_Ctrl_CultivateManagerNew.Ins.Compare(delta.y, this.type);
    }
}
