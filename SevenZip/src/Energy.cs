/// <summary>
/// One skill card's energy: the ghost that casts it and the skill it casts. While Key is above
/// zero the card is locked and cannot be fired.
/// </summary>
public class Energy
{
	public Ghost GHOST;
	public skDt CurrentSkDt;
	public SkillCard SHELL;
	public string Name;
	public string SkillIconStr;
	public string PetIconStr;
	public int Quality;
	public int Key;
	public bool isPresent;

	public void Lock()
	{
		Key++;
	}

	public void UnLock()
	{
		if (Key > 0)
			Key--;
	}
}
