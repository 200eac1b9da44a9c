/// <summary>
/// Magic space: Fc_26 has swapped the boards, and the shell moves to its new board.
/// </summary>
public class Eff_26 : Eff
{
    public override void Act()
    {
        if (to.SHELL != null && to.BOARD != null)
        {
            to.SHELL.ShellTo(to.BOARD.transform.position);
        }
    }
}
