/*
 * Creates one LevelUp row per GameLevelUp entry under table, stacked downward. It can rerun Init
 * on every row or clear them all.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUI_Ctrl_LevelUpManager : MonoBehaviour {
	public GameObject baseCtrl;
	public GameObject table;
	
	public List<GameUI_Ctrl_LevelUp> ctrls;

	void Awake()
	{
	}
	public void Init()
	{
		for (int i = 0; i < GameLevelUp.Instance.datas.Count;i++ )
		{
			

			GameObject obj = (GameObject)GameObject.Instantiate(baseCtrl);
			obj.SetActive(true);
			obj.transform.parent = table.transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			// Rows are 155 units apart: the row with i = 2 sits at y = -310.
			obj.transform.localPosition = new Vector3(0, -155*i, 0);
			GameUI_Ctrl_LevelUp cur = obj.GetComponent<GameUI_Ctrl_LevelUp>();
			// Names are numbered from 1, so the first row is "Ctrl_1".
			obj.name = "Ctrl_"+(i+1).ToString();
			ctrls.Add(cur);
			cur.data = GameLevelUp.Instance.datas[i];
			cur.Init();
		}
	}
	public void Reset()
	{
		foreach (GameUI_Ctrl_LevelUp cur in ctrls)
		{
			// Rows fill their content only on their first Init, so this call only updates the
			// button states.
			cur.Init();
		}
	}
	public void Clear()
    {
		baseCtrl = null;
		for (int i = 0; i < ctrls.Count; i++)
        {
			ctrls[i].Clear();
        }
    }
}
