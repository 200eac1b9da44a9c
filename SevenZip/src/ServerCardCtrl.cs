/// <summary>
/// Holds one card instance as the server sends it: identity, team slot, level and exp, stats,
/// potentials, skills and advancement. The three skillLocked fields are flags where 0 means locked.
/// beSkillLocked reports true while the flag for index 1, 2 or 3 is 0, and false for any other
/// index. SetSkillUnLock sets the flag for index 0, 1 or 2 to 1 and ignores other values.
/// </summary>
public class ServerCardCtrl
{
	public string id;
	public string cardId;
	public int idx;
	public int level;
	public int exp;
	public int star;
	public int initStar;
	public int strength;
	public int intelligence;
	public int artifice;
	public int pdPotential;
	public int mdPotential;
	public int ptPotential;
	public int init_star;
	public int count;
	public int reborn_count;
	public int mPenetrate;
	public int pPenetrate;
	public int pt;
	public int mRes;
	public int pRes;
	public ServerSkillCtrl[] skills;
	public int advLevel;
	public int reborn_level = 1;
	
	public int skillLocked2;
	public int skillLocked3;
	public int skillLocked4;
	
	public bool beSkillLocked(int index)
	{
		switch(index)
		{
			case 1:
				if(skillLocked2 == 0)
					return true;

				return false;
			case 2:
				if(skillLocked3 == 0)
					return true;

				return false;
			case 3:
				if(skillLocked4 == 0)
					return true;
					
				return false;
		}
		return false;
	}
	
	public void SetSkillUnLock(int index)
	{
		switch(index)
		{
			case 0:
				skillLocked2 = 1;
			break;
			case 1:
				skillLocked3 = 1;
			break;
			case 2:
				skillLocked4 = 1;
			break;
		}
	}
	
}
