/*
 * InitObj copies the static change flag, pet id and wasTeam flag onto GameUI_Detail_Pet before
 * instantiation, so callers must set them first.
 */
using UnityEngine;

public class GameUI_Con_Detail_Pet : GameUIConbase
{
    
    public static GameUI_Con_Detail_Pet Ins;
    //标志位..下面参数需要传给目标UI界面
    public static bool needShowChange = false;
    public static string petId;
    public static bool wasTeam;
    void Awake()
    {
        Ins = this;        
    }

    public override void InitObj()
    {
        GameUI_Detail_Pet.showChange = needShowChange;
        GameUI_Detail_Pet.petId = petId;
        GameUI_Detail_Pet.wasTeam = wasTeam;
    }
}
