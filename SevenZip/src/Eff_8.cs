/// <summary>
/// Seal: while it lasts the ghost's skills are keyed, so no card can be played on it and it uses
/// no auto skill.
/// </summary>
public class Eff_8 : Eff
{
    public override void Act()
    {
        to.SkillKey++;
    }

    public override void Over()
    {
        to.SkillKey--;
    }
}
