/*
 * Keeps the card advance tables in one lazily created instance. LoadConfig fills datas, skillFcs
 * and skillRate from three bundle assets in that order, checking each with GameTools.MD5Right. A
 * failed check shows the re-login dialog, calls InitCallBack and leaves the later tables unloaded.
 * The stage getters read datas with stage N at index N-1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientCardAdvanceData : ClientDataBase
{
	private string configKey;

	private string configKey2;

	private string configKey3;

	private static ClientCardAdvanceData instance;

	public List<ClientCardAdvanceCtrl> datas;

	public List<int> skillFcs;

	public Dictionary<string, float> skillRate;

	public static ClientCardAdvanceData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientCardAdvanceData();
			}
			return instance;
		}
	}

	private ClientCardAdvanceData()
	{
	}

	public override void LoadConfig()
	{
		TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
		if (!GameTools.MD5Right(configKey, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		datas = JsonUtil.DeserializeObject<List<ClientCardAdvanceCtrl>>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey2);
		if (!GameTools.MD5Right(configKey2, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		skillFcs = JsonUtil.DeserializeObject<List<int>>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey3);
		if (!GameTools.MD5Right(configKey3, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
		}
		else
		{
			skillRate = JsonUtil.DeserializeObject<Dictionary<string, float>>(textAsset.text);
		}
	}

	public override void Init()
	{
		InitData.Instance.clientDataList.Add(this);
		configKey = "pet_advanced_md5";
		configKey2 = "skill_advanced_fc_md5";
		configKey3 = "skill_advanced_rate_md5";
	}

	/// <summary>
	/// bulletNum holds running totals, so stage 1 returns its own value and later stages return the
	/// step from the stage before, e.g. totals 10 and 25 give 15 for stage 2. Stage 0 or a stage
	/// past the list throws.
	/// </summary>
	public int GetNeedBulletCount(int stage)
	{
		if (stage == 1)
		{
			return datas[stage - 1].bulletNum;
		}
		return datas[stage - 1].bulletNum - datas[stage - 2].bulletNum;
	}

	/// <summary>
	/// Unlike bullets, the card count is read as stored for that stage, not as a difference.
	/// </summary>
	public int GetNeedCardNum(int stage)
	{
		return datas[stage - 1].cardNum;
	}

	public int GetNeedLevel(int stage)
	{
		return datas[stage - 1].level;
	}

	/// <summary>
	/// Stages above 8 are clamped to 8, so datas needs at least eight entries, e.g. stage 11 reads
	/// datas[7]; stage 0 returns 1 without a lookup.
	/// </summary>
	public float GetModulus(int stage)
	{
		if (stage > 8)
		{
			stage = 8;
		}
		if (stage == 0)
		{
			return 1f;
		}
		return datas[stage - 1].modulus;
	}
}
