using UnityEngine;

public class BattleBoard : MonoBehaviour
{
	public int      ID;
	public BattleStyle STYLE;
	public int[]    PrimaryTargetID;
	public Transform      Dir;
	public Monster  SHELL;
	public int Row = 1;
	public int Column = 1;

	Ghost WakeUpGhost = null;
    /// <summary>
    /// Null until ChangeTargetID saves the targets; then as long as PrimaryTargetID was.
    /// </summary>
    int[] PrimaryTargetID_BackUp = null;
	
	/// <summary>
	/// Points every target slot at one ID after saving the old ones; calling it twice saves over
	/// the first backup.
	/// </summary>
	public void ChangeTargetID(int ID)
	{
        BackUpTargetID();
        for(int i = 0; i < PrimaryTargetID.Length; ++i)
        {
            PrimaryTargetID[i] = ID;
        }
	}

    public void ResumeTargetID()
    {
        // A copy is made so later edits to the backup do not change the live targets; without a
        // backup the targets stay as they are.
        if (PrimaryTargetID_BackUp != null)
            PrimaryTargetID = (int[])PrimaryTargetID_BackUp.Clone();
    }

    private void BackUpTargetID()
    {
        PrimaryTargetID_BackUp = new int[PrimaryTargetID.Length];
        for (int i = 0; i < PrimaryTargetID.Length; ++i)
        {
            PrimaryTargetID_BackUp[i] = PrimaryTargetID[i];
        }
    }

	// sets
	public void SetBattleMonster(Ghost current)
	{
		// The ghost is placed on this board but stays hidden until WakeUpMonster, which runs it
		// only once.
		if(current != null)
		{
			WakeUpGhost = current;
			SHELL = current.SHELL;
			current.BOARD = this;
			current.SHELL.transform.position = transform.position;
			current.SHELL.transform.localRotation = Dir.localRotation;
		}
	}
	public void WakeUpMonster()
	{
		if(WakeUpGhost != null)
		{
			WakeUpGhost.SHELL.gameObject.SetActive(true);
			WakeUpGhost.WakeUp();
			WakeUpGhost = null;
		}
	}
}
