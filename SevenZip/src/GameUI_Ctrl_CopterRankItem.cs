/*
 * One row of the tower rank list. It holds the labels and sprites that the rank manager's
 * SetOneItem fills, plus the RankCtrl it shows. Start and OnDrag only forward to the list item
 * base class.
 */
using UnityEngine;

public class GameUI_Ctrl_CopterRankItem : DynamicListItemBase
{
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel keepInRankDaysLabel;
    public UILabel layersLabel;
    public UILabel scoreLabel;
    public UILabel rankPosLabel;
    public UISprite bgSprite;
    public UISprite rankPosSprite;

    public RankCtrl rankCtrl;

    private void Start()
    {
        base.Start();
    }

    private void Update()
    {

    }

    public void ViewFormation()
    {

    }

    public override void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
    }
}
