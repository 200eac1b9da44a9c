/*
 * One row of the upgrade-stone list, whose tag marks a stone as fuel for the stone being upgraded.
 * ShowTag keeps the tag, the stone's isChoose flag, and the panel's choosenGameStones and
 * tempAddExp in step, then refreshes the panel's preview.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_UpgradeStoneItem : DynamicListItemBase
{
    public UITexture iconTex;
    public UILabel nameLabel,levelLabel;
    public UISprite tagSprite;
    public int exp;
    public GameStoneCtrl stone;
    public bool isChoose;

    public void Release()
    {
        iconTex = null;
        tagSprite = null;
    }

    void Start()
    {
        base.Start();
    }

    void Update()
    {
    }

    void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
    }

    public void ShowTag(bool state)
    {
        if (state)
        {
            tagSprite.gameObject.SetActive(true);
            stone.isChoose = true;
            isChoose = true;
            // The Contains checks make a repeated call with the same state change nothing, so
            // rebinding a row through SetOneItem never counts its exp twice.
            if (!GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Contains(stone))
            {
                GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Add(stone);
                GameUI_Ctrl_UpgradeStone.instance.tempAddExp += exp;
            }
        }
        else
        {
            tagSprite.gameObject.SetActive(false);
            stone.isChoose = false;
            isChoose = false;
            if (GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Contains(stone))
            {
                GameUI_Ctrl_UpgradeStone.instance.choosenGameStones.Remove(stone);
                GameUI_Ctrl_UpgradeStone.instance.tempAddExp -= exp;
            }       
        }
        GameUI_Ctrl_UpgradeStone.instance.RefreshInfos();
    }

    public void ClickObj()
    {
        // Flips the current state, so a second click undoes the first one.
        ShowTag(!isChoose);
    }
}
