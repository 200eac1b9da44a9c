/*
 * Runs a chat window with three tabs (world chat, system notices and guild chat), each drawn by a
 * fixed set of row controls that are reused as the list scrolls. Each row's `index` points into a
 * data list (`chatData`, `systemData` or `guildData`), and `Update` moves a row from one end of
 * the block to the other when the block drifts past `triggerObj`. Server replies come back through
 * `ServerChat` events that are subscribed in `Awake` and removed in `OnDestroy`. `CycleCheckTime`
 * ticks once a second and requests a reload every `LoadDistance` seconds. After each send, the
 * send button stays disabled for `SendDistance` seconds.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameUI_Chat : GameUI
{
    public static GameUI_Chat Ins;
    public Transform triggerUI;
    public Transform leftUI;
    public Transform RightUI;
    public UIInput input;
    public UIInput input_Guild;
    public GameObject bt_Send;
    public GameObject bt_Send_Hui;
    public GameObject bt_Send_Guild;
    public GameObject bt_Send_Hui_Guild;
    public UILabel label_GuildCountDown;
    public UILabel label_CountDown;
    public UIPanel panel;
    public Transform grid;
    public Transform grid_Guild;
    public GameObject triggerObj;
    public GameObject guildTriggerObj;
    public List<GameUI_Ctrl_Chat> list_Chat;
    public List<ServerChatCtrl> chatData;
    public List<ServerChatCtrl> guildData = new List<ServerChatCtrl>();
    public List<GameUI_Ctrl_Chat> bufferPool;
    /// <summary>
    /// Grid y before any row is shown; each shown row moves the grid up by one row height from
    /// here.
    /// </summary>
    private float beginValue = -450; 
    private float cellHeight = 120;

    /// <summary>
    /// Row count for the chat and guild lists: at most this many rows are shown, and
    /// `CheckChatPos`/`CheckGuildPos` need `list_Chat`/`list_Guild` to hold at least this many once
    /// recycling is on.
    /// </summary>
    private int maxListCount = 11;
    private int SendDistance = 10;
    private int LoadDistance = 15;
    /// <summary>
    /// Checked by `BeginAddNeedData` and set only by `ClickUnLock`; while it is true, new messages
    /// do not re-show `triggerObj`.
    /// </summary>
    private bool isLocked = true;
    /// <summary>
    /// Shared by the chat and guild append coroutines, so an animation on either tab blocks sending
    /// on both tabs.
    /// </summary>
    private bool canSend = true;

    public LabelDisplayCtrl title_System;
    public LabelDisplayCtrl title_Chat;
    public LabelDisplayCtrl title_Union;
    public GameObject root_System;
    public GameObject root_Chat;
    public GameObject root_Guild;

    public UILabel label_FriendName;
    public UILabel label_FriendSignature;
    public UITexture tx_FriendIcon;
    public UISprite sprite_FriendSex;
    public GameObject bt_AddFriend;
    public GameObject bt_AddFriendHui;
    public GameObject root_SearchFriend;

    public List<GameUI_Ctrl_ChatSystem> list_System;
    private List<string> systemData;
    public bool systemNeedChange = false;
    public Transform systemGrid;

    public GameObject bt_Lock;
    public GameObject bt_UnLock;

    public List<GameUI_Ctrl_Chat> list_Guild;
    public List<GameUI_Ctrl_Chat> bufferPool_Guild;

    /// <summary>
    /// These flags turn on row recycling in `Update`; they are set only once a list holds
    /// `maxListCount` or more entries.
    /// </summary>
    private bool needGuildChange = false;
    private bool needChatChange = false;

    /// <summary>
    /// Seconds counted since the last load reply. `CycleCheckTime` requests a reload when a counter
    /// reaches `LoadDistance`.
    /// </summary>
    private int loadCurrentTime = 0;
    private int loadCurrentGuildTime = 0;
    private bool isBeginCycle = false;
    private bool isBeginGuildCycle = false;
    private string strTemp;
    private int frienfId;
    #region Main
    /// <summary>
    /// Sizes both input colliders and their labels to the camera's screen width. The top-right
    /// screen corner is converted to world space, its x is doubled, and 230 is subtracted. The
    /// collider centre is half that width, so the collider reaches rightward from the input's
    /// origin. Text wraps at the same width.
    /// </summary>
    private void ResetInputUI()
    {
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        if (cam == null) return;
        Rect bounds = cam.pixelRect;

        float centerX = (bounds.xMin + bounds.xMax) * 0.5f;
        float centerY = (bounds.yMin + bounds.yMax) * 0.5f;

        Vector3 max = new Vector3(bounds.xMax, bounds.yMax, 0f);
        max.x = Mathf.Round(max.x);
        max.y = Mathf.Round(max.y);
        max = cam.ScreenToWorldPoint(max);
        max.x = max.x * 2;

        // Both inputs get the same size and centre, so `input_Guild` lines up with `input`.
        BoxCollider col = input.GetComponent<BoxCollider>();
        BoxCollider col_Guild = input_Guild.GetComponent<BoxCollider>();

        Vector3 v3BoxCol_Size = col.size;
        v3BoxCol_Size.x = max.x - 230;
        col.size = v3BoxCol_Size;
        col_Guild.size = v3BoxCol_Size;

        Vector3 v3BoxCol_Center = col.center;
        v3BoxCol_Center.x = v3BoxCol_Size.x / 2;
        col.center = v3BoxCol_Center;
        col_Guild.center = v3BoxCol_Center;

        UILabel labelInput = input.transform.GetChild(0).GetComponent<UILabel>();
        labelInput.lineWidth = (int)v3BoxCol_Size.x;
        UILabel labelInput_Guild = input_Guild.transform.GetChild(0).GetComponent<UILabel>();
        labelInput_Guild.lineWidth = (int)v3BoxCol_Size.x;
    }

    /// <summary>
    /// Event handlers must be removed here. Otherwise `ServerChat` and `ServerFriend` would keep
    /// calling into a destroyed window. Removing a handler that was never added does nothing.
    /// </summary>
    void OnDestroy()
    {
        UnitCallBack();
        ServerFriend.Instance.serverSearchFriendOKCallBack -= HandleserverSearchFriendOKCallBack;
        ServerFriend.Instance.serverAddFriendOKCallBack -= HandleserverAddFriendOKCallBack;
        input = null;
        panel = null;
        grid = null;
        tx_FriendIcon = null;
        sprite_FriendSex = null;
        list_System.Clear();
        systemGrid = null;
    }

    public override void CloseUI(GameUIType type)
    {
        Destroy(gameObject);
        // `GameUI_Con_Chat` is told to start waiting for chat loads once this window is gone.
        GameUI_Con_Chat.Ins.BeginWaitForLoadChat();
    }

    private void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    public override void InitCallBack()
    {
        ServerChat.Instance.chatSendMessageCallBack += HandlechatSendMessageCallBack;
        ServerChat.Instance.loadChatInfoCallBack += HandleloadChatInfoCallBack;
        ServerChat.Instance.loadGuildInfoCallBack += HandleloadGuildInfoCallBack;
        ServerChat.Instance.guildSendMessageCallBack += HandleguildSendMessageCallBack;
    }

    public override void UnitCallBack()
    {
        ServerChat.Instance.chatSendMessageCallBack -= HandlechatSendMessageCallBack;
        ServerChat.Instance.loadChatInfoCallBack -= HandleloadChatInfoCallBack;
        ServerChat.Instance.loadGuildInfoCallBack -= HandleloadGuildInfoCallBack;
        ServerChat.Instance.guildSendMessageCallBack -= HandleguildSendMessageCallBack;
    }

    /// <summary>
    /// Callbacks are subscribed here, before `Start` calls `LoadChatInfo`, so the first reply
    /// cannot arrive unheard. The guild tab stays hidden unless the player's level passes the guild
    /// open level and the guild reply allows it.
    /// </summary>
    private void Awake()
    {
        Ins = this;
        InitCallBack();
        ClickOpenChat();
        title_Union.gameObject.SetActive(false);

        if (GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_GongHui))
        {
            ServerGuild.Instance.GetMyGuild();
            ServerGuild.Instance.getMyGuildCallBack += HandlegetMyGuildCallBack;
        }
    }

    /// <summary>
    /// The handler unsubscribes itself, so it runs once per `Awake`. It ignores `isinguild` and
    /// shows the guild tab only when `MyGuildInfo.guildId` is not the string "0".
    /// </summary>
    void HandlegetMyGuildCallBack(bool isinguild)
    {
        ServerGuild.Instance.getMyGuildCallBack -= HandlegetMyGuildCallBack;

        if (!ServerGuild.Instance.MyGuildInfo.guildId.Equals("0"))
        {
            title_Union.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// `chatData` starts as an empty list here. That empty list is what makes the first
    /// `HandleloadChatInfoCallBack` call `Init` instead of appending.
    /// </summary>
    private void Start()
    {
        ResetInputUI();
        chatData = new List<ServerChatCtrl>();
        systemData = new List<string>();

        // A positive value means a send cooldown is still running from earlier, so the countdown
        // resumes with the seconds left.
        int timeDisfunction = ServerChat.Instance.TwoSendDistance;

        if (timeDisfunction > 0)
        {
            StartCoroutine(BeginCountDown(timeDisfunction));
        }

        timeDisfunction = ServerChat.Instance.TwoLoadDistance;

        // If the last load was recent, the cached list is shown now and the tick counter is
        // pre-advanced. For example, with 6 seconds left, `loadCurrentTime` = 15 - 6 = 9, so the
        // reload fires after 6 more ticks.
        if (timeDisfunction > 0)
        {
            loadCurrentTime = LoadDistance - timeDisfunction;
            isBeginCycle = true;
            Init();
        }
        else {
            ServerChat.Instance.LoadChatInfo();
        }

        InvokeRepeating("CycleCheckTime", 1.0f, 1.0f);    
    }

    /// <summary>
    /// Called once a second through `InvokeRepeating`. Each counter stops once it requests a load.
    /// It restarts only when the matching load callback sets `isBeginCycle` or `isBeginGuildCycle`
    /// again, so no second request goes out while one is pending.
    /// </summary>
    void CycleCheckTime()
    {
        if (isBeginCycle)
        {
            loadCurrentTime++;
            if (loadCurrentTime == LoadDistance)
            {
                isBeginCycle = false;
                loadCurrentTime = 0;
                ServerChat.Instance.LoadChatInfo();
            }
        }

        if (isBeginGuildCycle)
        {
            loadCurrentGuildTime++;
            if (loadCurrentGuildTime == LoadDistance)
            {
                isBeginGuildCycle = false;
                loadCurrentGuildTime = 0;
                ServerChat.Instance.LoadGuildInfo();
            }
        }
    }
    #endregion
    #region Chat
    /// <summary>
    /// Binds pooled rows to the newest messages. With 30 messages, `needStart` is 19: rows 19..29
    /// are shown and recycling turns on. With 5 messages, rows 0..4 are shown and the grid sits at
    /// -450 + 120*5 = 150. `chatData` now refers to the server's own list instead of a copy.
    /// `bufferPool` must hold enough rows for every message shown.
    /// </summary>
    public override void Init()
    {
        chatData = ServerChat.Instance.list_Chat;
        int count = 0;
        int needStart = 0;

        // Building the list resets the lock state: the trigger is hidden, `bt_UnLock` is shown,
        // and `isLocked` is false.
        triggerObj.SetActive(false);
        bt_Lock.SetActive(false);
        bt_UnLock.SetActive(true);
        isLocked = false;

        if (chatData.Count >= maxListCount)
        {
            needStart = chatData.Count - maxListCount;
            needChatChange = true;
        }
        else
        {
            needChatChange = false;
        }
         
        for (int i = needStart; i < chatData.Count; i++)
        {
            GameUI_Ctrl_Chat tempChat = bufferPool[0];
            bufferPool.RemoveAt(0);
            tempChat.Init(chatData[i]);
            tempChat.index = i;
            // Rows are stacked downward from the grid origin, one `cellHeight` apart.
            tempChat.transform.localPosition = new Vector3(0 , -cellHeight * count, 0);
            tempChat.gameObject.SetActive(true);
            list_Chat.Add(tempChat);
            count++;
        }

        if (chatData.Count > maxListCount)
        {
            grid.localPosition = new Vector3(0, beginValue + cellHeight * 11, 0);
        }
        else
        {
            grid.localPosition = new Vector3(0, beginValue + cellHeight * chatData.Count, 0);
        }
    }

    /// <summary>
    /// The first reply builds the list, and later replies append `addCount` new messages. Either
    /// way, the poll countdown restarts from zero.
    /// </summary>
    void HandleloadChatInfoCallBack(int addCount)
    {
        if (chatData.Count == 0)
        {
            Init();
        }
        else
        {
            AddLoadChatData(addCount);
        } 

        isBeginCycle = true;
        loadCurrentTime = 0;
    }

    /// <summary>
    /// Text is passed through `ResetSensityiveKeyWords` first. Input made only of spaces is
    /// ignored, and so is a send during an append animation. Polling stops here; the send reply
    /// triggers a load, and that load's reply restarts polling.
    /// </summary>
    void ClickSendMessage()
    {
        string content = ClientRoleNameData.Instance.ResetSensityiveKeyWords(input.text);

        if (content.Replace(" ", string.Empty).Equals(string.Empty))
            return;

        if (!canSend)
            return;

        isBeginCycle = false;
        ServerChat.Instance.ChatSendMessage(content);
    }

    /// <summary>
    /// On a successful send, the input is cleared, the send cooldown starts, and chat is reloaded
    /// so the new message appears.
    /// </summary>
    void HandlechatSendMessageCallBack()
    {
        input.text = string.Empty;
        input.selected = false;
        StartCoroutine(BeginCountDown(SendDistance));
        ServerChat.Instance.LoadChatInfo();
    }

    /// <summary>
    /// Swaps `bt_Send` for `bt_Send_Hui` and shows the seconds left once per second. For example,
    /// 10 shows 10, 9 … 1 over ten seconds, and then the buttons are swapped back.
    /// </summary>
    IEnumerator BeginCountDown(int BeginTime)
    {
        bt_Send.SetActive(false);
        bt_Send_Hui.SetActive(true);

        while (BeginTime > 0)
        {
            label_CountDown.text = BeginTime.ToString();
            yield return new WaitForSeconds(1);
            BeginTime--;
        }

        bt_Send.SetActive(true);
        bt_Send_Hui.SetActive(false);
    }

    /// <summary>
    /// The old count is read before the reference is refreshed. If the view is full, its last row
    /// is not the previous last message, and recycling is on, the user is scrolled back. In that
    /// case the visible rows are only re-bound at their indexes, and new messages are not animated
    /// in.
    /// </summary>
    void AddLoadChatData(int addCount)
    {
        int oldChatDataCount = chatData.Count;
        chatData = ServerChat.Instance.list_Chat;
        if (addCount == 0)
            return;

        if (!(list_Chat.Count >= 11 && list_Chat[list_Chat.Count - 1].index != oldChatDataCount - 1 && needChatChange))
        {
            StartCoroutine(BeginAddNeedData(addCount));
        }
        else
        {
            for (int i = 0; i < list_Chat.Count; i++)
            {
                list_Chat[i].Init(chatData[list_Chat[i].index]);
            }
        }  
    }

    /// <summary>
    /// Predicate for list searches: it matches a message whose `messageId` equals `strTemp`.
    /// </summary>
    bool FindWithMessageId(ServerChatCtrl ctrl)
    {
        if (ctrl.messageId.Equals(strTemp))
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Appends the last `count` messages one at a time, 0.25 s apart, so 3 new messages take 0.75
    /// s. Each new row is taken from the pool if one is left; otherwise the top row is reused. The
    /// row is placed one cell below the current last row, and the grid moves up one cell. Recycling
    /// and sending are off until the loop ends.
    /// </summary>
    IEnumerator BeginAddNeedData(int count)
    {
        needChatChange = false;
        canSend = false;
        GameUI_Ctrl_Chat addChat;
        bool useBufferPool = false;
        int i = chatData.Count - count;
        while (i < chatData.Count)
        {
            useBufferPool = false;
            if (bufferPool.Count != 0)
            {
                useBufferPool = true;
                addChat = bufferPool[0];
                bufferPool.RemoveAt(0);
            }
            else
            {
                addChat = list_Chat[0];
                list_Chat.RemoveAt(0);
            }

            addChat.Init(chatData[i]);
            addChat.index = i;
            addChat.transform.localPosition = list_Chat[list_Chat.Count - 1].transform.localPosition + new Vector3(0, -cellHeight, 0);
            addChat.gameObject.SetActive(true);
            list_Chat.Add(addChat);
            grid.localPosition = grid.localPosition + new Vector3(0, cellHeight, 0);
            yield return new WaitForSeconds(0.25f);
            i++;
        }

        // Recycling turns back on once the list is long enough. The trigger is shown only while
        // unlocked.
        if (chatData.Count >= maxListCount)
        {
            needChatChange = true;
            if (!isLocked)
            {
                triggerObj.SetActive(true);
            }
        }
        canSend = true;
    }
    #endregion
    #region TableManagement
    /// <summary>
    /// The tabs are exclusive. Opening the chat or system tab stops the guild poll.
    /// </summary>
    private void ClickOpenChat()
    {
        isBeginGuildCycle = false;
        title_Chat.SetisChecked(true);
        title_System.SetisChecked(false);
        title_Union.SetisChecked(false);
        root_Chat.SetActive(true);
        root_System.SetActive(false);
        root_Guild.SetActive(false);
    }

    private void ClickOpenSystem()
    {
        isBeginGuildCycle = false;
        title_Chat.SetisChecked(false);
        title_System.SetisChecked(true);
        title_Union.SetisChecked(false);
        root_Chat.SetActive(false);
        root_System.SetActive(true);
        root_Guild.SetActive(false);

        // The system list is built only the first time the tab opens with no data. `systemData`
        // then refers to `GameHeart.ins.systemBoards`. Rows are 140 apart, and the newest entries
        // fill `list_System`.
        if (systemData.Count == 0)
        {
            systemData = GameHeart.ins.systemBoards;
            int count = 0;
            int needStart = 0;

            if (systemData.Count >= list_System.Count)
            {
                needStart = systemData.Count - list_System.Count;
                systemNeedChange = true;
            }
            else
            {
                systemNeedChange = false;
            }

            for (int i = needStart; i < systemData.Count; i++)
            {
                list_System[count].Init(systemData[i]);
                list_System[count].index = i;
                list_System[count].transform.localPosition = new Vector3(0, -140 * count, 0);
                list_System[count].gameObject.SetActive(true);
                count++;
            }

            if (systemData.Count > list_System.Count)
            {
                systemGrid.localPosition = new Vector3(0, beginValue + 140 * 8, 0);
            }
            else
            {
                systemGrid.localPosition = new Vector3(0, beginValue + 140 * systemData.Count, 0);
            }
        }
    }

    private void ClickOpenUnion()
    {
        title_Chat.SetisChecked(false);
        title_System.SetisChecked(false);
        title_Union.SetisChecked(true);
        root_Chat.SetActive(false);
        root_System.SetActive(false);
        root_Guild.SetActive(true);

        // A positive `TwoLoadGuildDistance` means guild data was loaded recently. In that case
        // polling resumes, and the cached list is drawn if this window has not drawn it yet.
        // Otherwise a load is requested, and its reply builds the list and starts polling.
        if (ServerChat.Instance.TwoLoadGuildDistance > 0)
        {
            isBeginGuildCycle = true;

            if (ServerChat.Instance.list_Guild.Count > 0 && guildData.Count == 0)
            {
                InitGuildUI();
            }
        }
        else
        {
            ServerChat.Instance.LoadGuildInfo();
            isBeginGuildCycle = false;
        }

        int timeDisfunction = ServerChat.Instance.TwoSendGuildDistance;

        if (timeDisfunction > 0)
        {
            StartCoroutine(BeginGuildCountDown(timeDisfunction));
        }
    }
    #endregion
    #region Update
    /// <summary>
    /// Recycling runs every frame, but only for the visible tab and only once its list is long
    /// enough.
    /// </summary>
    void Update()
    {
        if (needChatChange && root_Chat.activeSelf)
        {
            CheckChatPos();
        }
        if (systemNeedChange && root_System.activeSelf)
        {
            CheckSystemPos();
        }
        if (needGuildChange && root_Guild.activeSelf)
        {
            CheckGuildPos();
        }
    }

    /// <summary>
    /// The two offsets are summed, which gives twice the offset of the row block's midpoint from
    /// `triggerObj`. Below -`cellHeight`, the bottom row jumps 11 cells up and takes the previous
    /// message: a block of rows 19..29 becomes 18..28. Above `cellHeight`, the top row jumps to the
    /// bottom and takes the next message. This keeps `list_Chat` ordered top to bottom with
    /// consecutive indexes.
    /// </summary>
    public void CheckChatPos()
    {
        GameObject go1 = list_Chat[0].gameObject;
        GameObject go2 = list_Chat[maxListCount - 1].gameObject;

        float distanceGo1 = go1.transform.position.y - triggerObj.transform.position.y;
        float distanceGo2 = go2.transform.position.y - triggerObj.transform.position.y;

        float distance = distanceGo1 + distanceGo2;
        if (distance < -cellHeight)
        {
            if (!(Topest()))
            {
                list_Chat[maxListCount - 1].gameObject.transform.localPosition += new Vector3(0, cellHeight * 11, 0);
                GameUI_Ctrl_Chat chat = list_Chat[maxListCount - 1];
                list_Chat.RemoveAt(maxListCount - 1);
                list_Chat.Insert(0, chat);
                chat.index = chat.index - 11;
                chat.Init(chatData[chat.index]);
            }
        }
        else if (distance > cellHeight)
        {
            if (!(Butest()))
            {
                list_Chat[0].gameObject.transform.localPosition -= new Vector3(0, cellHeight * 11, 0);
                GameUI_Ctrl_Chat chat = list_Chat[0];
                list_Chat.RemoveAt(0);
                list_Chat.Add(chat);
                chat.index = chat.index + 11;
                chat.Init(chatData[chat.index]);
            }
        }
    }

    /// <summary>
    /// Stops upward recycling when the top row already shows the first message.
    /// </summary>
    public bool Topest()
    {
        if (list_Chat[0].index == 0)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Stops downward recycling when the bottom row already shows the last message.
    /// </summary>
    public bool Butest()
    {
        if (list_Chat[maxListCount - 1].index == chatData.Count - 1)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Does the same for the guild rows against `guildData`. The position is still measured from
    /// `triggerObj`.
    /// </summary>
    public void CheckGuildPos()
    {
        GameObject go1 = list_Guild[0].gameObject;
        GameObject go2 = list_Guild[maxListCount - 1].gameObject;

        float distanceGo1 = go1.transform.position.y - triggerObj.transform.position.y;
        float distanceGo2 = go2.transform.position.y - triggerObj.transform.position.y;

        float distance = distanceGo1 + distanceGo2;
        if (distance < -cellHeight)
        {
            if (!(GuildTopest()))
            {
                list_Guild[maxListCount - 1].gameObject.transform.localPosition += new Vector3(0, cellHeight * 11, 0);
                GameUI_Ctrl_Chat chat = list_Guild[maxListCount - 1];
                list_Guild.RemoveAt(maxListCount - 1);
                list_Guild.Insert(0, chat);
                chat.index = chat.index - 11;
                chat.Init(guildData[chat.index]);
            }
        }
        else if (distance > cellHeight)
        {
            if (!(GuildButest()))
            {
                list_Guild[0].gameObject.transform.localPosition -= new Vector3(0, cellHeight * 11, 0);
                GameUI_Ctrl_Chat chat = list_Guild[0];
                list_Guild.RemoveAt(0);
                list_Guild.Add(chat);
                chat.index = chat.index + 11;
                chat.Init(guildData[chat.index]);
            }
        }
    }

    public bool GuildTopest()
    {
        if (list_Guild[0].index == 0)
        {
            return true;
        }
        else
            return false;
    }

    public bool GuildButest()
    {
        if (list_Guild[maxListCount - 1].index == guildData.Count - 1)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Does the same for the system list, which has 9 rows spaced 140 apart. The bottom row is
    /// `list_System[8]`, and a row jumps 140*9 when it moves.
    /// </summary>
    public void CheckSystemPos()
    {
        GameObject go1 = list_System[0].gameObject;
        GameObject go2 = list_System[8].gameObject;

        float distanceGo1 = go1.transform.position.y - triggerObj.transform.position.y;
        float distanceGo2 = go2.transform.position.y - triggerObj.transform.position.y;

        float distance = distanceGo1 + distanceGo2;
        if (distance < -140)
        {
            if (!(SystemTopest()))
            {
                list_System[8].gameObject.transform.localPosition += new Vector3(0, 140 * 9, 0);
                GameUI_Ctrl_ChatSystem chat = list_System[8];
                list_System.RemoveAt(8);
                list_System.Insert(0, chat);
                chat.index = chat.index - 9;
                chat.Init(systemData[chat.index]);
            }
        }
        else if (distance > 140)
        {
            if (!(SystemButest()))
            {
                list_System[0].gameObject.transform.localPosition -= new Vector3(0, 140 * 9, 0);
                GameUI_Ctrl_ChatSystem chat = list_System[0];
                list_System.RemoveAt(0);
                list_System.Add(chat);
                chat.index = chat.index + 9;
                chat.Init(systemData[chat.index]);
            }
        }
    }

    public bool SystemTopest()
    {
        if (list_System[0].index == 0)
        {
            return true;
        }
        else
            return false;
    }

    public bool SystemButest()
    {
        if (list_System[8].index == systemData.Count - 1)
        {
            return true;
        }
        else
            return false;
    }
    #endregion
    #region FriendUI
    public void SearchPlayer(string playerName)
    {
        // The handler is attached per search and removes itself on the first reply. At most one
        // subscription is kept.
        ServerFriend.Instance.serverSearchFriendOKCallBack -= HandleserverSearchFriendOKCallBack;
        ServerFriend.Instance.serverSearchFriendOKCallBack += HandleserverSearchFriendOKCallBack;
        ServerFriend.Instance.SearchFriend(playerName);
    }

    /// <summary>
    /// The player id is saved for `ClickRequestFriend`. Adding is offered only if the player is
    /// neither a friend nor already in `dic_Friends_Request`. The icon is loaded by name as
    /// `roleType` + "_Icon", and `gender` 0 picks the "nv" sprite while any other value picks
    /// "nan".
    /// </summary>
    void HandleserverSearchFriendOKCallBack(ServerFriendCtrl ctrl)
    {
        ServerFriend.Instance.serverSearchFriendOKCallBack -= HandleserverSearchFriendOKCallBack;

        bool canAdd = true;
        frienfId = ctrl.playerId;
        if (ServerFriend.Instance.dic_Friends.ContainsKey(ctrl.playerId) || ServerFriend.Instance.dic_Friends_Request.ContainsKey(ctrl.playerId))
        {
            canAdd = false;
        }
        
        if (canAdd)
        {
            bt_AddFriend.SetActive(true);
            bt_AddFriendHui.SetActive(false);
        }
        else
        {
            bt_AddFriend.SetActive(false);
            bt_AddFriendHui.SetActive(true);
        }

        label_FriendName.text = ctrl.name;
        label_FriendSignature.text = ctrl.signature;
        tx_FriendIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType.ToString()+"_Icon");
        sprite_FriendSex.spriteName = ctrl.gender == 0 ? "nv" : "nan";
        sprite_FriendSex.MakePixelPerfect();

        root_SearchFriend.SetActive(true);
    }

    void CloseSearchFriendRoot()
    {
        root_SearchFriend.SetActive(false);
    }

    /// <summary>
    /// Sends a friend request for the last search result. The handler is removed before it is
    /// added, so repeated clicks leave only one subscription.
    /// </summary>
    void ClickRequestFriend()
    {
        ServerFriend.Instance.AddFriend(frienfId);
        ServerFriend.Instance.serverAddFriendOKCallBack -= HandleserverAddFriendOKCallBack;
        ServerFriend.Instance.serverAddFriendOKCallBack += HandleserverAddFriendOKCallBack;
    }

    /// <summary>
    /// After a request succeeds, the add button is greyed out so the same player is not asked
    /// twice, and a `SHOW` confirm with `LANG_154` is displayed.
    /// </summary>
    void HandleserverAddFriendOKCallBack(int roleId)
    {
        ServerFriend.Instance.serverAddFriendOKCallBack -= HandleserverAddFriendOKCallBack;
        bt_AddFriend.SetActive(false);
        bt_AddFriendHui.SetActive(true);
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_154));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
    #endregion
    /// <summary>
    /// Does nothing until recycling is on. It shows `bt_Lock` and `triggerObj` and leaves
    /// `isLocked` false.
    /// </summary>
    void ClickLock()
    {
        if (!needChatChange)
            return;

        bt_Lock.SetActive(true);
        bt_UnLock.SetActive(false);
        isLocked = false;
        triggerObj.SetActive(true);
    }

    /// <summary>
    /// Blocked while an append animation runs. Sets `isLocked`. If the view is not at the newest
    /// message, the first 11 rows are rebound to the newest 11 messages and the grid is reset the
    /// way `Init` sets it. The `SpringPanel` is then disabled so it cannot pull the panel back over
    /// the reset position and clip.
    /// </summary>
    void ClickUnLock()
    {
        if (!canSend)
            return;

        bt_Lock.SetActive(false);
        bt_UnLock.SetActive(true);
        isLocked = true;
        if (chatData.Count >= maxListCount)
        {
            triggerObj.SetActive(false);
            if (list_Chat[maxListCount - 1].index != chatData.Count - 1)
            {
                int count = 0;
                int needStart = 0;
                needStart = chatData.Count - maxListCount;

                for (int i = needStart; i < chatData.Count; i++)
                {
                    list_Chat[count].index = i;
                    list_Chat[count].Init(chatData[i]);
                    list_Chat[count].transform.localPosition = new Vector3(0, -cellHeight * count, 0);
                    count++;
                }
                grid.localPosition = new Vector3(0, beginValue + cellHeight * 11, 0);

                SpringPanel panel_temp = panel.GetComponent<SpringPanel>();
                if (panel_temp != null && panel_temp.enabled)
                {
                    panel_temp.enabled = false;
                }
                panel.transform.localPosition = Vector3.zero;
                panel.clipRange = new Vector4(panel.clipRange.x, -27, panel.clipRange.z, panel.clipRange.w);
            }
        }
    }
    #region Guild
    /// <summary>
    /// Works like `ClickSendMessage`, but for the guild channel. It shares the `canSend` gate with
    /// chat.
    /// </summary>
    void ClickSendGuildMessage()
    {
        string content = ClientRoleNameData.Instance.ResetSensityiveKeyWords(input_Guild.text);

        if (content.Replace(" ", string.Empty).Equals(string.Empty))
            return;

        if (!canSend)
            return;

        isBeginGuildCycle = false;
        ServerChat.Instance.GuildSendMessage(content);
    }

    void HandleguildSendMessageCallBack()
    {
        input_Guild.text = string.Empty;
        input_Guild.selected = false;
        StartCoroutine(BeginGuildCountDown(SendDistance));
        ServerChat.Instance.LoadGuildInfo();
    }

    IEnumerator BeginGuildCountDown(int BeginTime)
    {
        bt_Send_Guild.SetActive(false);
        bt_Send_Hui_Guild.SetActive(true);

        while (BeginTime > 0)
        {
            label_GuildCountDown.text = BeginTime.ToString();
            yield return new WaitForSeconds(1);
            BeginTime--;
        }

        bt_Send_Guild.SetActive(true);
        bt_Send_Hui_Guild.SetActive(false);
    }

    /// <summary>
    /// Works like `HandleloadChatInfoCallBack`: an empty `guildData` means the list has not been
    /// built yet.
    /// </summary>
    void HandleloadGuildInfoCallBack(int addCount)
    {
        if (guildData.Count == 0)
        {
            InitGuildUI();
        }
        else
        {
            AddLoadGuildData(addCount);
        }

        isBeginGuildCycle = true;
        loadCurrentGuildTime = 0;
    }

    /// <summary>
    /// Works like `Init` for guild rows, with one extra step: `guildTriggerObj` is shown only when
    /// the list holds 11 or more messages.
    /// </summary>
    void InitGuildUI()
    {

        guildData = ServerChat.Instance.list_Guild;
        int count = 0;
        int needStart = 0;

        if (guildData.Count >= maxListCount)
        {
            needStart = guildData.Count - maxListCount;
            needGuildChange = true;
            guildTriggerObj.SetActive(true);
        }
        else
        {
            needGuildChange = false;
            guildTriggerObj.SetActive(false);
        }

        for (int i = needStart; i < guildData.Count; i++)
        {
            GameUI_Ctrl_Chat tempChat = bufferPool_Guild[0];
            bufferPool_Guild.RemoveAt(0);
            tempChat.Init(guildData[i]);
            tempChat.index = i;
            tempChat.transform.localPosition = new Vector3(0, -cellHeight * count, 0);
            tempChat.gameObject.SetActive(true);
            list_Guild.Add(tempChat);
            count++;
        }

        if (guildData.Count > maxListCount)
        {
            grid_Guild.localPosition = new Vector3(0, beginValue + cellHeight * 11, 0);
        }
        else
        {
            grid_Guild.localPosition = new Vector3(0, beginValue + cellHeight * guildData.Count, 0);
        }
    }

    /// <summary>
    /// Uses the same scrolled-back check as `AddLoadChatData`, applied to the guild rows.
    /// </summary>
    void AddLoadGuildData(int addCount)
    {
        int oldChatDataCount = guildData.Count;
        guildData = ServerChat.Instance.list_Guild;
        if (addCount == 0)
            return;

        if (!(list_Guild.Count >= 11 && list_Guild[list_Guild.Count - 1].index != oldChatDataCount - 1 && needGuildChange))
        {
            StartCoroutine(BeginAddGuildNeedData(addCount));
        }
        else
        {
            for (int i = 0; i < list_Guild.Count; i++)
            {
                list_Guild[i].Init(guildData[list_Guild[i].index]);
            }
        }

    }

    /// <summary>
    /// Works like `BeginAddNeedData` for guild rows. It also clears `canSend`, so chat sends are
    /// blocked too while it runs.
    /// </summary>
    IEnumerator BeginAddGuildNeedData(int count)
    {
        needGuildChange = false;
        canSend = false;
        GameUI_Ctrl_Chat addChat;
        bool useBufferPool = false;
        int i = guildData.Count - count;
        while (i < guildData.Count)
        {
            useBufferPool = false;
            if (bufferPool_Guild.Count != 0)
            {
                useBufferPool = true;
                addChat = bufferPool_Guild[0];
                bufferPool_Guild.RemoveAt(0);
            }
            else
            {
                addChat = list_Guild[0];
                list_Guild.RemoveAt(0);
            }

            addChat.Init(guildData[i]);
            addChat.index = i;
            addChat.transform.localPosition = list_Guild[list_Guild.Count - 1].transform.localPosition + new Vector3(0, -cellHeight, 0);
            addChat.gameObject.SetActive(true);
            list_Guild.Add(addChat);
            grid_Guild.localPosition = grid_Guild.localPosition + new Vector3(0, cellHeight, 0);
            yield return new WaitForSeconds(0.25f);
            i++;
        }

        // Unlike `InitGuildUI`, this re-enables recycling but hides `guildTriggerObj`.
        if (guildData.Count >= maxListCount)
        {
            needGuildChange = true;
            guildTriggerObj.SetActive(false);
        }
        canSend = true;
    }
    #endregion
}
