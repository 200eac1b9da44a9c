/// <summary>
/// Guard: while it lasts EffFrom takes the hits meant for the holder, unless EffFrom is taking a
/// hit itself (two guards do not pass one hit back and forth).
/// </summary>
public class Eff_47 : Eff
{
    public Ghost EffFrom;

    public override void TakeDamage(DAMAGE hit)
    {
        if (EffFrom == null || EffFrom == to || !EffFrom.Alive || EffFrom.CurrentDamage != null || hit.type == DAMAGE.TYPE.Dodge)
        {
            return;
        }
        DAMAGE guard = new DAMAGE();
        guard.type = hit.type;
        guard.From = hit.From;
        guard.To = EffFrom;
        guard.Value = hit.Value;
        hit.Value = 0;
        EffFrom.TakeDamage(guard);
    }
}
