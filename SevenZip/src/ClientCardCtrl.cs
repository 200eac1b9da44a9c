/// <summary>
/// A card's config entry read from JSON. Most stats are kept only in private strings that hold
/// value times MainThread.keyVal plus one, and each property's getter reverses that with integer
/// division. For example, with a keyVal of 3, an hp of 50 is stored as "151" and read back as (151
/// - 1) / 3 = 50. attackGrowth is also scaled by 100 and truncated on write, so 1.234 becomes "371"
/// and reads back as 1.2333. Setting a property overwrites only its own backing string. Chip pads
/// values under 10 with a leading zero, e.g. 5 gives "05".
/// </summary>
public class ClientCardCtrl
{
	private string m_hpGrowth;

	private string m_immunityLevel;

	private string m_attackGrowth;

	private string m_prGrowth;

	private string m_controlLevel;

	private string m_mrGrowth;

	private string m_maGrowth;

	private string m_paGrowth;

	private string m_srGrowth;

	private string m_control;

	private string m_strength;

	private string m_intelligence;

	private string m_artifice;

	private string m_hit;

	private string m_pr;

	private string m_wreck;

	private string m_attack;

	private string m_critical;

	private string m_tenacity;

	private string m_immunity;

	private string m_dodge;

	private string m_hp;

	private string m_mr;

	private string m_block;

	private string m_pa;

	private string m_ma;

	public int maxLevel;

	public int attackType;

	public int tinySpot;

	public string cardId;

	public string evoId;

	public int evoPrice;

	public string desc;

	public string type;

	public int quality;

	public int nature;

	public string[] evoObjectId;

	public string icon;

	public string name;

	public string model;

	public string[] luck;

	public string[] skillId;

	public int chip;

	public string almanacId;

	public int crystal;

	public int hpGrowth
	{
		get
		{
			return (int.Parse(m_hpGrowth) - 1) / MainThread.keyVal;
		}
		set
		{
			m_hpGrowth = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int immunityLevel
	{
		get
		{
			return (int.Parse(m_immunityLevel) - 1) / MainThread.keyVal;
		}
		set
		{
			m_immunityLevel = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public float attackGrowth
	{
		get
		{
			return (int.Parse(m_attackGrowth) - 1f) / 100f / MainThread.keyVal;
		}
		set
		{
			m_attackGrowth = ((int)(value * 100f * MainThread.keyVal + 1f)).ToString();
		}
	}

	public int prGrowth
	{
		get
		{
			return (int.Parse(m_prGrowth) - 1) / MainThread.keyVal;
		}
		set
		{
			m_prGrowth = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int controlLevel
	{
		get
		{
			return (int.Parse(m_controlLevel) - 1) / MainThread.keyVal;
		}
		set
		{
			m_controlLevel = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int mrGrowth
	{
		get
		{
			return (int.Parse(m_mrGrowth) - 1) / MainThread.keyVal;
		}
		set
		{
			m_mrGrowth = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int maGrowth
	{
		get
		{
			return (int.Parse(m_maGrowth) - 1) / MainThread.keyVal;
		}
		set
		{
			m_maGrowth = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int paGrowth
	{
		get
		{
			return (int.Parse(m_paGrowth) - 1) / MainThread.keyVal;
		}
		set
		{
			m_paGrowth = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int srGrowth
	{
		get
		{
			return (int.Parse(m_srGrowth) - 1) / MainThread.keyVal;
		}
		set
		{
			m_srGrowth = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int control
	{
		get
		{
			return (int.Parse(m_control) - 1) / MainThread.keyVal;
		}
		set
		{
			m_control = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int strength
	{
		get
		{
			return (int.Parse(m_strength) - 1) / MainThread.keyVal;
		}
		set
		{
			m_strength = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int intelligence
	{
		get
		{
			return (int.Parse(m_intelligence) - 1) / MainThread.keyVal;
		}
		set
		{
			m_intelligence = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int artifice
	{
		get
		{
			return (int.Parse(m_artifice) - 1) / MainThread.keyVal;
		}
		set
		{
			m_artifice = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int hit
	{
		get
		{
			return (int.Parse(m_hit) - 1) / MainThread.keyVal;
		}
		set
		{
			m_hit = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int pr
	{
		get
		{
			return (int.Parse(m_pr) - 1) / MainThread.keyVal;
		}
		set
		{
			m_pr = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int wreck
	{
		get
		{
			return (int.Parse(m_wreck) - 1) / MainThread.keyVal;
		}
		set
		{
			m_wreck = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int attack
	{
		get
		{
			return (int.Parse(m_attack) - 1) / MainThread.keyVal;
		}
		set
		{
			m_attack = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int critical
	{
		get
		{
			return (int.Parse(m_critical) - 1) / MainThread.keyVal;
		}
		set
		{
			m_critical = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int tenacity
	{
		get
		{
			return (int.Parse(m_tenacity) - 1) / MainThread.keyVal;
		}
		set
		{
			m_tenacity = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int immunity
	{
		get
		{
			return (int.Parse(m_immunity) - 1) / MainThread.keyVal;
		}
		set
		{
			m_immunity = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int dodge
	{
		get
		{
			return (int.Parse(m_dodge) - 1) / MainThread.keyVal;
		}
		set
		{
			m_dodge = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int hp
	{
		get
		{
			return (int.Parse(m_hp) - 1) / MainThread.keyVal;
		}
		set
		{
			m_hp = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int mr
	{
		get
		{
			return (int.Parse(m_mr) - 1) / MainThread.keyVal;
		}
		set
		{
			m_mr = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int block
	{
		get
		{
			return (int.Parse(m_block) - 1) / MainThread.keyVal;
		}
		set
		{
			m_block = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int pa
	{
		get
		{
			return (int.Parse(m_pa) - 1) / MainThread.keyVal;
		}
		set
		{
			m_pa = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public int ma
	{
		get
		{
			return (int.Parse(m_ma) - 1) / MainThread.keyVal;
		}
		set
		{
			m_ma = ((value * MainThread.keyVal) + 1).ToString();
		}
	}

	public string Chip
	{
		get
		{
			if (chip < 10)
			{
				return "0" + chip;
			}
			return chip.ToString();
		}
	}
}
