/*
 * One cell of the upgrade panel that shows either a feeder card or, in item mode, a stack of exp
 * seeds with a chosen count. InitData draws the card or an empty add slot. InitItemData picks the
 * seed type and owned count by index. AddOne and RemoveOne keep nowCount between 0 and maxCount,
 * and GetNeedExp and GetNeedMoney turn it into the totals the card manager sums.
 */
using UnityEngine;

public class GameUI_Ctrl_UpgratePet : MonoBehaviour
{
    public int index;//第几个cell
    public string petId;
    public GameCardCtrl card;
    public UISprite petQuality;
    public UITexture icon;
    public UILabel star;
    public UILabel level;
    public UILabel count;
    public GameObject itemObj;
    public int maxCount;//该cell持有的数量
    private string m_nowCount;//用字符串进行编码
    /// <summary>
    /// The count is kept as the text of value * 17 + 1 and read back by reversing that: 3 is stored
    /// as "52", and (52 - 1) / 17 gives 3. It must be set before it is read, as InitItemData does,
    /// since parsing the unset null string throws.
    /// </summary>
    public int nowCount
    {
        get { return (int.Parse(this.m_nowCount) - 1) / 17; }

        set { this.m_nowCount = (value * 17 + 1).ToString(); }
    }//该cell当前选择的卡牌数

    public GameObject others;
    public GameUI_Ctrl_EffPlayer effPlayer;

    public void Clear()
    {
        petQuality = null;
        icon = null;
        star = null;
        level = null;
        others = null;
        effPlayer.Clear();
    }

    public void InitData()
    {
        if (itemObj != null)
        {
            itemObj.SetActive(false);
        }

        if (card == null)
        {
            others.SetActive(false);
            petQuality.spriteName = "Ctrl_PetUpgrade_Add";
            icon.enabled = false;
        }
        else
        {
            others.SetActive(true);
            petId = card.id;
            gameObject.SetActive(true);
            icon.enabled = true;
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.data.icon);
            icon.transform.localScale = new Vector3(90, 90, 90);
            petQuality.spriteName = "Quality_" + ((int)card.quality).ToString();
            star.text = card.star.ToString();
            level.text = card.level.ToString();
        }
    }

    public void InitItemData()
    {
        icon.enabled = true;
        if (itemObj != null)
        {
            itemObj.SetActive(true);
        }

        string id = string.Empty;

        // Only indexes 0 to 3 select a seed; any other index leaves id empty and maxCount
        // unchanged.
        switch (index)
        {
            case 0:
                id = ClientItemData.Instance.GetClientItemCtrl(GameItemData.Instance.expSeed1).icon;
                this.maxCount = GameItemData.Instance.ExpSeed1Count;
                break;
            case 1:
                id = ClientItemData.Instance.GetClientItemCtrl(GameItemData.Instance.expSeed2).icon;
                this.maxCount = GameItemData.Instance.ExpSeed2Count;
                break;
            case 2:
                id = ClientItemData.Instance.GetClientItemCtrl(GameItemData.Instance.expSeed3).icon;
                this.maxCount = GameItemData.Instance.ExpSeed3Count;
                break;
            case 3:
                id = ClientItemData.Instance.GetClientItemCtrl(GameItemData.Instance.expSeed4).icon;
                this.maxCount = GameItemData.Instance.ExpSeed4Count;
                break;

        }
        // Each InitItemData call restarts the cell's choice at zero.
        this.nowCount = 0;
        this.count.text = nowCount + "/" + maxCount;
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(id);
        icon.transform.localScale = new Vector3(90, 90, 90);
    }

    public bool AddOne()
    {
        // Fails without change once nowCount reaches maxCount, so a cell never offers more seeds
        // than are held.
        if (this.nowCount < this.maxCount)
        {
            this.nowCount = this.nowCount + 1;
            this.count.text = this.nowCount + "/" + this.maxCount;
            return true;
        }
        else
            return false;
    }

    public bool RemoveOne()
    {

        // Returns false at zero, so the count never goes negative.
        if (this.nowCount > 0)
        {
            this.nowCount = this.nowCount - 1;
            this.count.text = this.nowCount + "/" + this.maxCount;
            return true;
        }
        else
            return false;
    }

    public int GetNeedExp()
    {
        // Each index is worth ten times the next one: two seeds in cell 1 give 20000, and an index
        // outside 0 to 3 gives 0.
        switch (index)
        {
            case 0:
                return this.nowCount * 100000;
            case 1:
                return this.nowCount * 10000;
            case 2:
                return this.nowCount * 1000;
            case 3:
                return this.nowCount * 100;
            default:
                break;
        }

        return 0;
    }

    public int GetNeedMoney()
    {
        // Each seed costs 60, the same per-card charge the card manager's Ref uses.
        return this.nowCount * 60;
    }
}
