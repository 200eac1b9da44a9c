using System.Collections.Generic;

/// <summary>
/// The skills one Ghost can use: the two basic attacks, every skill it has, and the ones the
/// formation sorted out for it (auto skills and the two passive slots).
/// </summary>
public class GhostAbility
{
    public skDt CloseAttack;
    public skDt RangeAttack;
    /// <summary>
    /// A special attack made by a skill step (Fc_15); it replaces the next basic attack once.
    /// </summary>
    public skDt SxAttack;
    public skDt PrimaryPassiveAbility;
    public skDt SecondaryPassiveAbility;
    public List<skDt> TotalAbility = new List<skDt>();
    public List<skDt> AutoAbility = new List<skDt>();
}
