/*
 * Cost in three currencies, used for the many prices in the base config.
 */
using UnityEngine;
public class Price {
    public int trp;
    public int gold;
    public int gem;
}
