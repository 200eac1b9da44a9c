/*
 * Tracks the current point on a waypoint map and builds routes between points. Awake gathers the
 * WayPointBase and WayPoint children of WayPointRoot and picks begin. GetPath runs the depth-first
 * FindPath from begin to a target, returns world positions and makes the target the new begin.
 * Start subscribes CallMainQuestChange to main-quest changes and OnDestroy removes it.
 * ResetWayPointDisplay places the quest markers and marks stages up to nowLastBattleId.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPointPathing : MonoBehaviour
{
	public static WayPointPathing instance;
	public GameObject WayPointRoot;
	/// <summary>
	/// Static, so it outlives this component; Awake uses it to restore begin outside City.
	/// </summary>
	public static string  CurrentPointName = string.Empty;
	private List<WayPointBase> wayPoints;
	private List<WayPoint> wayBattlePoints;
    List<WayPointBase> path = new List<WayPointBase> ();
    public WayPointBase begin = null;
    public WayPointBase end = null;
	public WayPointBase fight = null;
	public WayPointBase city = null;
	public GameObject Plaint;
	public GameObject MainQuestPos;
	public Transform[] drawpa;
	int balloonMoveDis = 4;

    Transform[] DrawPath = new Transform[0];
	
	public bool pathVisible = true;
	public Color pathColor = Color.cyan;

	void Awake()
	{
		instance = this;
		wayPoints = new List<WayPointBase> (WayPointRoot.GetComponentsInChildren<WayPointBase>());
		wayBattlePoints = new List<WayPoint> (WayPointRoot.GetComponentsInChildren<WayPoint>());

		// An empty or City TempScene starts at city. Otherwise a stored name is looked up among
		// the gathered points, and with no stored name begin keeps its serialized value.
		if(SceneManager.Ins.TempScene==string.Empty || SceneManager.Ins.TempScene == "City")
   		{
			begin = city;
			CurrentPointName = begin.name;
		}else if(!CurrentPointName.Equals(string.Empty))
		{
			begin =  FindGuanQia(CurrentPointName).GetComponent<WayPoint>();
		}

	}

    void Start ()
    {
		ResetWayPointDisplay();
		GameQuestData.Instance.gameQuestMainQuestChangeCallBack+=CallMainQuestChange;
	}

	void OnDestroy()
	{
		GameQuestData.Instance.gameQuestMainQuestChangeCallBack-=CallMainQuestChange;
	}

    public void ClearWayPointsMoveValue ()
    {
        foreach (var wp in wayPoints) {
			wp.isMove = 0;
        }
    }

	/// <summary>
	/// Checks whether a balloon may jump to target and, if so, moves begin there and keeps the old
	/// begin in end. Stage names start with Ba and are compared by index distance against
	/// balloonMoveDis (4): from Ba10002 to Ba10007, |7-2| = 5, so true; from a non-stage point to
	/// Ba10003, 3 &lt; 4, so false; between two non-stage points it is always false. Both names
	/// need at least two characters for Substring(0,2).
	/// </summary>
	public bool JudgeCanUsBalloon (string target)
	{
		if(begin.name.Equals(target))
		{
			return false;
		}
		bool result = false;
		if(!CurrentPointName.Equals(string.Empty) && CurrentPointName.Substring(0,2).Equals("Ba"))
		{
			if(target.Substring(0,2).Equals("Ba"))
			{
				if(Mathf.Abs(GetBattleIndex(target) - GetBattleIndex(CurrentPointName))>= balloonMoveDis)
				{
					result = true;
				}else
				{
					result = false;
				}
			}else
			{
				if(GetBattleIndex(CurrentPointName)>= balloonMoveDis)
				{
					result = true;
				}else
				{
					result = false;
				}
			}
		}else
		{
			if(target.Substring(0,2).Equals("Ba"))
			{
				if(GetBattleIndex(target) >= balloonMoveDis)
				{
					result = true;
				}else
				{
					result = false;
				}
			}else
			{
				result = false;
			}
		}
		if(result)
		{
			end = begin;
			begin = transform.Find(target).GetComponent<WayPointBase>();
			CurrentPointName = begin.name;

		}
		return result;
	}

	
	/// <summary>
	/// Depth-first search over NextPoints: each step pushes the first neighbour with isMove 0 and
	/// marks it 1. A point with no such neighbour is marked 2 and popped, and the walk resumes at
	/// the new top. A neighbour whose name equals end's is appended and ends the search, so path
	/// runs from begin to end; an emptied stack means no route. The first route found is returned,
	/// not the shortest, and isMove must be cleared beforehand.
	/// </summary>
	public void FindPath ()
	{
        path.Add (begin);
        var temp = begin;

		temp.isMove = 1;

        while (path.Count != 0) {
            bool pushToPath = false;
            // 遍對當前可以到達的節點進行檢查
            // 有沒有已在結束的節點
            foreach (var nextWp in temp.NextPoints) {
                if (nextWp.gameObject.name.Equals (end.gameObject.name)) {
                    path.Add (nextWp);
                    return;
                }

                // 先看有沒有可以直行的節點
                if (nextWp.isMove == 0) {
					nextWp.isMove = 1;
                    // 將經過的節點存入構成路徑
                    path.Add (nextWp);
                    temp = nextWp;
                    pushToPath = true;
                    break;
                }
            }
            
            if (pushToPath) {
                continue;
            }

			// 沒有直行的一些看看可不可以掉頭
			temp.isMove = 2;
            // The dead end stays marked 2, so no other branch re-enters it.
            path.RemoveAt (path.Count - 1);

			// 掉回無解的話
			if (path.Count == 0) {
				return;
			}

            temp = path [path.Count - 1];
        }
    }
	
	/// <summary>
	/// Clears the marks, searches from begin to target and returns the positions in path order. It
	/// returns null when target is already begin or no route was built. Afterwards begin and
	/// CurrentPointName are the target.
	/// </summary>
	public Vector3[] GetPath (WayPointBase target)
	{
        ClearWayPointsMoveValue ();
		end = transform.Find(target.name).GetComponent<WayPointBase>();

        if (begin.Equals (end))
			return null;

        FindPath ();

        begin = end;
		CurrentPointName = begin.name;

		// A found route holds at least begin and end; the positions are copied before path is
		// cleared for the next search.
		if (path.Count>1) {
			Vector3[] vectorPath=new Vector3[path.Count];
			for(int i = 0;i<path.Count;i++)
			{
				vectorPath[i] = path[i].transform.position;
			}
			path.Clear();
			return vectorPath;
		}
		return null;
    }

	void OnDrawGizmos ()
	{
		if (DrawPath.Length > 1) {
			iTween.DrawPathGizmos (DrawPath, Color.red);
		}
	}
	
	void SetDrawGizmosPath()
	{
		DrawPath = new Transform[path.Count];
		for (int i = 0; i < path.Count; i++) {
			DrawPath [i] = path [i].transform;
		}
	}

	public GameObject FindGuanQia(string GuanQiaName)
	{
		foreach (var item in wayPoints) {
			if(item.gameObject.name.Equals(GuanQiaName))
			{
				return item.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// With an active main quest, puts both markers on city for NPC-talk quests, or otherwise on
	/// the point named by the quest's first value.
	/// </summary>
	public void ResetWayPointDisplay()
	{
		MainQuestPos.SetActive(false);
		string battle = string.Empty;
		Plaint.SetActive(false);
		if(!GameQuestData.Instance.mainQuestID.Equals(string.Empty))
		{
			GameQuestCtrl ctrl = GameQuestData.Instance.current_MainQuest;
			WayPointBase wp;
			if(ctrl.getType ==QuestCompleteType.NPCTALK)
			{
				wp = city;
			}else
			{
				battle = ctrl.getValue[0];
				wp = wayPoints.Find(waypoint=>waypoint.gameObject.name.Equals(battle));
			}
			if(wp!=null)
			{
				Plaint.SetActive(true);
				Plaint.transform.position = wp.CurrentPosition;
				Plaint.transform.localPosition += new Vector3(80f, 0, 0);
				MainQuestPos.SetActive(true);

				MainQuestPos.transform.position = wp.CurrentPosition;
			}

			battle = GameBattles.Instance.nowLastBattleId;

			foreach (WayPoint item in wayBattlePoints) {
				// Ba10000 is shown only while the main quest is Rw10000 or Rw10001. Stages up to
				// nowLastBattleId get SetGB(true), and later stages and other points get SetGB(false).
				if(item.GuanQieName.Equals("Ba10000")&& !ctrl.id.Equals("Rw10000") && !ctrl.id.Equals("Rw10001"))
				{
					item.gameObject.SetActive(false);
				}else if(battle!=null && !battle.Equals(string.Empty) && IsBattleName(item.GuanQieName) && GetBattleIndex(item.GuanQieName)<=GetBattleIndex(battle))
				{
					item.gameObject.SetActive(true);
					item.SetGB(true);
				}else
				{
					item.gameObject.SetActive(true);
					item.SetGB(false);
				}
			}


		}
	}

	/// <summary>
	/// Moves only Plaint, 50 local units above the target point. MainQuestPos and stage states stay
	/// as they are, and nothing moves when no point matches.
	/// </summary>
	public void CallMainQuestChange(GameQuestCtrl quest)
	{
		string battle = string.Empty;
		WayPointBase wp=null;
		if(quest.getType ==QuestCompleteType.NPCTALK)
		{
			wp = city;
		}else
		{
			battle = quest.getValue[0];
			wp = wayPoints.Find(waypoint=>waypoint.gameObject.name.Equals(battle));
		}
		if(wp!=null)
		{
			Plaint.SetActive(true);
			Plaint.transform.localPosition = wp.transform.localPosition+new Vector3(0, 50, 0);
		}
	}

	private bool IsBattleName (string name)
	{
		int battleNumber;
		return !string.IsNullOrEmpty(name) && name.StartsWith("Ba") && int.TryParse(name.Replace("Ba", string.Empty), out battleNumber);
	}

	/// <summary>
	/// Strips Ba and subtracts 10000, so Ba10007 gives 7; int.Parse throws FormatException if
	/// non-digits remain.
	/// </summary>
	public int GetBattleIndex (string battleID)
	{
		string index = battleID.Replace ("Ba", string.Empty);
		int battleIndex =int.Parse(index)-10000;

		return battleIndex;
	}
	
	public void HideWayPoint()
	{
		foreach (WayPointBase item in wayPoints) {
			item.gameObject.SetActive(false);
		}
	}

	public void DisplayWayPoint()
	{
		foreach (WayPointBase item in wayPoints) {
			item.gameObject.SetActive(true);
		}
	}

	void OnDrawGizmosSelected()
	{
		Vector3[] DrawPathPointer = new Vector3[drawpa.Length];
		int i = 0;
		foreach (Transform item in drawpa) {
			DrawPathPointer[i] = item.position;
			++i;
		}
		if (pathVisible && drawpa.Length>0) {

			iTween.DrawPath(DrawPathPointer,pathColor);
		}
	}
}
