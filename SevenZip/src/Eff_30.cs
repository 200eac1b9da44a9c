/// <summary>
/// Awake: ends stun, banish and holding debuffs.
/// </summary>
public class Eff_30 : Eff
{
    public override void Act()
    {
        to.Stun = false;
        to.Banish = false;
        for (int i = to.EFF.Count - 1; i >= 0; i--)
        {
            if (to.EFF[i] is Eff_3)
            {
                to.RemoveEff(to.EFF[i]);
            }
        }
    }
}
