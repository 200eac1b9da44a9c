/*
 * Runs the field map: in Update it handles map taps, where two taps within 0.3 s cycle the camera
 * along CameraMovePoint, and two-finger pinch zoom. OnClickWayPoint starts a trip to a waypoint:
 * it sets isFindPath, disables the input cameras and dragging, and tweens cameraMove to the
 * clamped CameraTranslate spot. BeginWayPointMove then either plays the balloon fade sequence or
 * tweens TargetObj along the path while Update copies its pose onto the player. When the trip
 * ends, PlayerResetOrientation turns the player around, and PlayerMoveOver restores input and
 * opens the battle UI or loads the city. The iTween and Invoke callbacks are named by string, so
 * renaming those methods silently breaks the chain.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 開啟WayPoint間的攝影機變換和角色移動
/// </summary>
public class FieldMapCameraCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened component replaces any earlier one.
    /// </summary>
    public static FieldMapCameraCtrl instance;

    /// <summary>
    /// Moved along the path by iTween; while isFollow is true, Update copies its position and yaw
    /// onto player and RoatePlayer.
    /// </summary>
    public GameObject TargetObj;
    /// <summary>
    /// After each move its localPosition is passed through LimitCameraPosition.
    /// </summary>
    public Transform cameraMove;
    public GameObject player;
    public GameObject RoatePlayer;
    public Transform[] CameraMovePoint;
    public Transform CameraLookAt;
    /// <summary>
    /// Fraction along the CameraMovePoint path where this object is placed by PutOnPath;
    /// CameraZooming rejects any step that would leave 0..1.
    /// </summary>
    public float percentage = 0;
    public Transform CameraTranslate;
    public Transform DrawPathTarget;
    public Material LineMaterial;
    public Material ArrowMaterial;
    public Camera lineCam;
    public GameObject go_Balloon;                   // 熱氣球OBJ
    public TweenAlpha ta_Balloon;                   // 熱氣球透明度動畫
    public TweenAlpha ta_txBai;                     // 移動白色貼圖動畫

    private Vector3[] pointLine;
    public int maxPoint = 2000;
    public float lineWidth = 6;

    public float minPixelMove = 5;

    private int lineIndex;
    private Vector3[] path;
    /// <summary>
    /// Time of the last accepted press; a new press less than 0.3 s later counts as a double tap.
    /// </summary>
    private float lastTime;
    /// <summary>
    /// Average finger spread from the previous frame; the difference from the current spread drives
    /// CameraZooming.
    /// </summary>
    private float lastZoomFactor;
    /// <summary>
    /// True from the start of a trip until PlayerResetOrientation or PlayerMoveOver; while set,
    /// Update ignores input and OnClickWayPoint, MoveInCity and FightScreen return early.
    /// </summary>
    private bool isFindPath = false;
    public bool FindPath
    {
        get { return isFindPath; }
    }
    public bool isQuestNav;
    private bool isFollow = false;
    /// <summary>
    /// Set when the target waypoint name starts with "Ba"; PlayerMoveOver uses it to choose between
    /// the battle UI and the city.
    /// </summary>
    private bool isbattle = false;          // 是否為戰眾
    private string NavGqName = string.Empty;// 關卡名稱 WayPoint
    /// <summary>
    /// Chosen per trip in OnClickWayPoint; when true, no path is built and BeginWayPointMove plays
    /// the balloon sequence instead.
    /// </summary>
    private bool isUseBalloon = false;      // 是否使用熱氣球
    //------------------------------------------------------
    private Vector3[] DrawPath;
    private LineRenderer LineRend;
    void OnDestroy()
    {
        LineMaterial = null;
        ArrowMaterial = null;
        go_Balloon = null;
        ta_Balloon = null;
        ta_txBai = null;
    }

    void Awake()
    {
        instance = this;
        lastTime = Time.time;

        // The handler unsubscribes itself on its first call, so it runs once per Awake.
        GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack += HandlesceneManagerCloseBoxOverCallBack;
    }

    private void HandlesceneManagerCloseBoxOverCallBack()
    {
        GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack -= HandlesceneManagerCloseBoxOverCallBack;
        // isQuestNav is raised for the call and then kept only if a trip actually started, so
        // input stays blocked only while navigating.
        if (QuestNavCtrl.isNavGuanQia && QuestNavCtrl.NavQuestName != string.Empty)
        {
            isQuestNav = true;
            NavGuanQia();
            isQuestNav = isFindPath;
        }
        else if (QuestNavCtrl.FindClearBattle)
        {
            // The flag is cleared before navigating so that the request is used only once.
            QuestNavCtrl.FindClearBattle = false;
            NavGoToGuanQia(QuestNavCtrl.findClearFieldId);
        }
    }

    void OnEnable()
    {
        // Snaps the player to the begin waypoint, centres the clamped camera on it, and places the
        // view near the start of the camera path.
        player.transform.position = WayPointPathing.instance.begin.CurrentPosition;
        cameraMove.position = player.transform.position;
        cameraMove.localPosition = LimitCameraPosition(cameraMove.localPosition);
        percentage = 0.01f;
        CameraViewUpdate(0.01f);
    }

    void PlayStar(Vector3 mousePos)
    {
        // 關閉主選單轉盤
        GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
        if (FieldMapMouseClickEff.Ins != null)
        {
            FieldMapMouseClickEff.Ins.FieldMapClick(mousePos);
        }
    }

    /// <summary>
    /// The follow step runs before the early return below, so the player keeps tracking TargetObj
    /// while navigation blocks input.
    /// </summary>
    void Update()
    {
        if (isFollow)
        {
            player.transform.position = TargetObj.transform.position;
            RoatePlayer.transform.localEulerAngles = new Vector3(0, TargetObj.transform.localEulerAngles.y, 0);
            cameraMove.position = CameraTranslate.position;
            cameraMove.localPosition = LimitCameraPosition(cameraMove.localPosition);
        }

        bool isTouchZoom = false;

        bool ClearZoom = false;
        float zoom = 0;
        Vector3 count = Vector3.zero;

        if (isFindPath || isQuestNav)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A UI hit on any layer other than 16 means the press belongs to the UI and is
                // ignored; a miss or a layer-16 hit goes on to the map.
                RaycastHit hit = UICamera.lastHit;
                if (UICamera.Raycast(Input.mousePosition, out hit))
                {
                    if (hit.transform.gameObject.layer != 16)
                    {
                        return;
                    }
                }

                float time = Time.time;
                // lastTime is updated on every accepted press, so a third quick tap starts a new
                // double-tap check against the second.
                if (time - lastTime < 0.3f)
                {
                    SetCameraView();
                }
                lastTime = Time.time;

                PlayStar(Input.mousePosition);
            }
        }
        else
        {
            int TouchCnt = Input.touchCount;
            // With fewer than two touches, ClearZoom stays true and drag input is switched back on
            // at the end of the method.
            ClearZoom = TouchCnt < 2;

            if (TouchCnt > 1)//兩指以上的操作
            {
                int validCnt = TouchCnt;
                // Centroid of the non-cancelled touches; for example, fingers at (100,0) and
                // (300,0) give a count of (200,0).
                foreach (Touch tmpTouch in Input.touches)
                {
                    if (tmpTouch.phase != TouchPhase.Canceled)
                    {
                        count += new Vector3(tmpTouch.position.x, tmpTouch.position.y);
                    }
                    else
                    {
                        validCnt -= 1;
                    }
                }

                if (validCnt != 0)
                {
                    count /= (float)validCnt;
                }
                else
                {
                    count = Vector3.zero;
                }
            }

            if (TouchCnt == 1)//一指的操作
            {
                Touch myTouch = Input.GetTouch(0);

                if (myTouch.phase == TouchPhase.Began)
                {
                    RaycastHit hit = UICamera.lastHit;
                    if (UICamera.Raycast(Input.mousePosition, out hit))
                    {
                        if (hit.transform.gameObject.layer != 16)
                        {
                            return;
                        }
                    }

                    float time = Time.time;
                    if (time - lastTime < 0.3f)
                    {
                        SetCameraView();
                    }
                    lastTime = Time.time;

                    PlayStar(new Vector3(myTouch.position.x, myTouch.position.y));
                }
            }
            else if (TouchCnt > 1)
            {
                // Turns off touch on the layer-18 UI camera during a pinch so that dragging does
                // not fight the zoom.
                NGUITools.FindCameraForLayer(18).GetComponent<UICamera>().useTouch = false;
                isTouchZoom = true;
                ClearZoom = true;

                bool isAllGM = false;
                int validCnt = TouchCnt;
                for (int i = 0; i < TouchCnt; i++)
                {
                    Touch tmpTouch = Input.GetTouch(i);

                    if (tmpTouch.phase != TouchPhase.Canceled)
                    {
                        // Sums each finger's distance to the centroid; with (100,0) and (300,0)
                        // this is 100 + 100 = 200, and dividing by 2 × 10 below gives a zoom of
                        // 10.
                        zoom += (Vector3.Distance(count, new Vector3(tmpTouch.position.x, tmpTouch.position.y)));
                        ClearZoom = false;
                    }
                    else
                    {
                        validCnt -= 1;
                    }

                    // When any finger begins or is cancelled, the baseline is reset to the current
                    // spread, so that frame's delta is zero and the view does not jump.
                    if (tmpTouch.phase == TouchPhase.Began || tmpTouch.phase == TouchPhase.Canceled)
                    {
                        isAllGM = true;
                    }


                }

                if (validCnt != 0)
                {
                    zoom /= (validCnt * 10);
                }
                else
                {
                    zoom = 0;
                    ClearZoom = true;
                }

                if (isAllGM)
                {
                    lastZoomFactor = zoom;
                }

                if (ClearZoom)
                {
                    isTouchZoom = false;
                }
            }
        }

        if (isTouchZoom)
        {
            // A positive delta (fingers spreading) raises percentage, and pinching in lowers it.
            CameraZooming(zoom - lastZoomFactor);
            lastZoomFactor = zoom;
        }
        else
        {
            // Dragging comes back once fewer than two touches remain or every touch is cancelled.
            if (ClearZoom)
            {
                NGUITools.FindCameraForLayer(18).GetComponent<UICamera>().useTouch = true;
                lastZoomFactor = 0;
            }
        }
        
    }

    /// <summary>
    /// 導航到對應的WayPoint上
    /// </summary>
    public void NavGoToCity()
    {
        OnClickWayPoint(WayPointPathing.instance.city.gameObject);
    }

    /// <summary>
    /// 導航到對應的關卡名稱
    /// </summary>
    /// <param name="GuanQiaName"></param>
    public void NavGoToGuanQia(string GuanQiaName)
    {
        GameObject tmp = WayPointPathing.instance.FindGuanQia(GuanQiaName);
        if (tmp != null)
        {
            // 走到游標上 進入戰鬥
            if (tmp.Equals(WayPointPathing.instance.begin.gameObject) && !isQuestNav)
            {
                WayPointPathing.CurrentPointName = GuanQiaName;
                if (GameUI_GameBattle.Ins == null)  // GameUI_GameBattle的介面不開啟
                {
                    OpenGuanQiaUI();
                }
                return;
            }

            if (GameUI_MainManager.uiManager != null)
            {
                GameUI_MainManager.CloseAllUI();
                GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
            }
            OnClickWayPoint(tmp);
            // Keeps the quest flag only if OnClickWayPoint actually started a trip.
            isQuestNav = isFindPath;
            NavGqName = GuanQiaName;
        }
        else
        {
            Debug.LogError("Nav not Find this name:" + GuanQiaName);
        }
    }

    /// <summary>
    /// 取得戰鬥編號編號
    /// </summary>
    public int GetBattleIndex(string battleID)
    {
        // Strips "Ba" and subtracts 10000, so "Ba10005" gives 5; int.Parse throws if what remains
        // is not an integer.
        string battleId = battleID.Replace("Ba", string.Empty);
        int battleIndex = int.Parse(battleId) - 10000;
        return battleIndex;
    }

    /// <summary>
    /// 戰鬥列表呼叫
    /// </summary>
    /// <param name="battleName"></param>
    public void OnClickBattleListBa(string battleName)
    {
        GameObject tmp = WayPointPathing.instance.FindGuanQia(battleName);
        OnClickWayPoint(tmp);
    }

    /// <summary>
    /// 戰鬥列表回紀錄點
    /// </summary>
    public void OnClickBattleListCity()
    {
        GameObject tmp = WayPointPathing.instance.city.gameObject;
        OnClickWayPoint(tmp);
    }

    /// <summary>
    /// 點選WayPoint
    /// </summary>
    /// <param name="go"></param>
    public void OnClickWayPoint(GameObject go)
    {
        // 關閉主選單轉盤
        GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);

        if (isFindPath)
        {
            return;
        }
        isbattle = false;
        var waypoint = go.GetComponent<WayPointBase>();
        if (waypoint == null)
        {
            Debug.LogError("no WayPoint script On : " + go.name);
        }
        // Battle waypoints past the furthest unlocked battle are refused; for example, Ba10007
        // against a last battle of Ba10005 compares 7 > 5 and returns.
        if (waypoint.name.Substring(0, 2).Equals("Ba"))
        {
            isbattle = true;
            if (GetBattleIndex(waypoint.name) > GetBattleIndex(GameBattles.Instance.nowLastBattleId))
            {
                return;
            }
        }

        isUseBalloon = false;
        if (WayPointPathing.instance.JudgeCanUsBalloon(waypoint.name))
        {
            isUseBalloon = true;
        }
        else
        {
            path = WayPointPathing.instance.GetPath(waypoint);
            // When GetPath returns null no trip runs; isFindPath is still false here, so
            // FightScreen and MoveInCity are not blocked.
            if (path == null)
            {
                if (waypoint.name.Substring(0, 2).Equals("Ba"))
                {
                    WayPointPathing.CurrentPointName = waypoint.name;
                    FightScreen();
                }
                else
                {
                    MoveInCity();
                }
                return;
            }

            // Replaces the first path point with the player's current x and y, with z forced to 0,
            // so the tween starts where the player stands.
            path[0] = new Vector3(player.transform.position.x, player.transform.position.y, 0);
        }

        // Locks input for the trip: this UICamera, the drag component and the layer-25 UICamera
        // are disabled until PlayerMoveOver turns them back on.
        isFindPath = true;
        gameObject.GetComponent<UICamera>().enabled = false;
        UIDraggableCameraEx tmp = cameraMove.GetComponent<UIDraggableCameraEx>();
        if (tmp != null)
        {
            tmp.enabled = false;
        }
        NGUITools.FindCameraForLayer(25).gameObject.GetComponent<UICamera>().enabled = false;
        
        // Moves cameraMove once to learn its clamped destination, then restores it so that iTween
        // can animate from the original spot over 0.3 s.
        var tmpPoint = cameraMove.position;
        
        cameraMove.position = CameraTranslate.position;
        cameraMove.localPosition = LimitCameraPosition(cameraMove.localPosition);
        var tmpPoint2 = cameraMove.position;
        
        cameraMove.position = tmpPoint;
        iTween.MoveTo(cameraMove.gameObject, iTween.Hash(
           "position", tmpPoint2,
           "time", 0.3,
           "easetype", iTween.EaseType.linear,
           "oncomplete", "BeginWayPointMove",
           "oncompletetarget", gameObject
           ));
    }

    private void BeginDrawMovePath()
    {
        DrawPath = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++)
        {
            DrawPath[i] = path[i];
        }
        DrawPath[DrawPath.Length - 1] = path[DrawPath.Length - 1] - (path[DrawPath.Length - 1] - path[DrawPath.Length - 2]).normalized / 10;

        lineIndex = 0;

        GameObject go = new GameObject("LineRenderer");
        LineRend = go.AddComponent<LineRenderer>();

        go.layer = 17;

        LineRend.SetVertexCount(lineIndex + 1);

        LineRend.SetPosition(lineIndex, DrawPath[0]);

        LineRend.material = LineMaterial;
        LineRend.SetWidth(0.1f, 0.1f);

        DrawPathTarget.position = DrawPath[0];

        var tmpC = LineMaterial.color;
        tmpC.a = 1;
        LineMaterial.color = tmpC;
    }

    /// <summary>
    /// Clamps a local position to y ≥ -1820 and -440 ≤ x ≤ 3500, with no upper y limit and z
    /// untouched; for example, (4000,-2000,z) becomes (3500,-1820,z).
    /// </summary>
    private Vector3 LimitCameraPosition(Vector3 posV)
    {
        Vector3 tmpPos = posV;

        if (tmpPos.y < -1820)
        {
            tmpPos.y = -1820;
        }

        if (tmpPos.x < -440)
        {
            tmpPos.x = -440;
        }
        if (tmpPos.x > 3500)
        {
            tmpPos.x = 3500;
        }

        return tmpPos;
    }

    private void BeginWayPointMove()
    {
        // 如果可以使用熱氣球就跳過路徑演出
        if (isUseBalloon)
        {
            PlayBalloon();
        }
        else
        {
            // Setting State switches the player to the run animation before the path tween starts.
            FieldMapPlayerCtrl.instance.State = FieldMapPlayerState.Run;
            // An iTween path needs at least two points; with fewer, the player stays in the Run
            // state and input stays locked.
            if (path.Length > 1)
            {
                isFollow = true;
                TargetObj.transform.position = path[0];
                // Moves at a constant speed of 1 unit per second, facing along the path, and calls
                // MoveFinish by name at the end.
                iTween.MoveTo(TargetObj, iTween.Hash(
                    "path", path,
                    "speed", 1,
                    "orienttopath", true,
                    "looktime", 0.5,
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", "MoveFinish",
                    "oncompletetarget", gameObject
                    ));
            }
            else
            {
                Debug.LogError("Path length is 1");
            }
        }
    }

    /// <summary>
    /// 角色抵達WayPoint後自動跳出游標與更換待機動畫
    /// </summary>
    private void MoveFinish()
    {
        isFollow = false;
        PlayerResetOrientation();
    }

    /// <summary>
    /// Sets the player to Idle and turns RoatePlayer to local yaw 180 over 0.5 s, then
    /// PlayerMoveOver runs; isFindPath is cleared right away, before the turn ends, and the line
    /// and arrow alpha fade from 1 to 0 over 0.2 s.
    /// </summary>
    private void PlayerResetOrientation()
    {
        FieldMapPlayerCtrl.instance.State = FieldMapPlayerState.Idle;
        iTween.RotateTo(RoatePlayer, iTween.Hash(
            "y", 180,
            "time", 0.5,
            "islocal", true,
            "easeType", "easeInSine",
            "oncomplete", "PlayerMoveOver",
            "oncompletetarget", gameObject
            ));

        isFindPath = false;
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1,
            "to", 0,
            "time", 0.2,
            "easetype", iTween.EaseType.linear,
            "onupdate", "LineRenderFadeOut",
            "onupdatetarget", gameObject
            ));

    }

    private void LineRenderFadeOut(float val)
    {
        // Does nothing unless a LineRenderer has been created; otherwise it writes the alpha
        // straight into both material assets' colours.
        if (LineRend != null)
        {
            var tmpC = LineMaterial.color;
            tmpC.a = val;
            LineMaterial.color = tmpC;
            tmpC = ArrowMaterial.color;
            tmpC.a = val;
            ArrowMaterial.color = tmpC;
        }
    }

    /// <summary>
    /// Final step for both routes: the path route reaches it through the rotation tween, and the
    /// balloon route through FadeOver, which skips PlayerResetOrientation.
    /// </summary>
    private void PlayerMoveOver()
    {
        // Must be cleared before FightScreen or MoveInCity, which return early while isFindPath is
        // true.
        isFindPath = false;
        if (isQuestNav)
        {
            QuestNavCtrl.CloseGuanQiaNav();
        }
        isQuestNav = false;

        gameObject.GetComponent<UICamera>().enabled = true;
        NGUITools.FindCameraForLayer(25).gameObject.GetComponent<UICamera>().enabled = true;

        UIDraggableCameraEx tmp = cameraMove.GetComponent<UIDraggableCameraEx>();
        if (tmp != null)
        {
            tmp.enabled = true;
        }
        if (isbattle)
        {
            FightScreen();
        }
        else
        {
            MoveInCity();
            GameUI_CallBack.Instance.OpenEnterCityBy();
        }
    }

    /// <summary>
    /// Cycles the view: at 0.9 or above it goes to 0.01, at 0.1 or below to 0.5, otherwise to 1,
    /// giving 0.01 → 0.5 → 1 → 0.01, eased over 0.5 s.
    /// </summary>
    public void SetCameraView()
    {
        float endV = 0;
        if (percentage >= 0.9f)
        {
            endV = 0.01f;
        }
        else if (percentage <= 0.1f)
        {
            endV = 0.5f;
        }
        else
        {
            endV = 1;
        }

        iTween.ValueTo(gameObject, iTween.Hash(
            "from", percentage,
            "to", endV,
            "time", .5,
            "easetype", iTween.EaseType.easeInSine,
            "onupdate", "CameraViewUpdate",
            "onupdatetarget", gameObject
            ));

    }

    /// <summary>
    /// Called every tween frame; it stores the value and places this object at that fraction along
    /// CameraMovePoint.
    /// </summary>
    private void CameraViewUpdate(float val)
    {
        percentage = val;
        iTween.PutOnPath(gameObject,
                CameraMovePoint,
                percentage);
    }

    private void CameraZooming(float zoom)
    {
        // The step is 2 × zoom × deltaTime; for example, a delta of 3 at 0.02 s gives 0.12, so 0.5
        // becomes 0.62, while at 0.95 the target of 1.07 rejects the whole step.
        float target = 2 * zoom * Time.deltaTime + percentage;
        if (target > 1 || target < 0)
        {
            return;
        }
        percentage += 2 * zoom * Time.deltaTime;
        iTween.PutOnPath(gameObject,
                CameraMovePoint,
                percentage);
    }

    public void MoveInCity()
    {
        if (isFindPath)
        {
            return;
        }
        PELTERIA_SceneManager.Ins.BeginLoadCity();
    }

    public void FightScreen()
    {
        if (isFindPath)
        {
            return;
        }
        // The battle UI opens only if its controller instance exists; otherwise nothing happens.
        if (GameUI_Con_Battle.Ins != null)
        {
            GameUI_MainManager.CloseAllUI();
            GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
            GameUI_Con_Battle.Ins.InstanceUIObj();
        }
    }

    /// <summary>
    /// 關卡NAV
    /// </summary>
    private void NavGuanQia()
    {
        string nvaGQname = QuestNavCtrl.NavQuestName;
        // Navigates only when the current main quest is the one being navigated to; the first
        // entry of getValue is used as the waypoint name.
        if (GameQuestData.Instance.current_MainQuest.id.Equals(nvaGQname))
        {
            string[] tmpV = GameQuestData.Instance.current_MainQuest.getValue;
            GameObject tmp = WayPointPathing.instance.FindGuanQia(tmpV[0]);
            if (tmp != null)
            {
                OnClickWayPoint(tmp);
            }
        }
    }

    /// <summary>
    /// 開啟關卡選單
    /// </summary>
    private void OpenGuanQiaUI()
    {
        // Same UI opening as FightScreen, but without the isFindPath check.
        if (GameUI_Con_Battle.Ins != null)
        {
            GameUI_MainManager.CloseAllUI();
            GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
            GameUI_Con_Battle.Ins.InstanceUIObj();
        }
    }

    /// <summary>
    /// 播放熱氣球
    /// </summary>
    private void PlayBalloon()
    {
        // Shows the balloon and plays its alpha tween, then starts the white-screen fade-in after
        // 1 s.
        ta_Balloon.Reset();
        go_Balloon.SetActive(true);
        ta_Balloon.Play(true);
        Invoke("FadeInMoveTx", 1f);
    }

    private void FadeInMoveTx()
    {
        ta_txBai.Reset();
        // from = 0 marks this as the fade-in, which FadeOver checks to tell the two phases apart.
        ta_txBai.from = 0;
        ta_txBai.to = 1;
        ta_txBai.GetComponent<UITexture>().color = new Color(1, 1, 1, 0);
        ta_txBai.Play(true);
    }

    private void FadeOutMoveTx()
    {
        ta_txBai.Reset();
        // from = 1 marks the fade-out phase, which FadeOver turns into the call to PlayerMoveOver.
        ta_txBai.from = 1;
        ta_txBai.to = 0;
        ta_txBai.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
        ta_txBai.Play(true);
    }

    /// <summary>
    /// TweenAlpha 呼叫 FadeOver
    /// 判斷特效淡入 非淡出
    /// </summary>
    public void FadeOver()
    {
        // After the fade-in the screen is white: the balloon is hidden, the player and camera jump
        // to the begin waypoint, and the fade-out starts 0.2 s later; after the fade-out the trip
        // ends through PlayerMoveOver.
        if (ta_txBai.from == 0)
        {
            go_Balloon.SetActive(false);
            Invoke("FadeOutMoveTx", 0.2f);
            player.transform.position = WayPointPathing.instance.begin.CurrentPosition;
            cameraMove.position = player.transform.position;
            cameraMove.localPosition = LimitCameraPosition(cameraMove.localPosition);
        }
        else
        {
            PlayerMoveOver();
        }
        
    }
}
