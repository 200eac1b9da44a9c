/*
 * Shows the quick-fight results one panel at a time. Init stores one drop list per fight and the
 * field's exp, then calls StartShowResults, which places one GameUI_Ctrl_BattleQuickResults panel
 * under childRoot. That panel calls StartShowResults again through Ins once its reveal ends, so
 * panels chain in order until every list is shown. At that point the drag collider and OK button
 * appear. offY adds up the extra height of earlier panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_BattleQuickFightUI : MonoBehaviour
{
	public static GameUI_BattleQuickFightUI Ins;

	public Transform childRoot;

	public GameObject moveColl;

	public GameObject prefab_result;

	public GameObject bt_Ok;

	private List<List<DropCtrl>> Drop;

	private int index;

	private int exp;

	private int offY;

	private int tempY = 190;

	private void Awake()
	{
		Ins = this;
	}

	public void Init(string fieldId, List<List<DropCtrl>> listDrop)
	{
		moveColl.SetActive(false);
		bt_Ok.SetActive(false);
		Drop = listDrop;
		index = 0;
		// The battle id is the text before the first '_', e.g. "3_2" gives "3".
		string battleId = fieldId.Split('_')[0];
		exp = ClientBattleData.Instance.GetClientFieldCtrl(battleId, fieldId).exp;
		StartShowResults();
	}

	public void StartShowResults()
	{
		int count = Drop.Count;
		if (index < count)
		{
			GameObject resultObj = Object.Instantiate(prefab_result) as GameObject;
			resultObj.transform.parent = childRoot;
			resultObj.transform.localRotation = Quaternion.identity;
			resultObj.transform.localScale = Vector3.one;
			GameUI_Ctrl_BattleQuickResults resultCtrl = resultObj.GetComponent<GameUI_Ctrl_BattleQuickResults>();
			resultObj.gameObject.SetActive(true);
			resultCtrl.Init(Drop[index], exp, index + 1);
			// Panels step down 190 each, plus earlier extra height: index 2 with offY -100 gives y
			// -480.
			resultObj.transform.localPosition = new Vector3(0f, index * -190 + offY, 0f);
			offY += resultCtrl.DropOffy;
			float bottomY = resultObj.transform.localPosition.y + (float)resultCtrl.DropOffy - 190f;
			if (bottomY < -570f)
			{
				TweenPosition tween = childRoot.GetComponent<TweenPosition>();
				tween.from = tween.transform.localPosition;
				// This scrolls by the overshoot past -570 minus what has already scrolled from
				// 190. With from.y 190 and bottomY -670, the tween moves up 100.
				tween.to = tween.from + new Vector3(0f, Mathf.Abs(bottomY) - (570f + (tween.from.y - (float)tempY)));
				tween.Reset();
				tween.Play(true);
			}
			index++;
		}
		else
		{
			moveColl.SetActive(true);
			bt_Ok.SetActive(true);
		}
	}

	public void ClickOK()
	{
		Object.Destroy(base.gameObject);
	}
}
