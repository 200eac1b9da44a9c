/*
 * Spawns robot NPCs under RobotRoot and tracks them by role id in Dic_Robots. Robots come from
 * GameFriends' cached Dic_Robot, or, when that is empty at Start, from a server request whose
 * callback feeds YieldLoadRobots. Both coroutines wait one second, create robots only from the
 * first ten entries, skip ids already present and pause 0.1 s between spawns. Disabling destroys
 * every robot and empties the map, and enabling with an empty map spawns from the cache again.
 */
using UnityEngine;
using System.Collections;
using FSM;
using System.Collections.Generic;

public class FSMRobotsCtrl : MonoBehaviour
{

    public static FSMRobotsCtrl instance;

    public GameObject Prefab_Robot, RobotRoot;

    public Dictionary<string, FSMNpcCtrl> Dic_Robots;

    void Awake()
    {
        // The static instance points at whichever copy woke last.
        instance = this;
        Dic_Robots = new Dictionary<string, FSMNpcCtrl>();
    }



    public void DestroyAllRobot() {
        foreach (var item in Dic_Robots.Values)
        {
            GameObject.Destroy(item.gameObject);
        }

        Dic_Robots.Clear();
    }

    void OnEnable()
    {
        //查看是否会被Destroy
        if (null != Dic_Robots && Dic_Robots.Count == 0)
        {
            StartCoroutine(YieldInitRobotsDate(GameFriends.Instance.Dic_Robot));
        }
    }

    void OnDisable()
    {
        if (null != Dic_Robots)
        {
            foreach (var item in Dic_Robots.Values)
            {
                GameObject.Destroy(item.gameObject);
            }

            Dic_Robots.Clear();
        }
    }

    void Start()
    {
        if (GameFriends.Instance.Dic_Robot.Count == 0)
        {
            GameFriends.Instance.clientSceneRobotCallBack += GetSceneRobots;
            GameFriends.Instance.GetSceneRobots();
        }
        else
        {
            StartCoroutine(YieldInitRobotsDate(GameFriends.Instance.Dic_Robot));

        }
    }

    void Update()
    {
    }

    public void SetRobotClicked(string roleId)
    {
        if (Dic_Robots.ContainsKey(roleId))
        {
            // Only clears the flag, which makes the NPC's Clicked state leave through ClickedOver;
            // unknown ids are ignored.
            Dic_Robots[roleId].IsClicked = false;
        }
    }

    IEnumerator YieldLoadRobots(List<ServerRobotCtrl> newRobot)
    {
        // Unsubscribing first means a later broadcast of the callback does not start a second load
        // through this method.
        GameFriends.Instance.clientSceneRobotCallBack -= GetSceneRobots;
        yield return new WaitForSeconds(1f);
        int index = 0;
        foreach (var robot in newRobot)
        {
            // index counts every entry, spawned or skipped. With twelve entries where the second
            // is already present, entries 1 and 3 to 10 are created, nine robots in all.
            if (!Dic_Robots.ContainsKey(robot.roleId) && index < 10)
            {

                GameObject ob = Instantiate(Prefab_Robot) as GameObject;
                ob.transform.parent = RobotRoot.transform;
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localScale = Vector3.one;

                FSMNpcCtrl npcCtrl = ob.GetComponent<FSMNpcCtrl>();
                npcCtrl.InitRobotDate(robot);
                Dic_Robots.Add(robot.roleId, npcCtrl);
                yield return new WaitForSeconds(0.1f);

            }
            index++;
        }
    }

    public void GetSceneRobots(List<ServerRobotCtrl> newRobot)
    {
        StartCoroutine(YieldLoadRobots(newRobot));
    }

    IEnumerator YieldInitRobotsDate(Dictionary<string, ServerRobotCtrl> robots)
    {
        yield return new WaitForSeconds(1f);
        int index = 0;
        foreach (var robot in robots.Values)
        {
            if (!Dic_Robots.ContainsKey(robot.roleId) && index < 10)
            {

                GameObject ob = Instantiate(Prefab_Robot) as GameObject;
                ob.transform.parent = RobotRoot.transform;
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localScale = Vector3.one;

                FSMNpcCtrl npcCtrl = ob.GetComponent<FSMNpcCtrl>();
                npcCtrl.InitRobotDate(robot);
                Dic_Robots.Add(robot.roleId, npcCtrl);
                yield return new WaitForSeconds(0.1f);

            }
            index++;
        }
    }
}
