/// <summary>
/// Burning guard: whoever hits the holder takes currentDamage plus coefficient times the hit back.
/// Dots and feedback do not answer, so two holders do not hit each other back without end.
/// </summary>
public class Eff_46 : Eff
{
    public override void TakeDamage(DAMAGE hit)
    {
        if (hit.From == null || hit.From == to || !hit.From.Alive)
        {
            return;
        }
        if (hit.type == DAMAGE.TYPE.Normal || hit.type == DAMAGE.TYPE.Criticle || hit.type == DAMAGE.TYPE.Block)
        {
            float value = GS_EFF.currentDamage + hit.Value * GS_EFF.coefficient;
            hit.From.TakeDamage(HxSingleton<LogicHedge>.Ins.FeedBack(hit.From, value));
        }
    }
}
