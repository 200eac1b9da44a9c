/*
 * Failure screen for a tower fight. Init shows the player's name and level, plus an enemy name
 * chosen by the fight difficulty and the level of that difficulty's first placed enemy. While the
 * screen is active, the first frame with any touch hides it and reopens the start panel.
 */
using UnityEngine;

public class GameUI_Ctrl_CopterFailure : MonoBehaviour
{
    public UILabel selfNameLabel;
    public UILabel selfLevelLabel;
    public UILabel npcNameLabel;
    public UILabel npcLevelLabel;

    private int[] getPlayerOrder = new int[]{ 2, 5, 1, 3, 4, 6 };
    private void Start()
    {
    }

    private void Update()
    {
        // The screen is hidden in the same frame the touch is seen, so Update stops running and
        // the start panel is shown once per activation.
        if (Input.touchCount > 0)
        {
            gameObject.SetActive(false);
            GameUI_GameCopter.instance.ShowStartCopterPanel();
        }
    }

    public void Init()
    {
        // A difficulty outside the three cases leaves the enemy name label unchanged.
        switch (HxSingleton<FightResultManager>.Ins.diffType)
        {
            case ChallengeDifficulty.Normal:
                npcNameLabel.text = "Rookie enemy troops";
                break;
            case ChallengeDifficulty.Middle:
                npcNameLabel.text = "Normal enemy troops";
                break;
            case ChallengeDifficulty.Difficult:
                npcNameLabel.text = "Elite enemy troops";
                break;
        }
        // npcPosDic holds the board positions recorded by GetNpcDatas, in placement order. Entry 0
        // is the first monster placed, and npcDic keeps its fighter at that position.
        int index = GameCopter.Instance.npcPosDic[HxSingleton<FightResultManager>.Ins.diffType][0];
        npcLevelLabel.text = "Lv." + GameCopter.Instance.npcDic[HxSingleton<FightResultManager>.Ins.diffType][index].level;

        selfNameLabel.text = GamePlayer.Instance.data.playerName;
        selfLevelLabel.text = "Lv." + GamePlayer.Instance.data.playerLevel;
        

    }
}
