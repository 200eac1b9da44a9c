/*
 * Fills one leaderboard row from a rank record. The background marks the local player's own row
 * first, then the top three, then all others. Ranks up to 10 use a numbered sprite and higher
 * ranks a plain label. The row also shows the entry's card icons with quality frames, switches
 * between the damage and reputation markers, and loads the role portrait.
 */
using UnityEngine;

public class GameUI_Ctrl_GodRank : MonoBehaviour
{
	public int index;

	public UITexture Icon;

	public UILabel label_Name;

	public UILabel label_Value;

	public UILabel label_rank;

	public UISprite sprite_Rank;

	public UISprite sprite_Bg;

	public UITexture[] tx_Pet;

	public UITexture[] tx_PetQuality;

	public GameObject obj_Dps;

	public GameObject obj_Rep;

	public int rank;

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.Icon = null;
		this.sprite_Rank = null;
		this.sprite_Bg = null;
		this.obj_Dps = null;
		this.obj_Rep = null;
		for (int i = 0; i < this.tx_Pet.Length; i++)
		{
			this.tx_Pet[i] = null;
			this.tx_PetQuality[i] = null;
		}
	}

	/// <summary>
	/// Init the specified ctrl and isDpsRank.
	/// </summary>
	/// <param name="ctrl">Ctrl.</param>
	/// <param name="isDpsRank">If set to <c>true</c> is dps rank.</param>
	public void Init(GameInfectRankCtrl ctrl, bool isDpsRank)
	{
		this.rank = ctrl.rank;
		this.label_Name.text = ctrl.name;
		this.label_Value.text = ctrl.attributeScore.ToString();
		// Ids are compared as strings, and this check comes first, so the player's own row gets
		// bg_2 even inside the top three.
		if (ctrl.playerID.ToString() == GamePlayer.Instance.data.playerId)
		{
			this.sprite_Bg.spriteName = "bg_2";
		}
		else if (this.rank <= 3)
		{
			this.sprite_Bg.spriteName = "bg_1";
		}
		else
		{
			this.sprite_Bg.spriteName = "bg_3";
		}
		if (isDpsRank)
		{
			this.obj_Dps.SetActive(true);
			this.obj_Rep.SetActive(false);
		}
		else
		{
			this.obj_Dps.SetActive(false);
			this.obj_Rep.SetActive(true);
		}
		// Rank 7 shows sprite RankNum7; rank 11 shows the label text 11.
		if (this.rank <= 10)
		{
			this.sprite_Rank.gameObject.SetActive(true);
			this.label_rank.gameObject.SetActive(false);
			this.sprite_Rank.spriteName = "RankNum" + this.rank.ToString();
		}
		else
		{
			this.sprite_Rank.gameObject.SetActive(false);
			this.label_rank.gameObject.SetActive(true);
			this.label_rank.text = this.rank.ToString();
		}
		// All three card slots are hidden first, and the loop re-shows one slot per card id, so
		// with fewer cards the trailing slots stay hidden.
		for (int j = 0; j < 3; j++)
		{
			this.tx_Pet[j].transform.parent.gameObject.SetActive(false);
		}
		int i = 0;
		int cardCount = ctrl.cardId.Length;
		while (i < cardCount)
		{
			ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(ctrl.cardId[i]);
			this.tx_Pet[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
			this.tx_PetQuality[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality.ToString());
			this.tx_Pet[i].transform.parent.gameObject.SetActive(true);
			i++;
		}
		// The portrait is loaded by role type name plus _Icon and set to a 100 by 100 scale.
		this.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType.ToString() + "_Icon");
		this.Icon.transform.localScale = new Vector3(100f, 100f, 0f);
	}
}
