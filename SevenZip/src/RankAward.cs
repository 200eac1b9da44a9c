/*
 * Arena reward row giving a rank, its points and a drop id.
 */
using UnityEngine;

public class RankAward {
    public int rank;
    public int point;
    public string drop;
}
