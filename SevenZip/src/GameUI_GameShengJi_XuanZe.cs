/*
 * Opens and closes a pet-choice popup by playing one TweenScale forward between full scale and
 * 0.01 in either direction. CloseOver hides the popup's first child when the last tween set up was
 * a closing one.
 */
using UnityEngine;

public class GameUI_GameShengJi_XuanZe : GameUI
{

    public TweenScale self;
    public GameUI_Ctrl_GamePetChoose petChooseClip;
    public UIButtonMessage back;
    public int changeIndex = -1;//修改后，在petteam中的索引
    public PetBagType bagType;
    
    public override void Init()
    {
        base.Init();
    }

    public override void OpenUI(GameUIType _type)
   {
       Open(); 
   }

    public override void CloseUI(GameUIType type)
   {
       Close();
   }

    public override void InitCallBack()
    {
        base.InitCallBack();
    }

    void Open()
    {
        petChooseClip.bagType = bagType;
        petChooseClip.Init();
        self.to = new Vector3(1, 1, 1);
        self.from = new Vector3(0.01f, 0.01f, 0.01f);
        self.enabled = true;
        self.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        self.Reset();
        self.Play(true);
        // bagType reaches petChooseClip only for Init; afterwards the clip is set back to TEAM
        // with no nature filter.
        petChooseClip.bagType = PetBagType.TEAM;
        petChooseClip.nature = eCardNature.None;
    }

    void Close()
    {
        self.from = new Vector3(1, 1, 1);
        self.to = new Vector3(0.01f, 0.01f, 0.01f);
        self.enabled = true;
        self.Reset();
        self.Play(true);
    }

    public void CloseOver()
    {
        // The exact float comparison holds because Close assigns this same 0.01f literal; after
        // Open, to.x is 1 and the child stays shown.
        if (self.to.x == 0.01f)
        {
            self.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        
    }
}
