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

	/// <summary>
	/// The battle id is the part of fieldId before the first '_'. One exp value is read here and
	/// shown on every fight's panel.
	/// </summary>
	public void Init(string fieldId, List<List<DropCtrl>> listDrop)
	{
		moveColl.SetActive(false);
		bt_Ok.SetActive(false);
		Drop = listDrop;
		index = 0;
		string[] array = fieldId.Split('_');
		string battleId = array[0];
		exp = ClientBattleData.Instance.GetClientFieldCtrl(battleId, fieldId).exp;
		StartShowResults();
	}

	/// <summary>
	/// Adds one result panel per call. Init makes the first call, and each panel's ShowOver makes
	/// the next one once its drops are shown. After the last panel, the OK button and moveColl turn
	/// on.
	/// </summary>
	public void StartShowResults()
	{
		int count = Drop.Count;
		if (index < count)
		{
			GameObject gameObject = Object.Instantiate(prefab_result) as GameObject;
			gameObject.transform.parent = childRoot;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.transform.localScale = Vector3.one;
			GameUI_Ctrl_BattleQuickResults component = gameObject.GetComponent<GameUI_Ctrl_BattleQuickResults>();
			gameObject.gameObject.SetActive(true);
			component.Init(Drop[index], exp, index + 1);
			// Panels sit 190 apart, plus the extra drop rows (offY, zero or negative) of the
			// panels above.
			gameObject.transform.localPosition = new Vector3(0f, index * -190 + offY, 0f);
			offY += component.DropOffy;
			float num = gameObject.transform.localPosition.y + (float)component.DropOffy - 190f;
			// If this panel's bottom falls below -570, childRoot scrolls up. For example, the
			// fourth panel with one drop row: -570 + 0 - 190 = -760.
			if (num < -570f)
			{
				TweenPosition component2 = childRoot.GetComponent<TweenPosition>();
				component2.from = component2.transform.localPosition;
				component2.to = component2.from + new Vector3(0f, Mathf.Abs(num) - (570f + (component2.from.y - (float)tempY)));
				component2.Reset();
				component2.Play(true);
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
