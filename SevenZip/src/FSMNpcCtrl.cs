/*
 * Drives one robot NPC in the city. InitRobotDate builds its model, name and VIP labels, nav
 * agent, state machine and following pet from a server robot record. After that, FixedUpdate runs
 * the current state's Reason and then its Act. States report back through SetTransition,
 * SetAnimState and AtSquare, and Update turns the requested animation state into cross-fades. fsm
 * and anim are assigned only in InitRobotDate, so it has to run before the first Update.
 */
using UnityEngine; 
using FSM;

public class FSMNpcCtrl : MonoBehaviour {
    [HideInInspector]
    public GameObject player;
    [HideInInspector]
    public NavMeshAgent agent;
    public string roleId = string.Empty;
    public UILabel Lable_Name, label_vip;
    public GameObject ob_Vip;
    public GameObject Root;
    FSMSystem fsm;
    PlayerAnimState animType;
    Animation anim;
    SexType Sex;
    bool isClicked = false;
    string petModId;
    string PlayerName = string.Empty;
    bool isAtSquare = false;
    GameObject petRoot;
    public bool AtSquare
    {
        get { return isAtSquare; }
        set { isAtSquare = value; }
    }

    public bool IsClicked
    {
        get { return isClicked; }
        set
        {
            isClicked = value;
            // Only true forces a transition; setting false just clears the flag, which
            // FSMClickedState.Reason then answers with ClickedOver.
            if(isClicked)
                fsm.PerformTransition(Transition.Clicked);
        }
    }
    void OnDestroy()
    {
        player = null;
        agent = null;
        ob_Vip = null;
        Root = null;
        anim = null;
        // The pet root is parented beside this NPC rather than under it, so it has to be destroyed
        // here.
        Destroy(petRoot);
    }

    public void SetTransition(Transition t)
    {
        fsm.PerformTransition(t);
    }

    public void SetAnimState(PlayerAnimState state)
    {
        animType = state;
    }

    private void Update()
    {
        // Idle1 and Move are issued again every frame while they stay set. Idle2 and Idle3 play
        // once, queue Idle1 after them and then reset animType to nullState, so the one-shot is
        // not restarted.
        switch (animType)
        {
            case PlayerAnimState.Idle1:
                anim.CrossFade("Idle_1", 0.3f, PlayMode.StopAll);
                break;
            case PlayerAnimState.Idle2:
                anim.CrossFade("Idle_2", 0.3f, PlayMode.StopAll);
                anim.CrossFadeQueued("Idle_1", 0.3f, QueueMode.CompleteOthers);
                animType = PlayerAnimState.nullState;
                break;
            case PlayerAnimState.Idle3:
                anim.CrossFade("Idle_3", 0.2f, PlayMode.StopAll);
                anim.CrossFadeQueued("Idle_1", 0.3f, QueueMode.CompleteOthers);
                animType = PlayerAnimState.nullState;
                break;
            case PlayerAnimState.Move:
                anim.CrossFade("Run");
                break;
        }
    }

    void FixedUpdate()
    {
        // CurrentState is read again for Act, so when Reason triggers a transition, Act runs on
        // whichever state is current afterwards.
        fsm.CurrentState.Reason(player, gameObject);
        fsm.CurrentState.Act(player, gameObject);
    }

    /// <summary>
    /// Nav leads to Idle, Hide or Clicked, Idle to Clicked or Nav, and Hide and Clicked back to
    /// Nav. FSMClickedState copies roleId and PlayerName here, so those must be set before this
    /// call.
    /// </summary>
    void InitFSM()
    {
        FSMNavState navMove = new FSMNavState(agent);
        navMove.AddTransition(Transition.NavOver, StateID.Idle);
        navMove.AddTransition(Transition.NavPortal, StateID.Hide);
        navMove.AddTransition(Transition.Clicked, StateID.Clicked);

        FSMIdleState idle = new FSMIdleState(gameObject);
        idle.AddTransition(Transition.Clicked, StateID.Clicked);
        idle.AddTransition(Transition.IdleTimeOver, StateID.Nav);

        FSMHidePlayerState hide = new FSMHidePlayerState(gameObject);
        hide.AddTransition(Transition.DisplayPlayer, StateID.Nav);

        FSMClickedState clicked = new FSMClickedState(this.roleId,this.PlayerName);
        clicked.AddTransition(Transition.ClickedOver, StateID.Nav);

        fsm = new FSMSystem();
        fsm.AddState(idle);
        fsm.AddState(navMove);
        fsm.AddState(hide);
        fsm.AddState(clicked);


    }

    void SetMeshAgentProperty(NavMeshAgent meshAgent)
    {
        meshAgent.radius = 5;
        meshAgent.speed = 30;
        meshAgent.acceleration = 100;
        meshAgent.angularSpeed = 1500;
        meshAgent.autoTraverseOffMeshLink = false;
        meshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        // Limits the agent to the first area bit, the same area mask that NavMesh.SamplePosition
        // uses in InitRobotDate.
        meshAgent.walkableMask = 1;
    }

    public void InitRobotDate(ServerRobotCtrl robot)
    {
        int index = 0;
        // A roleType of 0 is logged and replaced by model index 1.
        if (robot.roleType == 0)
        {
            Debug.LogError("robotName:" + robot.name + " is null!!!!!!!");
            index = 1;
        }
        else
        {
            index = robot.roleType;
        }
        GameObject npcGameObject = LoadPlayerModeCtrl.Instance.GetPlayer(index);
        npcGameObject.transform.parent = Root.transform;
        npcGameObject.transform.localPosition = Vector3.zero;
        npcGameObject.transform.localScale = Vector3.one;

        // Every child takes this object's layer, so the model renders and raycasts like the NPC
        // root.
        Transform[] transArray = npcGameObject.GetComponentsInChildren<Transform>();
        foreach (Transform item in transArray)
        {
            item.gameObject.layer = gameObject.layer;
        }

        anim = npcGameObject.GetComponent<Animation>();

        // Any gender value other than SexType.M counts as female.
        Sex = (robot.gender == (int)SexType.M) ? SexType.M : SexType.F;

        string colorText = string.Empty;
        if (Sex == SexType.F)
        {
            colorText = "[ff87cf]{0}[-]";
            Lable_Name.effectColor = new Color(49 / 255f, 0 / 255f, 0 / 255f, 255 / 255f);
        }
        else
        {
            colorText = "[d1ff20]{0}[-]";
            Lable_Name.effectColor = new Color(43 / 255f, 54 / 255f, 0 / 255f, 255 / 255f);
        }
        Lable_Name.text = string.Format(colorText, robot.name);
        PlayerName = robot.name;
        roleId = robot.roleId;
        // The VIP badge shows only for a nonzero level when PELTERIA_Helper.GetVipLock returns
        // true.
        if (robot.vipLevel != 0 && PELTERIA_Helper.GetVipLock())
        {
            ob_Vip.SetActive(true);
            label_vip.text = robot.vipLevel.ToString();
        }
        else
        {
            ob_Vip.SetActive(false);
        }

        // The spawn spot is a random city position drawn with the same index range as FSMNavState.
        Vector3 point = MainCityNavPos.instance.GetPositionInCity((npcID)UnityEngine.Random.Range(0, System.Enum.GetValues(typeof(npcID)).Length - 2));

        gameObject.name = roleId + robot.name;
        Vector3 obPoint = point;
        NavMeshHit hit;
        // Snaps the spot to the nearest navmesh point within 500 units. The agent is added only on
        // success, so otherwise agent stays null and the check below logs it.
        if (NavMesh.SamplePosition(obPoint, out hit, 500, 1))
        {
            transform.position = hit.position;
            agent = gameObject.AddComponent<NavMeshAgent>();
            SetMeshAgentProperty(agent);
        }
        else
        {
            Debug.LogError("ADD navmeshagent error!!!!");
        }

        

        if (agent == null)
        {
            Debug.LogError(gameObject.name + " 的anim或者agent为空引用");
        }

        InitFSM();
        player = PlayerMoveCtrl.instance.gameObject;

        //Creat Pet 
        string cardId = robot.cardId;
        petModId = ClientCardData.Instance.GetClientCardCtrl(cardId).model;
        // The pet's position (point + 3 on x) and its agent target (point + 5 on x) come from the
        // raw spot, not from the snapped NPC position.
        petRoot = Instantiate(LoadPlayerModeCtrl.Instance.GetPetRoot()) as GameObject;
        petRoot.transform.parent = transform.parent;
        petRoot.transform.position = point + new Vector3(3.0f, 0, 0);
        petRoot.transform.localScale = Vector3.one;

        GameObject petObject = HxSingleton<HxIO>.Ins.LoadPet(petModId);
        petObject.transform.parent = petRoot.transform;
        petObject.transform.localPosition = Vector3.zero;
        petObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        Transform[] trans = petObject.GetComponentsInChildren<Transform>();
        foreach (Transform item in trans)
        {
            item.gameObject.layer = gameObject.layer;
        }

        petRoot.GetComponent<PetNav>().FollowTarget = gameObject;
        petRoot.GetComponent<PetNav>().SetAndAddAgent(point + new Vector3(5f, 0, 0));
    }

    /// <summary>
    /// Builds the same pet setup from an asynchronously loaded model. It ignores callbacks for
    /// other model names and unsubscribes on a match, so it runs once, and it places the pet
    /// relative to the NPC's current position.
    /// </summary>
    void HandleloadOnePetOKCallBack(GameObject loadObj, string modelName)
    {
        if (!petModId.Equals(modelName))
        {
            return;
        }

        DownloadAssetAndScene.ins.loadOnePetOKCallBack -= HandleloadOnePetOKCallBack;

        petRoot = Instantiate(LoadPlayerModeCtrl.Instance.GetPetRoot()) as GameObject;
        petRoot.transform.parent = transform.parent;
        petRoot.transform.position = gameObject.transform.position + new Vector3(3.0f, 0, 0);
        petRoot.transform.localScale = Vector3.one;

        GameObject petObject = Instantiate(loadObj) as GameObject;
        petObject.transform.parent = petRoot.transform;
        petObject.transform.localPosition = Vector3.zero;
        petObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        Transform[] trans = petObject.GetComponentsInChildren<Transform>();
        foreach (Transform item in trans)
        {
            item.gameObject.layer = gameObject.layer;
        }

        petRoot.GetComponent<PetNav>().FollowTarget = gameObject;
        petRoot.GetComponent<PetNav>().SetAndAddAgent(gameObject.transform.position + new Vector3(5f, 0, 0));
    }
}
