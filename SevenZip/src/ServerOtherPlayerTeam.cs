/*
 * Rebuilds another player's team view from a ServerPlayerDataPackage. Init fills up to six team
 * slots from the package cards, places equipment and skills by their 1-based positions, then
 * InitLuck marks which luck bonuses each card meets. petDic and each slot's equipDic act as key
 * sets that InitLuck checks requirement tokens against, so Init has to fill them first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerOtherPlayerTeam {
	private static ServerOtherPlayerTeam instance;
	public ServerOtherPlayerTeamCtrl[] teams;
    public Dictionary<string, ServerSkillCtrl[]> skills;

    /// <summary>
    /// Init resets this, so it holds only the pet keys of the current package.
    /// </summary>
    Dictionary<string, string> petDic = new Dictionary<string, string>();

    private ServerOtherPlayerTeam()
	{

	}

	public static ServerOtherPlayerTeam Ins
	{
		get
		{
			if(instance == null)
			{
				instance = new ServerOtherPlayerTeam();
			}
			return instance;
		}
	}

	public void Init(ServerPlayerDataPackage package)
	{
		// Fixed at six slots, so package.card must hold at most six entries; a null card leaves
		// its slot null.
		teams =  new ServerOtherPlayerTeamCtrl[6];
        skills = new Dictionary<string, ServerSkillCtrl[]>();
        petDic.Clear();
        for (int i = 0; i < package.card.Count; i++)
        {
            if(package.card[i] == null) {

                continue;
            }
            teams[i] = new ServerOtherPlayerTeamCtrl();
            teams[i].card = package.card[i];
            // The pet key is the card id without its last two characters; for example cardId
            // pet10101 gives pet101.
            string petKey = teams[i].card.cardId.Substring(0,teams[i].card.cardId.Length - 2);
            if (!petDic.ContainsKey(petKey))
            {
                petDic.Add(petKey, null);
            }            
            teams[i].equipments = new ServerEquipmentCtrl[5];


            skills.Add(teams[i].card.id, new ServerSkillCtrl[3]);
        }
        for(int i = 0; i < package.equipment.Count; i++)
        {
            ServerEquipmentCtrl e = package.equipment[i];
            // teamIndex and idx are 1-based: teamIndex 2 with idx 3 lands in
            // teams[1].equipments[2]; the slot for that teamIndex must hold a card.
            teams[e.teamIndex-1].equipments[e.idx-1] = e;
            if (!teams[e.teamIndex - 1].equipDic.ContainsKey(e.equipmentId))
            {                
                teams[e.teamIndex - 1].equipDic.Add(e.equipmentId, null);
                
            }
        }
        for (int i = 0; i < package.skill.Count; i++)
        {
            ServerSkillCtrl s = package.skill[i];
            // Skills are keyed by the card entity id registered above, with idx 1-based into three
            // slots; these fill the skills dictionary, not the per-slot skills arrays.
            skills[s.cardEntityId][s.idx - 1] = s;
        }

        InitLuck();
	}

    private void InitLuck()
    {
        for(int i = 0; i < teams.Length; i++)
        {
            if(teams[i] != null && teams[i].card != null)
            {
                ClientCardCtrl client = ClientCardData.Instance.GetClientCardCtrl(teams[i].card.cardId);
                string[] luck = client.luck;
                for (int j = 0; j < luck.Length; j++)
                {
                    // Each luck string is split on underscores; the last token is the luck id and
                    // the earlier tokens are requirements. For example petA_eqpB_L1 gives luck L1,
                    // fixed only when petA is in petDic and eqpB is equipped on this same team;
                    // tokens containing neither pet nor eqp are ignored.
                    string[] tokens = luck[j].Split('_');
                    string luckId = tokens[tokens.Length - 1];
                    LuckCtrl l = new LuckCtrl();
                    l.luckName = ClientLuckData.Instance.GetLuck(luckId).luckName;
                    teams[i].lucks.Add(l);
                    bool allFound = true;
                    for(int t = 0; t < tokens.Length - 1; t++)
                    {
                        if(tokens[t].Contains("pet"))
                        {
                            if(!petDic.ContainsKey(tokens[t]))
                            {
                                allFound = false;
                            }
                        }
                        else if (tokens[t].Contains("eqp"))
                        {

                            if (!teams[i].equipDic.ContainsKey(tokens[t]))
                            {
                                allFound = false;
                            }
                        }
                    }
                    l.fix = allFound;
                }
            }
        }
    }
}

public class ServerOtherPlayerTeamCtrl
{
	public ServerCardCtrl card;
	public ServerEquipmentCtrl[] equipments;
	public ServerSkillCtrl[] skills;
	public ServerStoneCtrl[] stones;
	public int attackVal;
	public int defVal;

    public Dictionary<string, string> equipDic = new Dictionary<string, string>();


    public List<LuckCtrl> lucks;
    

    public ServerOtherPlayerTeamCtrl()
	{
		equipments = new ServerEquipmentCtrl[5];
		skills = new ServerSkillCtrl[3];
		stones = new ServerStoneCtrl[6];
        lucks = new List<LuckCtrl>();
	}
}

public class LuckCtrl
{
    public string luckName;
    public bool fix;

}
