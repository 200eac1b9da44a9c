/*
 * Config entry for one infection quality tier, with prestige rate, escape time and probability.
 */
using UnityEngine;

public class Infection {
    public int prestige_rate;
    public int escapge_time;
    public int probability;
}
