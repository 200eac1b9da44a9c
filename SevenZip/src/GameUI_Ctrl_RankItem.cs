/*
 * One row of the ranking list. It only holds the widget references that
 * GameUI_Ctrl_Rank.SetOneItem fills. The id field stores the row's roleId, and the name of the row
 * object is set to its list index. Release drops the references, passing the pet arrays to
 * GameTools.ReleaseUI. Start and OnDrag forward to DynamicListItemBase.
 */
using UnityEngine;

public class GameUI_Ctrl_RankItem : DynamicListItemBase
{
    public UILabel positionlabel;

    public UILabel nameLabel;

    public UILabel scoreRatioLabel;

    public UILabel scoreValueLabel;
    
    public UILabel levelLabel;

    public UISprite bgSprite;

    public UISprite iconSelfBg;

    public UISprite rankPosBg;

    public UISprite challengeBg;

    public UISprite[] bgPets;

    public UITexture iconSelfTexture;

    public UITexture[] iconPets;

    public GameObject viewObj;

    public GameObject challengeObj;

    public GameObject refreshObj;

    public BoxCollider challengeCollider;

    public string id;

    void Awake()
    {

    }

    public void Release()
    {
        bgSprite = null;
        iconSelfBg = null;
        rankPosBg = null;
        challengeBg = null;
        GameTools.ReleaseUI(bgPets);
        iconSelfTexture = null;
        GameTools.ReleaseUI(iconPets);
        viewObj = null;
        challengeObj = null;
        refreshObj = null;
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

}
