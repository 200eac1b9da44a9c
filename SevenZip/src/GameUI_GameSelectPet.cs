/*
 * Lets a new player pick a first pet from SelectPet_Bt_UI buttons, rotate it and confirm once.
 * When GameCards reports the choice, the pet is installed in the team, LoginCtrl.PetSetting is
 * set, and the screen closes before GameUI_CallBack is told.
 */
using UnityEngine;

public class GameUI_GameSelectPet : GameUI
{
    
    public static GameUI_GameSelectPet Ins;
    public SelectPet_Bt_UI CurPet;
    /// <summary>
    /// Set on the first confirm and never cleared, so ChooseFirstPet is sent at most once per
    /// screen.
    /// </summary>
    bool choosePet = false;

    override public void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        PlayerUIAnimation();
    }

    override public void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        UnitCallBack();
        CurPet = null;
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    override public void Init()
    {
        base.Init();
    }

    override public void InitCallBack()
    {
        GameCards.Instance.gameChooseFirstPetOKCallBack += ChooseFirstPetOK;
    }

    override public void UnitCallBack()
    {
        GameCards.Instance.gameChooseFirstPetOKCallBack -= ChooseFirstPetOK;
    }

    void Awake()
    {
        Ins = this;
        Init();
    }

    public void PetRotationPress(bool isLeft)
    {
        if (isLeft)
        {
            CurPet.RotationLeft();
        }
        else
        {
            CurPet.RotationRight();
        }
    }

    public void ChoosePet(GameObject ob)
    {
        SelectPet_Bt_UI _ui = ob.GetComponent<SelectPet_Bt_UI>();
        // Clicking the button that is already selected does nothing; CurPet must already hold a
        // button, since it is unselected without a null check.
        if (!_ui.isSelect)
        {
            CurPet.OnUnSelect();
            CurPet = _ui;
            CurPet.OnSelected();
        }
    }

    public void ClickChoosePetOK()
    {
        if (!choosePet)
        {
            choosePet = true;
            GameCards.Instance.ChooseFirstPet(CurPet.PetId);
        }
    }

    public void ChooseFirstPetOK(string inId)
    {
        GameTeam.Instance.FirstInstallPet(inId);
        LoginCtrl.PetSetting = true;
        // CloseUI unhooks the GameCards event and destroys the object; Unity performs Destroy at
        // the end of the frame, so the call below still runs.
        CloseUI(GameUIType.NONE);

        GameUI_CallBack.Instance.ChooseFirstPetOK(inId);
    }
}
