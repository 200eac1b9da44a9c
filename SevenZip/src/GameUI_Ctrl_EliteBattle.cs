/*
 * Fills one elite-stage row. It shows the stage name with a number taken from the battle id in the
 * open condition, and fight or locked buttons depending on whether ServerBattle reports stars for
 * that battle. It also shows a drop icon for each non-empty mayDrop id, loaded according to the
 * id's two-letter prefix. Clicking fight enters the elite battle with the stored stamina cost and
 * records the battle id on ServerBattle.
 */
using UnityEngine;

public class GameUI_Ctrl_EliteBattle : MonoBehaviour {
    public UILabel label_BattleName;
    public UILabel label_ClearBattle;
    public UITexture[] array_Drops;
    public UITexture[] array_DropBG;
    public GameObject bt_Fight;
    public GameObject bt_NotFight;

    public int index = 0;
    int useSt = 0;
    string eliteId;
    string battleId;

    void OnDestroy()
    {
        // Both arrays are cleared using the length of array_Drops, so array_DropBG must be at
        // least as long.
        for (int i = 0, max = array_Drops.Length; i < max; i++)
        {
            array_Drops[i] = null;
            array_DropBG[i] = null;
        }
    }
    /// <summary>
    /// Removes every "Ba" and subtracts 10000, so "Ba10003" gives 3. A remainder that is not a
    /// number makes int.Parse throw.
    /// </summary>
    private int GetBattleIndex(string battleID)
    {
        string s = battleID.Replace("Ba", string.Empty);
        int t = int.Parse(s) - 10000;
        return t;
    }
    #region 初始化
    public void InitData(ClientEliteBattleCtrl ctrl)
    {
        eliteId = ctrl.eliteBattleId;
        // The battle id is the part of opencon before the first underscore; the full opencon is
        // also passed to the star lookup.
        battleId = ctrl.opencon.Split('_')[0];
        label_BattleName.text = ctrl.name + " " + GetBattleIndex(battleId).ToString();
        useSt = ctrl.stamina;
        if (ServerBattle.Instance.GetFieldStar(battleId, ctrl.opencon) > 0)
        {//已通关
            bt_Fight.SetActive(true);
            bt_NotFight.SetActive(false);
            label_ClearBattle.gameObject.SetActive(false);
        }
        else
        {
            bt_Fight.SetActive(false);
            bt_NotFight.SetActive(true);
            label_ClearBattle.gameObject.SetActive(true);
            label_ClearBattle.text = string.Format(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10027), ctrl.name);
        }

        // Every slot and its parent is hidden first, so slots beyond this stage's drops stay
        // hidden when a row is filled again.
        for (int i = 0; i < array_DropBG.Length; i++)
        {
            array_DropBG[i].gameObject.SetActive(false);
            array_DropBG[i].transform.parent.gameObject.SetActive(false);
        }
        for (int i = 0; i < array_Drops.Length; i++)
        {
            array_Drops[i].gameObject.SetActive(false);
        }
        // This local shadows the public index field and counts filled slots only. Empty ids are
        // skipped without using a slot, so slot n holds the n-th non-empty id.
        int index = 0;
        if (ctrl.mayDrop.Length == 0) return;
        foreach (string d in ctrl.mayDrop)
        {
            if (d.Equals(string.Empty))
            {
                continue;
            }
            // Pets and skills also get a quality background loaded by name ("Q_Lv" plus quality
            // for pets, "Q_" plus quality for skills), each with its own scale and depth.
            // Equipment and items get a 75-unit icon and no background. Any other prefix still
            // activates its slot without setting a texture.
            string t = d.Substring(0, 2);
            array_DropBG[index].transform.parent.gameObject.SetActive(true);
            if (t.Equals("pe"))
            {//pet
                ClientCardCtrl c = ClientCardData.Instance.GetClientCardCtrl(d);
                Texture texture2d = HxSingleton<HxIO>.Ins.LoadPetIcon(c.icon);
                array_Drops[index].mainTexture = texture2d;
                array_Drops[index].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(d, DropType.CARD);

                int q = c.quality;
                array_DropBG[index].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + c.quality);

                array_DropBG[index].gameObject.SetActive(true);
                array_DropBG[index].transform.localScale = new Vector3(78, 78, 1);
                array_DropBG[index].transform.localPosition = new Vector3(0, 0, 1);
            }
            else if (t.Equals("sk"))
            {//skill
                Texture texture2d = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(d).icon);
                array_Drops[index].mainTexture = texture2d;

                array_Drops[index].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(d, DropType.SKILL);
                array_DropBG[index].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + ClientSkillData.Instance.GetClientSkillCtrl(d).quality);
                array_DropBG[index].gameObject.SetActive(true);
                array_DropBG[index].transform.localScale = new Vector3(85, 85, 1);
                array_DropBG[index].transform.localPosition = new Vector3(0, 0, -1);
            }
            else if (t.Equals("eq"))
            {//equip
                Texture texture2d = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(d).icon);
                array_Drops[index].mainTexture = texture2d;
                array_Drops[index].transform.localScale = new Vector3(75, 75, 1);
                array_Drops[index].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(d, DropType.EQUIP);

            }
            else if (t.Equals("it"))
            {
                Texture texture2d = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(d).icon);
                array_Drops[index].mainTexture = texture2d;
                array_Drops[index].transform.localScale = new Vector3(75, 75, 1);
                array_Drops[index].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(d, DropType.ITEM);


            }
            array_Drops[index].gameObject.SetActive(true);
            index++;
        }
    }
    #endregion
    void ClickGoFight()
    {
        GameUI_GameEliteBattle.Ins.EnterEliteBattle(eliteId, useSt);
        // The battle id is stored on ServerBattle right after the enter call.
        ServerBattle.Instance.EnterEliteId = battleId;
    }

}
