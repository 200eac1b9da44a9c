/*
 * Fills the result table from GameInfect's TempHitData and decides where Close leads: back to the
 * fight-back scene, or to the invite table.
 */
using UnityEngine;

public class PVBResult : HxSingleMono<PVBResult>
{
		public GameObject ResultTable;
		public GameObject InviteTable;

		public UILabel LB_MyPrestigeRank;
		public UILabel LB_GetPrestige;
		public UILabel LB_ScoreHp;

		public BoxCollider COVER;

		public void Open ()
		{
				ServerInfectHit data = GameInfect.Instance.TempHitData;
				// With no hit data, the labels keep their earlier text, but the cover and table
				// still open.
				if (data != null) {
						LB_MyPrestigeRank.text = data.rankPrestige.ToString ();
						LB_GetPrestige.text = data.gainPrestige.ToString ();
						LB_ScoreHp.text = data.leftHp.ToString ();
				}
				COVER.enabled = true;
				ResultTable.SetActive (true);
		}

		public void Close ()
		{
				ResultTable.SetActive (false);
				// The invite table opens only when Result is false and JudeInfectMessageIsSelf
				// returns true.
				if (HxSingleton<Stage>.Ins.Result) {
						PELTERIA_SceneManager.Ins.LoadFightGomeBackScene ();
				} else {
						if (GameInfect.Instance.JudeInfectMessageIsSelf ()) {
								InviteTable.SetActive (true);
						} else {
								PELTERIA_SceneManager.Ins.LoadFightGomeBackScene (); 
						}
				}
		}
}
