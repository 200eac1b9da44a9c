/*
 * One row of the stone bag list. Click moves the single selection: it finds the row showing
 * GameUI_GameBagStone's currently chosen stone by id and clears that row's tag and flag. It then
 * marks this row's stone as chosen and passes it to the panel with SetStone. SetTagState mirrors
 * stone.isChoose onto the choose tag.
 */
using UnityEngine;

public class GameUI_Ctrl_StoneItem:DynamicListItemBase {
    public UILabel effectName;
    public UILabel effectValue;
    public UISprite tag;
    public UITexture iconTex;
    public UILabel nameLabel;
    public UILabel equitToLabel;
    public UILabel qualityLabel;
    public UILabel levelLabel;
    public UISprite qualityBgSprite;
    public GameObject upgradeBtObj;
    public GameObject chooseBtObj;
    public GameObject chooseTagObj;

    public GameStoneCtrl stone;
    void Start()
    {
        base.Start();
    }

    //销毁
    public void Release()
    {
        iconTex = null;
        qualityBgSprite = null;
        upgradeBtObj = null;
        chooseBtObj = null;
        chooseTagObj = null;
    }

    void Update()
    {
         
    }

    private void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
    }

    public void Upgrade()
    {
    }

    public void Click()
    {
        chooseTagObj.SetActive(true);
        GameStoneCtrl curChooseStoneCtrl=GameUI_GameBagStone.Ins.choosenStone;
        if (curChooseStoneCtrl != null)
        {
            foreach (GameUI_Ctrl_StoneItem item in GameUI_Ctrl_StoneBagManager.instance.itemObjs)
            {
                // Only the first row with a matching id is cleared.
                if (item.stone!=null&&item.stone.id.Equals(curChooseStoneCtrl.id)) {
                    item.chooseTagObj.SetActive(false);
                    item.stone.isChoose = false;
                    break;
                }
            }
            curChooseStoneCtrl.isChoose = false;
        }
        stone.isChoose = true;
        // If this row was already chosen, the loop above hid its tag. This call shows the tag
        // again, because isChoose was just set.
        SetTagState();
        GameUI_GameBagStone.Ins.SetStone(stone);
    }

    public void SetTagState()
    {
        if (stone.isChoose)
        {
            chooseTagObj.SetActive(true);
        }
        else
        {
            chooseTagObj.SetActive(false);
        }
    }


}
