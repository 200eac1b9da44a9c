/// <summary>
/// Works out heals: the skill's currentDamage plus coefficient times the caster's attack. Who is
/// healed (to) and the skill's primary target do not change the sum.
/// </summary>
public class LogicHeal : HxSingleton<LogicHeal>
{
    public HEAL Calculus(Ghost from, Ghost to, Ghost primary, GameSkillEffectCtrl gs_eff)
    {
        HEAL heal = new HEAL();
        heal.type = HEAL.TYPE.Normal;
        heal.Value = gs_eff.currentDamage + gs_eff.coefficient * from.Copy.attack * from.AttackPower;
        return heal;
    }
}
