/// <summary>
/// Client view of one owned equipment item. InitData copies the server item's id, level, team and
/// plus values, then looks up the ClientEquipment config by equipId for name, quality, position and
/// the base and growth values behind the stat properties. Those properties read that config, so
/// InitData must run before any of them.
/// </summary>
public class GameEquipmentCtrl
{
	public string id;

	public string equipId;

	/// <summary>
	/// Holds the level as text encoded by the level property: level 3 is stored as "52" and read
	/// back as (52 - 1) / 17 = 3.
	/// </summary>
	private string levelVal;

	public bool isRefineSelect;

	public QuType quality;

	public string desc;

	public EquipmentType type;

	public int price;

	public string nature;

	public int stack;

	public string icon;

	public string name;

	public int levelreq;

	public int strike;

	public int strikeGrowth;

	public int hp;

	public int hpGrowth;

	public int mDef;

	public int mDefGrowth;

	public int pDef;

	public int pDefGrowth;

	private ClientEquipmentCtrl data;

	public string belongId;

	public int plusType;

	public int plusLevel;

	public int plusValue;

	public int plusExp;

	public int level
	{
		get
		{
			return (int.Parse(levelVal) - 1) / 17;
		}
		set
		{
			levelVal = (value * 17 + 1).ToString();
		}
	}

	/// <summary>
	/// Ranks items for auto-install: quality 2, level 5 and free (teamIndex -1) gives 2000 + 5 +
	/// 10000 = 12005, and the same item on team 0 gives 2005.
	/// </summary>
	public int AutoInstallVal
	{
		get
		{
			return (int)quality * 1000 + level - teamIndex * 10000;
		}
	}

	public int FixQualityAndFree
	{
		get
		{
			if (teamIndex != -1)
			{
				return 0;
			}
			return (int)quality;
		}
	}

	/// <summary>
	/// Config base plus growth times level, truncated toward zero; base 100, growth 15, level 3
	/// gives 145, and NextValue gives 160. The stat properties below use the same formula on the
	/// same config.
	/// </summary>
	public int NowValue
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)level);
		}
	}

	public int NextValue
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)(level + 1));
		}
	}

	public int Attack
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)level);
		}
	}

	public int NextAttack
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)(level + 1));
		}
	}

	public int Hp
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)level);
		}
	}

	public int NextHp
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)(level + 1));
		}
	}

	public int MDef
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)level);
		}
	}

	public int NextMDef
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)(level + 1));
		}
	}

	public int PDef
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)level);
		}
	}

	public int NextPDef
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)(level + 1));
		}
	}

	public int Pt
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)level);
		}
	}

	public int NextPt
	{
		get
		{
			return data.baseValue + (int)((float)data.growthValue * (float)(level + 1));
		}
	}

	public EquipmentPositionType position;

	public GameEquipmentCrystalCtrl[] crystals;

	/// <summary>
	/// -1 means not on a team; the constructor sets it, and InitData maps a server value of 0 to
	/// it.
	/// </summary>
	public int teamIndex;

	public GameEquipmentCtrl()
	{
		teamIndex = -1;
	}

	public void InitData(ServerEquipmentCtrl ctrl)
	{
		id = ctrl.id;
		equipId = ctrl.equipmentId;
		level = ctrl.strengthLevel;
		teamIndex = ctrl.teamIndex - 1;
		data = ClientEquipment.Instance.GetEquipCtrl(equipId);
		name = data.name;
		desc = data.desc;
		icon = data.icon;
		price = data.price;
		nature = data.nature;
		type = (EquipmentType)data.type;
		position = (EquipmentPositionType)data.position;
		quality = (QuType)data.quality;
		plusType = ctrl.plusType;
		plusLevel = ctrl.plusLevel;
		plusValue = ctrl.plusValue;
		plusExp = ctrl.plusExp;
	}
}
