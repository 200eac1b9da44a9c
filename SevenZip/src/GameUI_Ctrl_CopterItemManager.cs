/*
 * Drives the tower challenge list for the current floor. Init rolls new per-difficulty team sizes,
 * or restores the stored ones, and builds six-slot player and enemy fighter lists into GameCopter.
 * It then fills the three difficulty rows with counts, enemy icon and name, and a drop marker,
 * followed by the tower stats. ChallengeANpc opens a lineup panel for the clicked row.
 * FightAfterChooseZR loads the chosen fighters and that row's enemies into FightData and starts
 * the tower fight scene. Row i always stands for ChallengeDifficulty i+1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_CopterItemManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static GameUI_Ctrl_CopterItemManager Ins;
    public UILabel[] nameLabels;
    public UILabel[] playerCountLabels;
    public UILabel[] npcCountLabels;
    public UITexture[] dropIconTexs;
    public UITexture[] monsterIconTexs;
    public GameObject[] dropObjs;
    public GameObject jumpBtObj;

    public UILabel curLayers;
    public UILabel needLayers;
    public UILabel strengthTotalAddValLabel;
    public UILabel intelliTotalAddValLabel;
    public UILabel skillTotalAddValLabel;
    public UILabel energyLabel;
    public UILabel scoreLabel;

    /// <summary>
    /// This is the 1-based difficulty row chosen in ChallengeANpc, which FightAfterChooseZR later
    /// uses as the enemy difficulty.
    /// </summary>
    private int clickIndex;
    /// <summary>
    /// Slot visiting order. Each value minus one is a slot index, so slots are filled in the order
    /// 1, 4, 0, 2, 3, 5.
    /// </summary>
    private int[] getPlayerOrder = new int[] { 2, 5, 1, 3, 4, 6 };

    private void Awake()
    {
        Ins = this;
    }

    void Start()
    {
    }

    public void Release()
    {
        GameTools.ReleaseUI(dropIconTexs);
        GameTools.ReleaseUI(monsterIconTexs);
        GameTools.ReleaseUI(dropObjs);
    }

    private void Update()
    {
    }

    public void ChallengeANpc(GameObject obj)
    {
        // Only the first character of the clicked object's name is parsed, so names must start
        // with a single digit from 1 to 3. For example, "2Btn" gives row 2.
        clickIndex = int.Parse(obj.name.Substring(0, 1));
        GameObject newChooseZR = (GameObject)GameObject.Instantiate(GameUI_GameCopter.instance.towerZhenRongObj);
        newChooseZR.transform.parent = GameUI_GameCopter.instance.startCtrl.transform.parent;
        newChooseZR.transform.localScale = Vector3.one;
        newChooseZR.transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
        newChooseZR.SetActive(true);
        GameUI_Ctrl_CopterZhenRongManager zrManager = newChooseZR.GetComponent<GameUI_Ctrl_CopterZhenRongManager>();
        // The required fighter count is read back from the row label text that Init filled from
        // playerCounts.
        zrManager.needFightCounts = int.Parse(playerCountLabels[clickIndex - 1].text);
        zrManager.clickIndex = clickIndex;
        zrManager.Init();
        GameUI_GameCopter.instance.closeBtMsg.target = zrManager.gameObject;


    }

    public void FightAfterChooseZR(List<Fighter> fighters)
    {
        // The player side carries the tower's accumulated stats, and the enemy side gets zero
        // stats.
        HxSingleton<FightResultManager>.Ins.types = FightType.WuShenTa;
        FightDataCtrl playerData = new FightDataCtrl();
        playerData.intelligence = GameCopter.Instance.tower.intelligence;
        playerData.power = GameCopter.Instance.tower.strength;
        playerData.skill = GameCopter.Instance.tower.artifice;
        playerData.fighters = fighters;
        HxSingleton<FightData>.Ins.InitPlayerData(playerData);

        FightDataCtrl npcData = new FightDataCtrl();
        npcData.power = 0;
        npcData.intelligence = 0;
        npcData.skill = 0;
        // The casts from clickIndex, and the (i + 1) casts in Init, only find entries if Normal,
        // Middle and Difficult have the values 1, 2 and 3.
        npcData.fighters = GameCopter.Instance.npcDic[(ChallengeDifficulty)clickIndex];
        HxSingleton<FightData>.Ins.InitTowerEnemyData(npcData);
        HxSingleton<FightResultManager>.Ins.diffType = (ChallengeDifficulty)clickIndex;
        PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Tower, FightType.WuShenTa);
        GameUI_GameCopter.instance.ClickClose();
    }

    public void Init()
    {
        // Floor config is looked up directly by the current floor number.
        ClientCopterCtrl towerCtrl = ClientCopter.Instance.monsterDatas[ServerCopter.Instance.tower.floor];
        int[] playerCounts;
        int[] npcCounts;

        string[] towerPetsCountStr = GameTools.GetTowerMonsterCountsStr();
        bool needNewPets = false;
        // A null or empty stored count string forces a new roll. Otherwise a new roll happens only
        // after a win, so retrying after a loss keeps the same team sizes.
        if (towerPetsCountStr[0] == null || towerPetsCountStr[0].Equals(string.Empty))
        {
            needNewPets = true;
        }
        else
        {
            if (GameCopter.Instance.isCopterWin)
            {
                needNewPets = true;
            }
            else
            {
                needNewPets = false;
            }
        }

        if (needNewPets)
        {
            // Each count is a random pick from the floor's candidate array, because Random.Range
            // with ints excludes the upper bound.
            int easyPlayerCount = towerCtrl.easyPlayerCount[UnityEngine.Random.Range(0, towerCtrl.easyPlayerCount.Length)];
            int middlePlayerCount = towerCtrl.middlePlayerCount[UnityEngine.Random.Range(0, towerCtrl.middlePlayerCount.Length)];
            int hardPlayerCount = towerCtrl.hardPlayerCount[UnityEngine.Random.Range(0, towerCtrl.hardPlayerCount.Length)];


            int easyMonsterCount = towerCtrl.easyMonsterCount[UnityEngine.Random.Range(0, towerCtrl.easyMonsterCount.Length)];
            int middleMonsterCount = towerCtrl.middleMonsterCount[UnityEngine.Random.Range(0, towerCtrl.middleMonsterCount.Length)];
            int hardMonsterCount = towerCtrl.hardMonsterCount[UnityEngine.Random.Range(0, towerCtrl.hardMonsterCount.Length)];

            // The monster pick does not become a count itself. It selects the rule in GetNpcCount
            // that derives the enemy count from the player count.
            int easyNpcCount = GetNpcCount(easyMonsterCount, easyPlayerCount);
            int middleNpcCount = GetNpcCount(middleMonsterCount, middlePlayerCount);
            int hardNpcCount = GetNpcCount(hardMonsterCount, hardPlayerCount);

            playerCounts = new int[] { easyPlayerCount, middlePlayerCount, hardPlayerCount };
            npcCounts = new int[] { easyNpcCount, middleNpcCount, hardNpcCount };
            // The rolled counts are stored so a later Init after a loss can restore them.
            GameTools.SetTowerPetsCountsStr(playerCounts, npcCounts);
        }
        else
        {
            // The stored form is three comma-separated integers per string, such as "2,4,6". Fewer
            // than three parts, or a non-numeric part, throws.
            string[] playerCountParts = towerPetsCountStr[0].Split(',');
            string[] npcCountParts = towerPetsCountStr[1].Split(',');
            playerCounts = new int[] { int.Parse(playerCountParts[0]), int.Parse(playerCountParts[1]), int.Parse(playerCountParts[2]) };
            npcCounts = new int[] { int.Parse(npcCountParts[0]), int.Parse(npcCountParts[1]), int.Parse(npcCountParts[2]) };
        }

        // Pass 0 builds the player teams and pass 1 builds the enemy teams, each in a fresh
        // dictionary that replaces the one in GameCopter.
        for (int i = 0; i < 2; i++)
        {
            Dictionary<ChallengeDifficulty, List<Fighter>> playerDic = new Dictionary<ChallengeDifficulty, List<Fighter>>();
            if (i == 0)
            {

                // 玩家队伍
                for (int j = 1; j < 4; j++)
                {
                    playerDic.Add((ChallengeDifficulty)j, GetPlayerDatas(playerCounts[j - 1]));
                }

                GameCopter.Instance.playerDic = playerDic;
            }
            else
            {
                //NPC队伍
                int index = GameTools.GetTowerMonsterGroupIndex();
                // npcPosDic is cleared first because GetNpcDatas adds each difficulty with Add,
                // which throws on a key left from an earlier Init.
                GameCopter.Instance.npcPosDic.Clear();
                playerDic.Add(ChallengeDifficulty.Normal, GetNpcDatas(npcCounts[0], towerCtrl.easyMonster[index].Split(','), ChallengeDifficulty.Normal));
                playerDic.Add(ChallengeDifficulty.Middle, GetNpcDatas(npcCounts[1], towerCtrl.middleMonster[index].Split(','), ChallengeDifficulty.Middle));
                playerDic.Add(ChallengeDifficulty.Difficult, GetNpcDatas(npcCounts[2], towerCtrl.hardMonster[index].Split(','), ChallengeDifficulty.Difficult));
                GameCopter.Instance.npcDic = playerDic;
            }
        }





        string dropId = null;
        int dropDiff = -1;
        // The drop difficulty is 1-based, so subtracting one gives the row index. With no drop,
        // dropDiff stays -1 and matches no row.
        if (GameCopter.Instance.towerDropCtrl != null && GameCopter.Instance.towerDropCtrl.dropId != null)
        {
            dropId = GameCopter.Instance.towerDropCtrl.dropId;
            dropDiff = GameCopter.Instance.towerDropCtrl.difficulty - 1;
        }


        // The loop runs over dropIconTexs, so dropObjs, the label arrays and monsterIconTexs need
        // at least as many entries, and there can be at most three rows.
        for (int i = 0; i < dropIconTexs.Length; i++)
        {
            if (i == dropDiff)
            {
                dropObjs[i].SetActive(true);
                dropIconTexs[i].mainTexture = ClientDropData.Instance.GetDropIcon(dropId)[0];
                HxSingleton<FightResultManager>.Ins.hasDrop = true;
            }
            else
            {
                dropObjs[i].SetActive(false);
            }

            playerCountLabels[i].text = playerCounts[i].ToString();
            npcCountLabels[i].text = npcCounts[i].ToString();

            // Enemy lists have six slots with nulls where no monster is placed. The first filled
            // slot supplies the row's icon and name.
            List<Fighter> monsterFighters = GameCopter.Instance.npcDic[(ChallengeDifficulty)(i + 1)];
            int index = 0;
            for (int j = 0; j < monsterFighters.Count; j++)
            {
                if (monsterFighters[j] != null)
                {
                    index = j;
                    break;
                }
            }
            string monsterIconId = GameCopter.Instance.npcDic[(ChallengeDifficulty)(i + 1)][index].icon;

            monsterIconTexs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(monsterIconId);
            nameLabels[i].text = GameCopter.Instance.npcDic[(ChallengeDifficulty)(i + 1)][index].name;
        }

        strengthTotalAddValLabel.text = GameCopter.Instance.tower.strength.ToString();
        intelliTotalAddValLabel.text = GameCopter.Instance.tower.intelligence.ToString();
        skillTotalAddValLabel.text = GameCopter.Instance.tower.artifice.ToString();
        // The floor number is stored 0-based and shown 1-based.
        curLayers.text = (GameCopter.Instance.tower.floor + 1).ToString();
        needLayers.text = GetLayersToGetAward().ToString();
        energyLabel.text = GameCopter.Instance.tower.energy.ToString();
        scoreLabel.text = GameCopter.Instance.tower.point.ToString();

        SetJumpBtState();
    }

    private void SetJumpBtState()
    {
        // The jump button shows only when skipFloor is above 1 and skipFloor - 1 is above the
        // current floor. For example, skipFloor 10 shows it on floor 5 and hides it on floor 9.
        if (GameCopter.Instance.skipFloor > 1 && (GameCopter.Instance.skipFloor - 1) > GameCopter.Instance.tower.floor)
        {
            jumpBtObj.SetActive(true);
        }
        else
        {
            jumpBtObj.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the monster pick to an enemy count. A pick of 1 keeps the player count, 2 gives one
    /// fewer, and 4 gives one more capped at 6. Any other pick, including 3, keeps the count. For
    /// example, player count 6 with pick 4 stays 6, and 3 with pick 2 gives 2.
    /// </summary>
    private int GetNpcCount(int index, int playerCount)
    {
        switch (index)
        {
            case 1:
                return playerCount;
            case 2:
                return playerCount - 1;
            case 4:
                if (playerCount + 1 > 6)
                    return 6;
                else
                    return playerCount + 1;
        }
        return playerCount;
    }

    /// <summary>
    /// Returns a fixed six-slot list. Team slots are visited in getPlayerOrder, only slots holding
    /// a card are filled, and the loop stops once count fighters are placed. If fewer slots have
    /// cards, all of them are used. With every slot carded and count 2, slots 1 and 4 are filled.
    /// </summary>
    private List<Fighter> GetPlayerDatas(int count)
    {
        List<Fighter> playerFighters = new List<Fighter>(6);
        for (int i = 0; i < 6; i++)
        {
            playerFighters.Add(null);
        }
        int totalCount = 0;
        for (int i = 0; i < 6; i++)
        {
            int index = getPlayerOrder[i] - 1;
            GameTeamCtrl playerData = GameTeam.Instance.teams[index];
            if (playerData.card != null)
            {
                playerFighters[index] = GetPlayerValue(playerData);
                totalCount++;
            }

            if (totalCount == count)
                break;
        }
        return playerFighters;
    }

    private Fighter GetPlayerValue(GameTeamCtrl team)
    {
        Fighter f = new Fighter();
        f.InitData(team);
        return f;
    }

    /// <summary>
    /// The i-th enemy uses monsters[getPlayerOrder[i] - 1], so count 2 takes monsters[1] and
    /// monsters[4]. Each enemy is placed at its configured position, and that position must lie in
    /// 0..5. A later monster with the same position replaces the earlier one. The positions are
    /// recorded in placement order under diff.
    /// </summary>
    private List<Fighter> GetNpcDatas(int count, string[] monsters, ChallengeDifficulty diff)
    {
        List<Fighter> npcFighters = new List<Fighter>(6);
        List<int> posList = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            npcFighters.Add(null);
        }

        for (int i = 0; i < count; i++)
        {
            int index = getPlayerOrder[i];
            int pos = ClientMonsterData.Instance.towerDic[monsters[index - 1]].position;
            posList.Add(pos);
            Fighter f = GetNpcValue(monsters[index - 1]);
            npcFighters[pos] = f;
        }
        GameCopter.Instance.npcPosDic.Add(diff, posList);
        return npcFighters;
    }

    private Fighter GetNpcValue(string id)
    {
        Fighter f = new Fighter();
        ClientMonsterCtrl ctrl = ClientMonsterData.Instance.towerDic[id];
        f.InitData(ctrl);
        return f;
    }

    /// <summary>
    /// Counts the floors left to the next award, which comes every five floors of maxFloor. When at
    /// maxFloor the result is 5 - maxFloor % 5 - 1, and when below it the gap to maxFloor is added.
    /// For example, maxFloor 7 gives 2 on floor 7 and 5 on floor 4.
    /// </summary>
    private int GetLayersToGetAward()
    {
        int remainLayer = GameCopter.Instance.tower.maxFloor % 5;
        if (GameCopter.Instance.tower.maxFloor == GameCopter.Instance.tower.floor)
        {
            return 5 - remainLayer - 1;
        }
        else
        {
            return GameCopter.Instance.tower.maxFloor - GameCopter.Instance.tower.floor + 5 - remainLayer - 1;
        }
    }

    public void ShowRank()
    {
        // Setting panelType to ListPanel makes the rank panel's close button come back to this
        // list.
        gameObject.SetActive(false);
        GameUI_GameCopter.instance.panelType = TowerPanelType.ListPanel;
        GameUI_GameCopter.instance.GetTowerRankInfo(TowerRankType.ONE);
    }

    public void JumpFight()
    {
        jumpBtObj.SetActive(false);
        GameCopter.Instance.CopterWinForJump();
    }
}
