/*
 * Drives the player character: it loads the avatar model under this object, places it by scene,
 * gives the lookAt transform a NavMeshAgent and spawns a following pet for the chosen team slot.
 * Input sets lookAt's heading and the Run state. Update then moves the CharacterController along
 * that heading, plays the matching animation and turns the model toward lookAt's first child.
 * Named trigger colliders start the field map or open the explore UI, but only after a one-second
 * delay from Start.
 */
using UnityEngine;

public class PlayerMoveCtrl : MonoBehaviour {

	/// <summary>
	/// Distance per second along lookAt's heading, since Update multiplies by Time.deltaTime.
	/// </summary>
	public float speed = 0.01f;
	
	public static PlayerMoveCtrl instance;
	/// <summary>
	/// 视角方向
	/// </summary>
	public Transform lookAt;
	
	/// <summary>
	/// 玩家
	/// </summary>
	public GameObject player;
	
	/// <summary>
	/// 玩家动画
	/// </summary>
	public Animation anim;
	/// <summary>
	/// Looked up on lookAt at every access; null until SetAndAddAgent has added the agent, and
	/// stays null if no NavMesh point was found.
	/// </summary>
	public NavMeshAgent PlayerAgent
	{
		get
		{
			return this.lookAt.GetComponent<NavMeshAgent>();
		}
	}
	/// <summary>
	/// 玩家当前动作状态
	/// </summary>
	private MoveType moveType;
	private float verticalSpeed;
	private CollisionFlags collisionFlags;
	private string petInsId = string.Empty;
	private string petModId = string.Empty;
	/// <summary>
	/// Index into GameTeam.teams of the slot whose card is shown as the pet. It is the team
	/// leader's slot when that check passes and the slot holds a card, and 4 otherwise.
	/// </summary>
	private int teamIndex = 4;
	public MoveType MoveType
	{
		get { return moveType; }
		set { moveType = value; }
	}


    public Transform comeBackPos;
    public Transform BeginGame_Pos;
    public void DestroyPetObj()
    {
        if (petObj != null)
            Destroy(petObj);
    }

    /// <summary>
    /// Each subscription here has a matching removal in OnDestroy; add or remove them in pairs.
    /// </summary>
    void Awake()
    {
        instance = this;
        GameUI_CallBack.Instance.chooseFirstPetOKCallBack += ChooseFirstPetOK;
		GameUI_CallBack.Instance.gameUIZhengRongCheckPet += this.ExchangePet;
		GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack += HandlegameChangePlayerRoleTypeOKCallBack;
    }
	
	/// <summary>
	/// Replaces the avatar model after a role change. The old model is found through anim's
	/// GameObject, so anim must already be set when this runs.
	/// </summary>
	void HandlegameChangePlayerRoleTypeOKCallBack ()
	{
		Destroy(anim.gameObject);
		anim = null;
		moveType = MoveType.Idle;
		int avatar = GamePlayer.Instance.data.avatar;
		GameObject obj  = LoadPlayerModeCtrl.Instance.GetPlayer(avatar);
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		anim = obj.GetComponent<Animation>();
		// Every child transform gets this object's layer, so the whole model shares the player's
		// layer.
		Transform[] transArray = obj.GetComponentsInChildren<Transform>();
		foreach(Transform tran in transArray)
		{
			tran.gameObject.layer = gameObject.layer;
		}
	}

    void OnDestroy()
    {
        GameUI_CallBack.Instance.chooseFirstPetOKCallBack -= ChooseFirstPetOK;
		GameUI_CallBack.Instance.gameUIZhengRongCheckPet -= this.ExchangePet;
		GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack -= HandlegameChangePlayerRoleTypeOKCallBack;
    }

    GameObject petObj;
    /// <summary>
    /// Only records the instance id; the pet is spawned once GameTeam reports that the team was
    /// set.
    /// </summary>
    void ChooseFirstPetOK(string InsId)
    {
        petInsId = InsId;
		GameTeam.Instance.gameSetTeamOKCallBack += HandlegameSetTeamOKCallBack;
    }
	
	private void HandlegameSetTeamOKCallBack (int index, string id)
	{
		// Unsubscribes first, so each ChooseFirstPetOK leads to at most one spawned pet.
		GameTeam.Instance.gameSetTeamOKCallBack -= HandlegameSetTeamOKCallBack;
		// This local shadows the petObj field, which is only assigned at the end.
		GameObject petObj = Instantiate(LoadPlayerModeCtrl.Instance.GetPetRoot()) as GameObject;
        petObj.transform.parent = transform.parent;
        petObj.transform.position = player.transform.position + new Vector3(5, 0, 0);
        petObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f); // 初始化缩放
		string petModId = ClientCardData.Instance.GetClientCardCtrl(GameCards.Instance.dic[petInsId].cardId).model;
        GameObject go = HxSingleton<HxIO>.Ins.LoadPet(petModId);
        // Setting the parent keeps world scale, so under the 1.5 root a local scale of 1 would
        // become about 0.67. Restoring the saved value keeps the model's own local scale.
        Vector3 scale = go.transform.localScale;
        go.transform.parent = petObj.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = scale;
        

        Transform[] transArray = go.GetComponentsInChildren<Transform>();
        foreach (Transform tran in transArray)
        {
            tran.gameObject.layer = player.layer;
        }
        // The pet follows the player and is given a start point 5 units along world x from it.
        petObj.GetComponent<PetNav>().FollowTarget = player;
        petObj.GetComponent<PetNav>().SetAndAddAgent(player.transform.position + new Vector3(5, 0, 0));
        this.petObj = petObj;	
	}
	
	
	/// <summary>
	/// Decides which slot's card should be the pet and respawns it. When the leader check passes
	/// and the leader slot holds a card, that slot becomes teamIndex; if it already was teamIndex
	/// and its card is the shown pet, nothing changes. Otherwise the old pet is destroyed and a new
	/// one is spawned from teamIndex.
	/// </summary>
	public void ExchangePet(string Ins)
    {
		if(PELTERIA_Helper.JudgeTeamLeader())
		{
			int newIndex = PELTERIA_Helper.GetTeamLeader();
			if(newIndex.Equals(teamIndex) && GameTeam.Instance.teams[teamIndex].card != null && GameTeam.Instance.teams[teamIndex].card.id.Equals(this.petInsId))
			{
				return;
			}
			if(GameTeam.Instance.teams[newIndex].card != null)
				teamIndex = newIndex;
		}
		
		if (this.petObj != null)
            Destroy(this.petObj);
		// The old pet is already destroyed at this point, so an empty slot leaves the player with
		// no pet.
		if(GameTeam.Instance.teams[teamIndex].card == null)
			return;
        GameObject petObj = Instantiate(LoadPlayerModeCtrl.Instance.GetPetRoot()) as GameObject;
        petObj.transform.parent = transform.parent;
        petObj.transform.position = player.transform.position + new Vector3(5, 0, 0);
        petObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f); // 初始化缩放
		string petModId = ClientCardData.Instance.GetClientCardCtrl(GameTeam.Instance.teams[teamIndex].card.cardId).model;
        // Remembered so a later call can tell that this card is already shown.
        this.petInsId = GameTeam.Instance.teams[teamIndex].card.id;
		GameObject go = HxSingleton<HxIO>.Ins.LoadPet(petModId);
        Vector3 scale = go.transform.localScale;
        go.transform.parent = petObj.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = scale;

        Transform[] transArray = go.GetComponentsInChildren<Transform>();
        foreach (Transform tran in transArray)
        {
            tran.gameObject.layer = player.layer;
        }
        petObj.GetComponent<PetNav>().FollowTarget = player;
        petObj.GetComponent<PetNav>().SetAndAddAgent(player.transform.position + new Vector3(5, 0, 0));
        this.petObj = petObj;
    }
    /// <summary>
    /// Moves ob to the nearest NavMesh point within 500 units on area mask 1 and only then adds a
    /// tuned agent. If no such point exists, it logs an error and adds nothing.
    /// </summary>
    void SetAndAddAgent(GameObject ob, Vector3 postion)
    {
        Vector3 moveTargetPos = postion;
        NavMeshHit hit;
        if (NavMesh.SamplePosition(moveTargetPos, out hit, 500, 1))
        {
            ob.transform.position = hit.position;
            NavMeshAgent ncNav = ob.AddComponent<NavMeshAgent>();
            SetMeshAgentProperty(ncNav);
        }
        else
        {
            Debug.LogError("ADD navmeshagent error!!!!");
        }
    }
    void SetMeshAgentProperty(NavMeshAgent meshAgent)
    {
        meshAgent.radius = 5;
        meshAgent.speed = 50;
        meshAgent.acceleration = 100;
        meshAgent.angularSpeed = 1500;
		meshAgent.autoTraverseOffMeshLink = false;
        meshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        meshAgent.walkableMask = 1;
    }
    /// <summary>
    /// The order matters. The model loads first, the position is chosen from TempScene, the agent
    /// is added at that final position, and the pet then spawns beside it.
    /// </summary>
    void Start()
    {
        moveType = MoveType.Idle;
        player = this.gameObject;
		int avatar = GamePlayer.Instance.data.avatar;
		GameObject obj  = LoadPlayerModeCtrl.Instance.GetPlayer(avatar);
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		anim = obj.GetComponent<Animation>();
		Transform[] transArray= obj.GetComponentsInChildren<Transform>();
		foreach(Transform tran in transArray)
		{
			tran.gameObject.layer = this.gameObject.layer;
		}
		
		// Title, Guide, City and TitleNew start at BeginGame_Pos, FieldMap starts at comeBackPos,
		// and any other scene uses the city position saved by SavePlayerPos.
		if(HxSingleton<SceneManager>.Ins.TempScene.Equals("Title")
		|| HxSingleton<SceneManager>.Ins.TempScene.Equals("Guide")
		|| HxSingleton<SceneManager>.Ins.TempScene.Equals("City")
		|| HxSingleton<SceneManager>.Ins.TempScene.Equals("TitleNew"))
			player.transform.position = BeginGame_Pos.position;
		/*战斗中挂掉时,玩家返回固定的位置*/
		else if(HxSingleton<SceneManager>.Ins.TempScene.Equals("FieldMap"))
			player.transform.position = comeBackPos.position;
		else
			player.transform.position = GamePlayer.PlayerCityPos;

        SetAndAddAgent(lookAt.gameObject, player.transform.position);
		teamIndex = 4;
		// Same slot choice as ResetPlayerData: the leader slot if the check passes and it holds a
		// card, otherwise slot 4.
		if(PELTERIA_Helper.JudgeTeamLeader())
		{
			int index = PELTERIA_Helper.GetTeamLeader();
			if(GameTeam.Instance.teams[index].card != null)
			{
				teamIndex = index;
			}
		}
		
		if(GameTeam.Instance.teams[teamIndex].card != null)
		{
        	GameObject petObj = Instantiate(LoadPlayerModeCtrl.Instance.GetPetRoot()) as GameObject;
	        petObj.transform.parent = transform.parent;
	        petObj.transform.position = player.transform.position + new Vector3(5, 0, 0);
	        petObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f); // 初始化缩放
        	string petModId = ClientCardData.Instance.GetClientCardCtrl(GameTeam.Instance.teams[teamIndex].card.cardId).model;
			petInsId = GameTeam.Instance.teams[teamIndex].card.id;
			GameObject go = HxSingleton<HxIO>.Ins.LoadPet(petModId);
	        Vector3 scale = go.transform.localScale;
	        go.transform.parent = petObj.transform;
	        go.transform.localPosition = Vector3.zero;
	        go.transform.localScale = scale;

	        Transform[] transArray1 = go.GetComponentsInChildren<Transform>();
	        foreach (Transform tran in transArray1)
	        {
	            tran.gameObject.layer = player.layer;
	        }
	        petObj.GetComponent<PetNav>().FollowTarget = player;
	        petObj.GetComponent<PetNav>().SetAndAddAgent(player.transform.position + new Vector3(5, 0, 0));
	        this.petObj = petObj;
		}
		
        // Triggers are ignored for the first second, so colliders at the spawn point do not fire
        // on arrival.
        Invoke("SetTriggerColliderTrue", 1);
    }

    bool CanTriggerCollider = false;
    void SetTriggerColliderTrue() { CanTriggerCollider = true; }

    /// <summary>
    /// Run lasts one frame, because the state falls back to Idle right away; callers must set Run
    /// every frame to keep moving.
    /// </summary>
    void Update()
    {
        switch (moveType)
        {
            case MoveType.Run:
				moveType = MoveType.Idle;
				// While PlayerNav is tracing, no controller move happens here and only the Run
				// animation plays.
				if (!PlayerNav.Instance.isTrace)
				{
					Vector3 moveDirection = lookAt.forward.normalized;
					Vector3 speedPlayer = moveDirection * speed + new Vector3 (0, verticalSpeed, 0);
					speedPlayer *= Time.deltaTime;
					CharacterController contrller = GetComponent<CharacterController>();
					
					collisionFlags = contrller.Move(speedPlayer);
	                // lookAt is pulled onto the player, so its heading pivots from the player's
	                // current spot.
	                lookAt.position = player.transform.position;
				}
                anim.CrossFade("Run");
                break;
            case MoveType.Idle:
                anim.CrossFade("Idle_1", 0.1f, PlayMode.StopAll);
                break;
            default:
                break;

        }

        // Face lookAt's first child, then clear the quaternion's x and z components (both identity
        // values are 0), so the model keeps only its turn about the vertical axis.
        player.transform.LookAt(lookAt.GetChild(0), Vector3.up);
        Quaternion local = player.transform.localRotation;
        local.x = Quaternion.identity.x;
        local.z = Quaternion.identity.y;
        player.transform.localRotation = local;
    }

    public void BeginMove(float angle)
    {
        // Heading is angle minus 90 degrees about the up axis. For example, 90 faces world forward
        // and 180 faces world right.
        lookAt.rotation = Quaternion.AngleAxis(angle - 90, new Vector3(0, 0.1f, 0));
		moveType = MoveType.Run;
    }
    public void EndMove()
    {
        moveType = MoveType.Idle;
	}
	
	public void SetMoveTypeRun()
	{
		moveType = MoveType.Run;
	}
	
	public void SetMoveTypeIdle()
	{
		this.MoveType = MoveType.Idle;
	}

    /// <summary>
    /// Field_Pos loads the field map. ExplorePos opens the explore UI only when the player's level
    /// reaches that menu's open level and the explore controller exists, and it also stops any
    /// active navigation.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!CanTriggerCollider) return;

        if (other.name == "Field_Pos")
        {
			PELTERIA_SceneManager.Ins.BeginLoadFieldMap();
        }
		else if(other.name == "ExplorePos" && GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Explore))
		{
			if(GameUI_Con_Explore.Ins != null)
			{
				GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
				GameUI_MainManager.CloseAllUI();
				GameUI_Con_Explore.Ins.InstanceUIObj();
				if(PlayerNav.Instance.isTrace)
				{
					PlayerNav.Instance.StopNowNav();
				}
			}
		}
    }

    /// <summary>
    /// Puts the player at comeBackPos facing 180 degrees, turns lookAt the same way, and moves the
    /// pet 5 units along x from that spot.
    /// </summary>
    public void SetPlayerComeBackPos()
    {
        player.transform.position = comeBackPos.position;
        lookAt.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        player.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        petObj.transform.position = comeBackPos.position + new Vector3(5, 0, 0);
    }

    /// <summary>
    /// Stores the position that Start uses when TempScene matches none of the named scenes.
    /// </summary>
    public void SavePlayerPos()
    {
        GamePlayer.PlayerCityPos = player.transform.position;
    }

    /// <summary>
    /// Rebuilds the player for a fresh start: reloads the avatar model, moves to BeginGame_Pos,
    /// destroys the pet and picks the team slot again.
    /// </summary>
    public void ResetPlayerData()
    {
		Destroy(anim.gameObject);
		anim = null;
		moveType = MoveType.Idle;
		player = this.gameObject;
		int avatar = GamePlayer.Instance.data.avatar;
		GameObject obj  = LoadPlayerModeCtrl.Instance.GetPlayer(avatar);
		obj.transform.parent = gameObject.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
		anim = obj.GetComponent<Animation>();
		Transform[] transArray= obj.GetComponentsInChildren<Transform>();
		foreach(Transform tran in transArray)
		{
			tran.gameObject.layer = this.gameObject.layer;
		}
		
        player.transform.position = BeginGame_Pos.position;
        if (petObj != null)
            Destroy(petObj.gameObject);
		teamIndex = 4;
		if(PELTERIA_Helper.JudgeTeamLeader())
		{
			int index = PELTERIA_Helper.GetTeamLeader();
			if(GameTeam.Instance.teams[index].card != null)
				teamIndex = index;
		}
		// Clearing petInsId defeats ExchangePet's already-shown check, so the pet is respawned
		// whenever the slot holds a card.
		petInsId = string.Empty;
		ExchangePet(petInsId);
    }

    public Transform NearExplorePos;
    public void SetPlayerPosNearExplore()
    {
        player.transform.position = NearExplorePos.position;
    }
}
