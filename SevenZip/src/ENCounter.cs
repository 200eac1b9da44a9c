/// <summary>
/// Shows how many skill cards can still be drawn.
/// </summary>
public class ENCounter : HxSingleMono<ENCounter>
{
    public UILabel Count;

    public void CheckEN()
    {
        int ready = 0;
        ENCardManager cards = HxSingleton<ENCardManager>.Ins;
        for (int i = 0; i < cards.SkillEN.Count; i++)
        {
            Energy en = cards.SkillEN[i];
            if (!en.isPresent && en.GHOST != null && en.GHOST.Alive && en.CurrentSkDt.CD <= 0)
            {
                ready++;
            }
        }
        Count.text = ready.ToString();
    }
}
