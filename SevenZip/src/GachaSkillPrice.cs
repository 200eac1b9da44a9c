/*
 * Gold and gem cost pair used by the skill gacha price entries in the base config.
 */
using UnityEngine;

public class GachaSkillPrice {
    public int gold;
    public int gem;
}
