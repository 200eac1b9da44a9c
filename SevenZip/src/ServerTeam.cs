/*
 * Mirrors the player's six teams on the client, each with a card id, five equipment slots and six
 * stone slots. It keeps them consistent with the teamIndex and idx fields of objects in
 * ServerCard, ServerEquipment and ServerStone. Each Server* method sends a request through
 * ServerHelper; its handler reads the request's values back from res.args, moves objects between
 * slots, updates those indices and raises an event. Handlers differ in whether team and slot
 * numbers are 0-based or 1-based, so callers must convert exactly as each one expects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ServerTeam
{
    public delegate void ServerSetTeamOKCallBack(int index, string id, string preId);
    public event ServerSetTeamOKCallBack serverSetTeamOKCallBack;
    public delegate void ServerSetTeamErrorCallBack(GameErrorType error);
    public event ServerSetTeamErrorCallBack serverSetTeamErrorCallBack;

    public delegate void ServerTeamEquipOKCallBack(int preTeamIndex, int nowTeamIndex, string equipId);
    public event ServerTeamEquipOKCallBack serverTeamEquipOKCallBack;

    public delegate void ServerAutoInstallEquipmentOKCallBack(int teamId, List<string> list);
    public event ServerAutoInstallEquipmentOKCallBack serverAutoInstallEquipmentOKCallBack;

    public delegate void ServerTeamStoneOKCallBack(int nowTeamIndex ,int nowIndex, string stoneId);
    public event ServerTeamStoneOKCallBack serverTeamStoneOKCallBack;

    public delegate void ServerReplaceStoneOKCallBack(string preId, string nowId);
    public event ServerReplaceStoneOKCallBack serverReplaceStoneOKCallBack;

    public delegate void ServerAutoInstallStoneOKCallBack(int teamId, List<string> list);
    public event ServerAutoInstallStoneOKCallBack serverAutoInstallStoneOKCallBack;

    public delegate void ServerChangeTeamPostionCallBack(int index1, int index2);
    public event ServerChangeTeamPostionCallBack serverChangeTeamPostionCallBack;

    private static ServerTeam instance;

    /// <summary>
    /// Six entries created by Init; teams[0] is team 1 in the 1-based teamIndex stored on equipment
    /// and stones.
    /// </summary>
    public ServerTeamCtrl[] teams;

    public static ServerTeam Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerTeam();
                // Init runs inside the getter, so teams is filled before any caller sees the
                // instance.
                instance.Init();
            }
            return instance;
        }
    }

    private ServerTeam()
    {
    }

    public void Init()
    {
        // Six teams with five equipment and six stone slots each; SetTeamEquipment and
        // SetTeamStone later replace these arrays with the server's.
        teams = new ServerTeamCtrl[6];
        for (int i = 0; i < 6; i++)
        {
            teams[i] = new ServerTeamCtrl();
            teams[i].equipment = new ServerEquipmentCtrl[5];
            teams[i].stone = new ServerStoneCtrl[6];
        }
    }

    /// <summary>
    /// ids fill teams from index 0; more than six ids run past the array and throw.
    /// </summary>
    public void SetTeamId(string[] ids)
    {
        for (int i = 0; i < ids.Length; i++)
        {
            teams[i].cardId = ids[i];
        }
    }

    public void SetTeamEquipment(Dictionary<string, ServerEquipmentCtrl[]> equips)
    {
        for (int i = 0; i < 6; i++)
        {
            // Keys run from "t0" to "t5"; a missing key throws KeyNotFoundException.
            string t = "t" + i;
            teams[i].equipment = equips[t];
        }
    }

    public void SetTeamStone(Dictionary<string, ServerStoneCtrl[]> stones)
    {
        for (int i = 0; i < 6; i++)
        {
            string t = "t" + i;
            teams[i].stone = stones[t];
        }
    }

    public void ServerSetTeam(string nowId, string preId, int index)
    {
        ServerHelper.Instance.InstallCard(preId, nowId, index, ServerSetTeamHandler);
    }

    public void ServerSetTeamHandler(Response res)
    {
        // args hold the 0-based team index, the new card id and the previous card id; an empty
        // preId means the team had no card.
        int index = (int)res.args[0];
        string nowId = res.args[1].ToString();
        string preId = res.args[2].ToString();
        if (!preId.Equals(string.Empty))
        {
            // A card's idx is its 1-based team position and 0 when it is in no team; index 2 sets
            // the new card's idx to 3.
            ServerCard.Instance.dic[preId].idx = 0;
        }
        ServerCard.Instance.dic[nowId].idx = index + 1;
        teams[index].cardId = nowId;
        if (serverSetTeamOKCallBack != null)
        {
            serverSetTeamOKCallBack(index, nowId, preId);
        }
    }

    public void ServerEquipSomething(int prePosition, int teamIndex, string id, string preId)
    {
        ServerHelper.Instance.InstallEquipment(prePosition, teamIndex, preId, id, ServerEquipSomethingHandler);
    }

    public void ServerEquipSomethingHandler(Response res)
    {
        // prePosition is the 0-based team the item came from, or -1 if it was unequipped;
        // teamIndex is the 0-based target team.
        int prePosition = (int) res.args[0];
        int teamIndex = (int) res.args[1];
        string preId = res.args[2].ToString();
        string nowId = res.args[3].ToString();

        // The slot comes from the item's 1-based position in GameEquipment, so position 1 maps to
        // equipment[0].
        int postion = (int) GameEquipment.Instance.dic[nowId].position;
        ServerEquipment.Instance.dic[nowId].teamIndex = teamIndex + 1;

        if (prePosition != -1)
        {
            // Clears the same slot in the item's old team before it is placed in the target team.
            teams[prePosition].equipment[postion - 1] = null;
        }
        teams[teamIndex].equipment[postion - 1] = ServerEquipment.Instance.dic[nowId];

        // The replaced item's teamIndex drops to 0; its slot already holds the new item from the
        // line above.
        if (!preId.Equals(string.Empty))
        {
            ServerEquipment.Instance.dic[preId].teamIndex = 0;
        }
        ServerEquipment.Instance.dic[nowId].idx = postion;
        if (serverTeamEquipOKCallBack != null)
        {
            serverTeamEquipOKCallBack(prePosition, teamIndex, nowId);
        }
    }

    public void ServerAutoInstallEquipment(int teamId, List<string> list)
    {
        ServerHelper.Instance.AutoInstallEquipment(teamId, list, ServerAutoInstallEquipmentHandler);
    }

    public void ServerAutoInstallEquipmentHandler(Response res)
    {
        // args[0] is the 1-based team id and each later arg is "equipId_slot" with a 1-based slot.
        // "e7_2" puts equipment e7 into teams[teamId - 1].equipment[1] and sets its idx to 2.
        int teamId = (int)res.args[0];
        var listId = new List<string>();
        for (int i = 1; i < res.args.Count; i++)
        {
            string s = res.args[i].ToString();
            listId.Add(s);
            var args = s.Split('_');
            int index = int.Parse(args[1]) - 1;
            teams[teamId - 1].equipment[index] = ServerEquipment.Instance.dic[args[0]];
            teams[teamId - 1].equipment[index].teamIndex = teamId;
            teams[teamId - 1].equipment[index].idx = index + 1;
        }
        if (serverAutoInstallEquipmentOKCallBack != null)
        {
            serverAutoInstallEquipmentOKCallBack(teamId, listId);
        }
    }

    public void ServerTeamStone(int teamIndex, int index, string nowStoneId)
    {
        // The caller passes a 0-based team and slot, and the request adds one to each; the handler
        // treats the returned args as 1-based.
        ServerHelper.Instance.InstallStone(teamIndex + 1, index + 1, nowStoneId, ServerTeamStoneHandler);
    }

    private void ServerTeamStoneHandler(Response res)
    {
        int teamIndex = (int) res.args[0];
        int index = (int) res.args[1];
        string nowStoneId = res.args[2].ToString();
        // Reads the stone's old placement first so its old slot can be cleared; a teamIndex of 0
        // means it was unequipped.
        int preTeamIndex1 = ServerStone.Instance.dic[nowStoneId].teamIndex;
        int preIndex1 = ServerStone.Instance.dic[nowStoneId].idx;
        if (preTeamIndex1 != 0)
        {
            teams[preTeamIndex1 - 1].stone[preIndex1 - 1] = null;
        }
        ServerStone.Instance.dic[nowStoneId].teamIndex = teamIndex;
        ServerStone.Instance.dic[nowStoneId].idx = index;
        teams[teamIndex - 1].stone[index - 1] = ServerStone.Instance.dic[nowStoneId];
        if (serverTeamStoneOKCallBack != null)
        {
            // Listeners get a 0-based team and slot again.
            serverTeamStoneOKCallBack(teamIndex - 1, index - 1, nowStoneId);
        }
    }

    public void ServerReplaceStone(string preId, string nowId)
    {
        // ReplaceStone takes nowId before preId, and ServerReplaceHandler reads them back in that
        // order from args[0] and args[1].
        ServerHelper.Instance.ReplaceStone(nowId, preId, ServerReplaceHandler);
    }

    private void ServerReplaceHandler(Response res)
    {
        string nowId = res.args[0].ToString();
        string preId = res.args[1].ToString();
        // The new stone takes the previous stone's team and slot, so preId must be equipped with a
        // teamIndex above 0.
        int teamIndex = ServerStone.Instance.dic[preId].teamIndex;
        int index = ServerStone.Instance.dic[preId].idx;
        ServerStone.Instance.dic[nowId].teamIndex = teamIndex;
        ServerStone.Instance.dic[nowId].idx = index;
        teams[teamIndex - 1].stone[index - 1] = ServerStone.Instance.dic[nowId];
        ServerStone.Instance.dic[preId].teamIndex = 0;
        ServerStone.Instance.dic[preId].idx = 0;
        if (serverReplaceStoneOKCallBack != null)
        {
            serverReplaceStoneOKCallBack(preId, nowId);
        }
    }

    public void ServerAutoInstallStone(int teamIndex , List<string> list)
    {
        ServerHelper.Instance.AutoInstallStone(teamIndex, list, ServerAutoInstallStoneHandler);
    }

    public void ServerAutoInstallStoneHandler(Response res)
    {
        // Here args[0] indexes teams directly as a 0-based value and is stored on stones plus one.
        // Team 0 with "s5_3" puts s5 into teams[0].stone[2] with teamIndex 1 and idx 3.
        int teamId = (int)res.args[0];
        var listId = new List<string>();
        for (int i = 1; i < res.args.Count; i++)
        {
            string s = res.args[i].ToString();
            listId.Add(s);
            var args = s.Split('_');
            int index = int.Parse(args[1]) - 1;
            teams[teamId].stone[index] = ServerStone.Instance.dic[args[0]];
            teams[teamId].stone[index].teamIndex = teamId+1;
            teams[teamId].stone[index].idx = index + 1;
        }
        if (serverAutoInstallStoneOKCallBack != null)
        {
            serverAutoInstallStoneOKCallBack(teamId, listId);
        }
    }

    public void ServerChangeTeamPostion(int index1, int index2)
    {
        ServerHelper.Instance.ChangeTeamPos(index1, index2, ServerChangeTeamPostionHandler);
    }

    /// <summary>
    /// Swaps two whole teams given 0-based id1 and id2; both teams need a card id present in
    /// ServerCard.Instance.dic, or the indexer throws. Each card's idx and each equipment's and
    /// stone's teamIndex are rewritten to their new 1-based team before the arrays trade places.
    /// </summary>
    public void ServerChangeTeamPostionHandler(Response res)
    {
        int id1 = (int)res.args[0];
        int id2 = (int)res.args[1];
        string card = teams[id1].cardId;
        string card2 = teams[id2].cardId;
        UnityEngine.Debug.Log(card);
        UnityEngine.Debug.Log(card2);
        ServerCard.Instance.dic[card].idx = id2 + 1;
        ServerCard.Instance.dic[card2].idx = id1 + 1;
        var equip1 = teams[id1].equipment;
        var equip2 = teams[id2].equipment;
        foreach (var _i in equip1)
        {
            if (_i != null)
            {
                _i.teamIndex = id2 + 1;
            }
        }
        foreach (var _i in equip2)
        {
            if (_i != null)
            {
                _i.teamIndex = id1 + 1;
            }
        }

        var stone1 = teams[id1].stone;
        var stone2 = teams[id2].stone;
        foreach (var _i in stone1)
        {
            if (_i != null)
            {
                _i.teamIndex = id2 + 1;
            }
        }
        foreach (var _i in stone2)
        {
            if (_i != null)
            {
                _i.teamIndex = id1 + 1;
            }
        }

        // Swapping the array references moves every slot at once, so no per-slot copy is needed.
        teams[id1].cardId = card2;
        teams[id2].cardId = card;
        teams[id1].equipment = equip2;
        teams[id2].equipment = equip1;
        teams[id1].stone = stone2;
        teams[id2].stone = stone1;

        if (serverChangeTeamPostionCallBack != null)
        {
            serverChangeTeamPostionCallBack(id1, id2);
        }
    }
}

/// <summary>
/// One team: a card id, an equipment array and a stone array; index is not assigned anywhere in
/// ServerTeam.
/// </summary>
public class ServerTeamCtrl
{
    public int index;
    public string cardId;
    public ServerEquipmentCtrl[] equipment;
    public ServerStoneCtrl[] stone;
}
