/*
 * Represents one almanac entry, built from a client record by Init: its type, bonus attribute,
 * drop id and list of required ids. canPrice asks each required id whether it is gained, which
 * reaches GameAlmanac's gained-id set. The other properties turn the entry into display data:
 * dropInfo resolves the drop, dropAttContent formats the attribute bonus, and almanacIcon loads a
 * texture. almanacIcon also writes almanacIconName and, for drop-backed entries, attributeValue,
 * so reading it changes later results of dropAttContent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameAlmanacCtrl
{
	/// <summary>
	/// Default for entries with no card or skill combination; Init overrides it with CARD or SKILL.
	/// </summary>
	public AlmanacType type = AlmanacType.EQUIPMENT;

	public string almanacId;

	/// <summary>
	/// One required id per combination entry, each starting as not gained; null until Init runs.
	/// </summary>
	public List<GameAlmanaArgCtrl> args;

	public string iconName;

	public int count;

	public bool havePrices;

	public AttributeAddType attributeType;

	public int attributeValue;

	public string dropId;

	/// <summary>
	/// Set only as a side effect of reading almanacIcon.
	/// </summary>
	public string almanacIconName;

	private static Dictionary<string, int> it;

	public bool canPrice
	{
		get
		{
			// Stops at the first id not yet gained; an empty args list gives true.
			foreach (GameAlmanaArgCtrl item in args)
			{
				if (!item.isGain)
				{
					return false;
				}
			}
			return true;
		}
	}

	public InfecDropCtrl dropInfo
	{
		get
		{
			// A null or empty dropId means no drop. Only the first listed
			// drop is shown, and an unknown id throws KeyNotFoundException.
			if (string.IsNullOrEmpty(dropId))
			{
				return null;
			}
			return ClientDropData.Instance.GetInfecDropView(ClientDropData.Instance.dic[dropId][0]);
		}
	}

	public string dropAttContent
	{
		get
		{
			string content = string.Empty;
			// Flat attributes show a localized label and +value, rate attributes add a percent
			// sign, and TENACITY and WRECK use a minus against the opponent; e.g. HIT with value 5
			// gives "Hit Rate+5%". Level, penetration and defence types show only a label without
			// the value, and NONE or unlisted types give an empty string.
			switch (attributeType)
			{
			case AttributeAddType.NONE:
				return content;
			case AttributeAddType.STRENGHTH:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_1) + "+" + attributeValue;
			case AttributeAddType.INTELLIGENCE:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_2) + "+" + attributeValue;
			case AttributeAddType.ARTIFICE:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_3) + "+" + attributeValue;
			case AttributeAddType.ATTACK:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4) + "+" + attributeValue;
			case AttributeAddType.HP:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5) + "+" + attributeValue;
			case AttributeAddType.CRITICAL:
				return "Crit Rate+" + attributeValue + "%";
			case AttributeAddType.TENACITY:
				return "Crit Rate of opponent-" + attributeValue + "%";
			case AttributeAddType.DODGE:
				return "Dodge Rate+" + attributeValue + "%";
			case AttributeAddType.HIT:
				return "Hit Rate+" + attributeValue + "%";
			case AttributeAddType.BLOCK:
				return "Block Rate+" + attributeValue + "%";
			case AttributeAddType.WRECK:
				return "Block Rate of opponent-" + attributeValue + "%";
			case AttributeAddType.PT:
				return "Physical Pentration";
			case AttributeAddType.MT:
				return "Magic Penetration";
			case AttributeAddType.PD:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13);
			case AttributeAddType.MD:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14);
			case AttributeAddType.CRITICALLV:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_6);
			case AttributeAddType.TENACITYLV:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_7);
			case AttributeAddType.DODGELV:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_8);
			case AttributeAddType.HITLV:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_9);
			case AttributeAddType.BLOCKLV:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10);
			case AttributeAddType.WRECKLV:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_11);
			case AttributeAddType.SPEED:
				return "Speed+" + attributeValue;
			default:
				return content;
			}
		}
	}

	public Texture almanacIcon
	{
		get
		{
			string displayName = string.Empty;
			Texture result = null;
			// An id missing from client data leaves the name empty and returns null.
			if (ClientAlmanacData.Instance.dic.ContainsKey(almanacId))
			{
				string almanacDropId = ClientAlmanacData.Instance.dic[almanacId].dropId;
				// A non-empty drop id takes the icon from the first drop; otherwise only a name is
				// built from the attribute bonus and no texture is loaded.
				if (almanacDropId != null && !almanacDropId.Equals(string.Empty))
				{
					// An unknown drop id throws KeyNotFoundException, and the array must hold at
					// least one drop.
					ClientDropCtrl[] drops = ClientDropData.Instance.dic[almanacDropId];
					// Item drops (sk, eq, card) load that item's icon and name and set
					// attributeValue to 1. Currency drops load a shared icon and use the drop
					// count, e.g. a gold drop of 500 gives "gold+500" and attributeValue 500. An
					// unrecognized type string leaves the result null and the name empty.
					switch (drops[0].type)
					{
					case "sk":
						result = HxSingleton<HxIO>.Ins.LoadSkill(drops[0].id);
						displayName = ClientSkillData.Instance.dic[drops[0].id].name;
						attributeValue = 1;
						break;
					case "eq":
						result = HxSingleton<HxIO>.Ins.LoadEquip(drops[0].id);
						displayName = ClientEquipment.Instance.dic[drops[0].id].name;
						attributeValue = 1;
						break;
					case "card":
						result = HxSingleton<HxIO>.Ins.LoadPetIcon(drops[0].id);
						displayName = ClientCardData.Instance.dic[drops[0].id].name;
						attributeValue = 1;
						break;
					case "gem":
						result = HxSingleton<HxIO>.Ins.LoadOther("gem");
						displayName = "gem+" + drops[0].count;
						attributeValue = drops[0].count;
						break;
					case "st":
						result = HxSingleton<HxIO>.Ins.LoadOther("st");
						displayName = "st+" + drops[0].count;
						attributeValue = drops[0].count;
						break;
					case "sp":
						result = HxSingleton<HxIO>.Ins.LoadOther("sp");
						displayName = "sp+" + drops[0].count;
						attributeValue = drops[0].count;
						break;
					case "exp":
						result = HxSingleton<HxIO>.Ins.LoadOther("exp");
						displayName = "exp+" + drops[0].count;
						attributeValue = drops[0].count;
						break;
					case "gold":
						result = HxSingleton<HxIO>.Ins.LoadOther("gold");
						displayName = "gold+" + drops[0].count;
						attributeValue = drops[0].count;
						break;
					}
				}
				else
				{
					// Unlike dropAttContent, DODGE, BLOCK, HIT, TENACITY and WRECK use localized
					// labels with a plus and no percent sign; other types leave the name empty.
					switch (attributeType)
					{
					case AttributeAddType.STRENGHTH:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_1) + "+" + attributeValue;
						break;
					case AttributeAddType.INTELLIGENCE:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_2) + "+" + attributeValue;
						break;
					case AttributeAddType.ARTIFICE:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_3) + "+" + attributeValue;
						break;
					case AttributeAddType.DODGE:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_18) + "+" + attributeValue;
						break;
					case AttributeAddType.BLOCK:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20) + "+" + attributeValue;
						break;
					case AttributeAddType.HIT:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_19) + "+" + attributeValue;
						break;
					case AttributeAddType.TENACITY:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_17) + "+" + attributeValue;
						break;
					case AttributeAddType.WRECK:
						displayName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_21) + "+" + attributeValue;
						break;
					case AttributeAddType.SPEED:
						displayName = "SPEED +" + attributeValue;
						break;
					}
				}
			}
			// Overwritten on every read, with an empty string when nothing matched.
			almanacIconName = displayName;
			return result;
		}
	}

	public void Init(string id, ClientAlmanacCtrl ctrl)
	{
		almanacId = id;
		// The client's type number is cast straight to AttributeAddType with no range check.
		attributeType = (AttributeAddType)ctrl.type;
		attributeValue = ctrl.val;
		dropId = ctrl.dropId;
		args = new List<GameAlmanaArgCtrl>();
		// CARD wins when both the card and skill lists are non-empty; with neither, type keeps its
		// current value, which is EQUIPMENT on a fresh object.
		if (ctrl.combin_cardid != null && ctrl.combin_cardid.Length != 0)
		{
			type = AlmanacType.CARD;
		}
		else if (ctrl.combin_skillid != null && ctrl.combin_skillid.Length != 0)
		{
			type = AlmanacType.SKILL;
		}
		// Each branch copies its id list into args, so an equipment entry needs a non-null
		// combin_equipmentid.
		switch (type)
		{
		case AlmanacType.CARD:
			{
				foreach (string cardId in ctrl.combin_cardid)
				{
					GameAlmanaArgCtrl arg = new GameAlmanaArgCtrl();
					arg.id = cardId;
					arg.have = false;
					args.Add(arg);
				}
				break;
			}
		case AlmanacType.EQUIPMENT:
		{
			foreach (string equipmentId in ctrl.combin_equipmentid)
			{
				GameAlmanaArgCtrl arg = new GameAlmanaArgCtrl();
				args.Add(arg);
				arg.id = equipmentId;
				arg.have = false;
			}
			break;
		}
		case AlmanacType.SKILL:
		{
			foreach (string skillId in ctrl.combin_skillid)
			{
				GameAlmanaArgCtrl arg = new GameAlmanaArgCtrl();
				args.Add(arg);
				arg.id = skillId;
				arg.have = false;
			}
			break;
		}
		}
	}
}
