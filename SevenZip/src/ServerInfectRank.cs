/*
 * Holds a rank integer and a list of ServerInfectRankCtrl entries.
 */
using System.Collections.Generic;

public class ServerInfectRank
{
    public int rank;
    public List<ServerInfectRankCtrl> infectRankList;
}
