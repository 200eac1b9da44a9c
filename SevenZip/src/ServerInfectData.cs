/*
 * Holds monster hp totals, quality and prestige, a long createTimestamp, id and name strings, a
 * string list lastBeatPlayerList, and int lists notifies and visiter.
 */
using System.Collections.Generic;

public class ServerInfectData
{
    public int monsterLeftHp;
    public int monsterTotalHp;
    public int quality;
    public int totalPrestige;
    public long createTimestamp;
    public string monsterId;
    public string triggerPlayerName;
    public List<string> lastBeatPlayerList;
    public string messageId;
    public List<int> notifies;
    public List<int> visiter;
}
