/*
 * Shows the exploration view, where the player model, the lead pet, an optional friend model and a
 * treasure box stand on a strip of four ground segments (prefabObj) that slides back along z.
 * OpenOBJ and CloseOBJ swap between this object's camera and the city camera, toggle fog and the
 * city joystick (CityMoveCtrl.isActivity), and load or destroy the pet. DoExplore starts one move.
 * Update then eases prefabRoot toward the target, and StopMove switches animations, opens the box,
 * reports CityExploreMoveOver and recycles the front segment to the back. Every model loaded here
 * is put on this object's layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityExploreController : MonoBehaviour
{
    private Animation friendAnim;
    public UILabel friendName;
    public GameObject friendVIPRoot;
    public UILabel friendVIPValue;
    public GameObject Box;
    private Animation boxAnim;
    private GameObject friendPrefab;
    /// <summary>
    /// Scales the easing clock: time grows by deltaTime*0.1*moveSpeed each frame, so moveSpeed 1
    /// gives a 10 second move and the default 0.1 gives 100 seconds.
    /// </summary>
    public float moveSpeed = 0.1f;
    /// <summary>
    /// Number of segment spacings covered by one move; at 136 units each, 3 gives a shift of 408
    /// along z.
    /// </summary>
    public int moveSetp = 3;
    /// <summary>
    /// Spacing between ground segments; OpenOBJ lays the four segments at 0, -136, -272 and -408 on
    /// z.
    /// </summary>
    Vector3 moveDistance = new Vector3(0f, 0f, 136.0f);
    Vector3 targetPos;
    Vector3 fromPos;
    float time;
    bool isMove;
    public static CityExploreController Ins;
    public GameObject root;
    public GameObject cityCamera;
    // 预制区域
    public Transform prefabRoot;
    public List<Transform> prefabObj;
    // 玩家
    public Animation playerAnim;
    public Transform playerRoot;
    // 宠物
    public GameObject petRoot;
    public Animation petAnim;
    // 小伙伴
    public GameObject friendRoot;
    void Awake()
    {
        Ins = this;
        Init();
        // This object's camera starts off until OpenOBJ turns it on, and the box's Open clip is
        // slowed to half speed.
        camera.enabled = false;
        playerAnim.CrossFade("Idle_1");
        friendRoot.SetActive(false);
        boxAnim = Box.GetComponent<Animation>();
        boxAnim["Open"].speed = 0.5f;
        Box.SetActive(true);
        // Rebuilds the player model when the role type changes. OnDestroy removes the handler so
        // GamePlayer's delegate no longer refers to this destroyed object.
        GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack += HandlegameChangePlayerRoleTypeOKCallBack;

    }

    void HandlegameChangePlayerRoleTypeOKCallBack()
    {
        // Runs the same steps as Init plus the idle crossfade; the old model is destroyed first,
        // so playerAnim refers to the new model afterward.
        Destroy(playerAnim.gameObject);

        int roleId = GamePlayer.Instance.data.avatar;
        GameObject playerModel = LoadPlayerModeCtrl.Instance.GetPlayer(roleId);
        playerModel.transform.parent = playerRoot.transform;
        playerModel.transform.localPosition = Vector3.zero;
        playerModel.transform.localScale = Vector3.one;
        playerModel.transform.localRotation = Quaternion.identity;
        playerAnim = playerModel.GetComponent<Animation>();
        foreach (Transform child in playerModel.GetComponentsInChildren<Transform>())
        {
            // Puts the whole model hierarchy on this object's layer, matching the other models
            // shown here.
            child.gameObject.layer = this.gameObject.layer;
        }
        playerAnim.CrossFade("Idle_1");
    }

    void OnDestroy()
    {
        GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack -= HandlegameChangePlayerRoleTypeOKCallBack;
        friendAnim = null;
        friendPrefab = null;
        friendVIPRoot = null;
        // 玩家
        playerAnim = null;
        playerRoot = null;
        // 宠物
        petRoot = null;
        petAnim = null;

        boxAnim = null;
        Box = null;
        // Only clears the list slots; the segment objects themselves are not destroyed here.
        for (int i = 0; i < prefabObj.Count; i++)
        {
            prefabObj[i] = null;
        }
        Ins = null;
    }

    public void HideOBJ()
    {
        RenderSettings.fog = false;
        camera.enabled = false;
        cityCamera.SetActive(true);
        GameUI_Ctrl_PlayerInfo.Ins.OpenBtRoot();
    }
    public void AppearOBJ()
    {
        RenderSettings.fog = true;
        camera.enabled = true;
        cityCamera.SetActive(false);
        GameUI_Ctrl_PlayerInfo.Ins.CloseBtRoot();
    }
    public void OpenOBJ()
    {
        prefabRoot.localPosition = Vector3.zero;
        // Uses a fixed count of four, so prefabObj needs at least four entries; StopMove's
        // recycling step of four spacings matches this layout.
        for (int i = 0; i < 4; i++)
        {
            prefabObj[i].localPosition = Vector3.zero - moveDistance * i;
        }
        camera.enabled = true;
        cityCamera.SetActive(false);
        CityMoveCtrl.instance.isActivity = false;
        CityMoveCtrl.instance.ClearBoardSprite();
        GameUI_Ctrl_PlayerInfo.Ins.CloseBtRoot();
        friendRoot.SetActive(false);
        RenderSettings.fog = true;
        RenderSettings.fogColor = new Color(19 / 255.0f, 4 / 255.0f, 14 / 255.0f, 1);
        RenderSettings.fogDensity = 0.007f;
        // Team slot 4 is the default pet. The leader from GetTeamLeader replaces it only when
        // JudgeTeamLeader is true and that slot holds a card. The chosen slot's card is read
        // without a check, so slot 4 must hold a card whenever the leader isn't used.
        int leaderIndex = 4;// 不习惯以前的逻辑，写死为了
        if (PELTERIA_Helper.JudgeTeamLeader())
        {
            int temp = PELTERIA_Helper.GetTeamLeader();
            if (GameTeam.Instance.teams[temp].card != null)
                leaderIndex = temp;
        }

        string modName = ClientCardData.Instance.GetClientCardCtrl(GameTeam.Instance.teams[leaderIndex].card.cardId).model;
        GameObject petMod = HxSingleton<HxIO>.Ins.LoadPet(modName);
        // Scale is read before parenting and written back afterward, so the pet keeps its own
        // model scale instead of being set to one like the player.
        Vector3 scale = petMod.transform.localScale;
        petMod.transform.parent = petRoot.transform;
        petMod.transform.localPosition = Vector3.zero;
        petMod.transform.localScale = scale;
        foreach (Transform child in petMod.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = this.gameObject.layer;
        }
        petAnim = petMod.GetComponent<Animation>();
        petAnim.CrossFade("Idle");

        Box.gameObject.SetActive(false);
    }
    public void CloseOBJ()
    {
        camera.enabled = false;
        cityCamera.SetActive(true);
        CityMoveCtrl.instance.isActivity = true;
        CityMoveCtrl.instance.ClearBoardSprite();
        GameUI_Ctrl_PlayerInfo.Ins.OpenBtRoot();
        RenderSettings.fog = false;
        Box.SetActive(false);
        // Expects OpenOBJ to have loaded a pet. The pet and any friend model are destroyed and
        // their references cleared, so the next OpenOBJ and DoExplore start fresh.
        Destroy(petAnim.gameObject);
        petAnim = null;
        if (friendPrefab != null)
        {
            Destroy(friendPrefab);
        }
        friendPrefab = null;
        friendAnim = null;
    }

    void Init()
    {
        int roleId = GamePlayer.Instance.data.avatar;
        GameObject playerModel = LoadPlayerModeCtrl.Instance.GetPlayer(roleId);
        playerModel.transform.parent = playerRoot.transform;
        playerModel.transform.localPosition = Vector3.zero;
        playerModel.transform.localScale = Vector3.one;
        playerModel.transform.localRotation = Quaternion.identity;
        playerAnim = playerModel.GetComponent<Animation>();
        foreach (Transform child in playerModel.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = this.gameObject.layer;
        }
    }

    void InitFriend(ServerFriendCtrl friend)
    {
        int roleId = friend.roleType;
        GameObject playerModel = LoadPlayerModeCtrl.Instance.GetPlayer(roleId);
        // The friend model goes under friendRoot's first child, and any earlier friend model is
        // destroyed before the new one is kept.
        playerModel.transform.parent = friendRoot.transform.GetChild(0);
        playerModel.transform.localPosition = Vector3.zero;
        playerModel.transform.localScale = Vector3.one;
        playerModel.transform.localRotation = Quaternion.identity;
        if (friendPrefab != null)
        {
            Destroy(friendPrefab);
        }
        friendPrefab = playerModel;
        friendAnim = playerModel.GetComponent<Animation>();
        friendRoot.SetActive(true);
        foreach (Transform child in friendPrefab.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = this.gameObject.layer;
        }
        friendName.text = friend.name;
        // The VIP badge shows only for a nonzero VIP level when GetVipLock returns true; otherwise
        // it is hidden.
        if (friend.vipLevel != 0 && PELTERIA_Helper.GetVipLock())
        {
            friendVIPRoot.SetActive(true);
            friendVIPValue.text = friend.vipLevel.ToString();
        }
        else
        {
            friendVIPRoot.SetActive(false);
        }
        // The friend is placed 86 units behind prefabRoot's current position and turned 180
        // degrees, then runs at 0.8 speed.
        friendRoot.transform.localPosition = prefabRoot.localPosition - new Vector3(0f, 0f, 86f);
        friendRoot.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        friendAnim.CrossFade("Run", 0.1f, PlayMode.StopAll);
        friendAnim["Run"].speed = 0.8f;
    }

    void Update() { Move(); }
    /// <summary>
    /// 移动
    /// </summary>
    void Move()
    {
        if (isMove)
        {
            // The clamp keeps time within 0..1 even when a long frame overshoots.
            time += Time.deltaTime * 0.1f * moveSpeed;
            time = Mathf.Clamp01(time);
            // Ease in and out: t = time - sin(2π·time)/(2π) has zero slope at 0 and 1, so the
            // strip starts and stops smoothly. For example, time 0.25 gives t ≈ 0.09, 0.5 gives
            // 0.5, and 1 gives 1.
            var t = time - Mathf.Sin(time * 2 * Mathf.PI) / (2 * Mathf.PI);
            prefabRoot.localPosition = Vector3.Lerp(fromPos, targetPos, t);

            if (time >= 1.0f)
            {
                // A move ends only when time reaches 1, with prefabRoot exactly at targetPos; time
                // is reset for the next move.
                isMove = false;
                time = 0;
                StopMove();
            }
        }
    }
    void BeginMove()
    {
        isMove = true;
        playerAnim.CrossFade("Run", 0.2f, PlayMode.StopAll);
        petAnim.CrossFade("Run", 0.3f, PlayMode.StopAll);

        // The target is moveSetp spacings further along -z from the current root position, e.g. 0
        // to -408 with the defaults.
        fromPos = prefabRoot.localPosition;
        targetPos = prefabRoot.localPosition - moveDistance * moveSetp;

        // Hides any friend from the previous move. DoExplore calls this before InitFriend, so a
        // new friend shown afterward stays visible.
        if (friendRoot.activeSelf)
        {
            friendRoot.SetActive(false);
        }

    }
    void StopMove()
    {
        playerAnim.CrossFade("Idle_1", 0.2f, PlayMode.StopAll);
        petAnim.CrossFade("Idle", 0.4f, PlayMode.StopAll);
        if (friendRoot.activeSelf)
        {
            // The friend switches to idle and its rotation tween is replayed from the start.
            friendAnim.CrossFade("Idle_1", 0.2f, PlayMode.StopAll);
            TweenRotation rotation = friendRoot.GetComponent<TweenRotation>();
            rotation.Reset();
            rotation.Play(true);
        }
        boxAnim.CrossFade("Open", 0.2f, PlayMode.StopAll);

        GameUI_CallBack.Instance.CityExploreMoveOver();

        // The front segment is moved four spacings (544 units) back and appended, so the list
        // stays ordered from front to back: 0, -136, -272, -408 becomes -136, -272, -408, -544.
        Transform first = prefabObj[0];
        prefabObj.RemoveAt(0);
        first.localPosition -= moveDistance * 4;
        prefabObj.Add(first);
    }

    public void DoExplore()
    {
        BeginMove();

        // When the server reports a friend, the friend replaces the box for this step. With no
        // friend, the box is placed 74 units behind prefabRoot's position at the start of the move
        // and reset to idle, and StopMove later plays its Open clip.
        if (ServerExplore.Instance.explore_Friend != null)
        {
            InitFriend(ServerExplore.Instance.explore_Friend);
            // box
            Box.SetActive(false);
        }
        else
        {
            Box.transform.localPosition = prefabRoot.localPosition - new Vector3(0f, 0f, 74f);
            boxAnim.CrossFade("Idle", 0.1f, PlayMode.StopAll);
            Box.SetActive(true);
        }

    }


}
