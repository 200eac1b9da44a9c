/*
 * Callers set the static bag type, exclusion list, choose limit and already-chosen dictionary, and
 * InitObj hands them to GameUI_GamePetChoose before the prefab is created.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Con_Choose_Pet : GameUIConbase
{
    public static GameUI_Con_Choose_Pet Ins;    
    public static PetBagType bagType;
    public static Dictionary<string, string> removeList = new Dictionary<string, string>();
    public static int maxChooseCount;
    public static Dictionary<string, string> haveChooseDic;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_GamePetChoose.bagType = bagType;
        // The dictionaries are passed by reference, so both classes share the same objects.
        GameUI_GamePetChoose.removeList = removeList;
        GameUI_GamePetChoose.maxChooseCount = maxChooseCount;
        GameUI_GamePetChoose.haveChoose = haveChooseDic;
    }
}
