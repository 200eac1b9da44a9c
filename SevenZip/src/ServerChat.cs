/*
 * Keeps world and guild chat for the client as a lazily built singleton and talks to the server
 * through GameChatHeart and ServerHelper. Load calls hand encrypted channel keys to the network
 * layer. The matching handlers replace list_Chat or list_Guild with the server's list, work out
 * how many messages are new, start a reload cooldown and raise the load event. Send calls build an
 * avatar-vip-name-text string and encrypt every argument; their handlers start a send cooldown and
 * raise the send event. The four Two*Distance properties turn those cooldown timestamps into
 * seconds left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ServerChat
{
    private static ServerChat instance;

    /// <summary>
    /// Latest world-chat messages exactly as the server last returned them; LoadChatInfoHandler
    /// replaces the whole list rather than merging.
    /// </summary>
    public List<ServerChatCtrl> list_Chat;

    public List<ServerChatCtrl> list_Guild;

    public event LoadChatInfoCallBack loadChatInfoCallBack;

    public event ChatSendMessageCallBack chatSendMessageCallBack;

    public event LoadGuildInfoCallBack loadGuildInfoCallBack;

    public event GuildSendMessageCallBack guildSendMessageCallBack;

    /// <summary>
    /// Channel key made of the server prefix joined to the saved ServerIndex preference; set by
    /// InitData and encrypted before each request.
    /// </summary>
    private string serverIndex;

    private ServerChat()
    {

    }

    public static ServerChat Instance
    {
        get
        {
            // The first access also runs InitData, so the lists and the channel key exist before
            // any load or send goes through Instance.
            if (instance == null)
            {
                instance = new ServerChat();
                instance.InitData();
            }
            return instance;
        }
    }

    private const string m_strServerHead = "mAg1c_";

    private const string m_strGuildHead = "gU1Ld_";

    private const float m_SendDistance = 10;

    private const int m_iMaxListCount = 30;

    /// <summary>
    /// 距下次可发送消息的秒数
    /// </summary>
    public int TwoSendDistance
    {
        get
        {
            // Counts down to the timestamp ChatSendMessageHandler sets ten seconds after a send
            // reply. A positive value means the cooldown is still running, truncated toward zero,
            // e.g. 7.8 seconds left reads 7.
            return (int)sendMessageTime.Subtract(System.DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// 距下次可加载消息的秒数
    /// </summary>
    public int TwoLoadDistance
    {
        get
        {
            // Same countdown against loadMessageTime, which each chat load reply pushes fifteen
            // seconds ahead.
            return (int)loadMessageTime.Subtract(System.DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// 距下次可发送公会消息的秒数
    /// </summary>
    public int TwoSendGuildDistance
    {
        get
        {
            return (int)sendGuildMessageTime.Subtract(System.DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// 距下次可加载公会消息的秒数
    /// </summary>
    public int TwoLoadGuildDistance
    {
        get
        {
            return (int)loadGuildMessageTime.Subtract(System.DateTime.Now).TotalSeconds;
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // PlayerPrefs.GetInt returns 0 when ServerIndex was never saved, so the key then ends in
        // 0. Calling InitData again also empties both lists.
        serverIndex = m_strServerHead + PlayerPrefs.GetInt("ServerIndex");
        list_Chat = new List<ServerChatCtrl>();
        list_Guild = new List<ServerChatCtrl>();
    }

    /// <summary>
    /// 获取消息
    /// </summary>
    public void LoadChatInfo()
    {
        // Only the encrypted channel key is sent. LoadChatInfoHandler is public and takes the raw
        // JSON text rather than a Response, unlike the guild handler.
        GameChatHeart.ins.LoadChat(DESEncryptToJava(serverIndex));
    }

    /// <summary>
    /// 获取消息返回接口
    /// </summary>
    /// <param name="val"></param>
    public void LoadChatInfoHandler(string val)
    {
        // The reload cooldown starts before parsing, so even an empty reply blocks the next load
        // for fifteen seconds.
        loadMessageTime = System.DateTime.Now.AddSeconds(15);

        List<ServerChatCtrl> loadList = JsonUtil.DeserializeObject<List<ServerChatCtrl>>(val);
        // On an empty reply the old list is kept and listeners are told zero messages are new.
        if (loadList.Count == 0)
        {
            if (loadChatInfoCallBack != null)
            {
                loadChatInfoCallBack.Invoke(0);
            }
            return;
        }

        // strTemp must be set before FindIndex, because FindWithMessageId reads it instead of
        // taking the id as a parameter.
        strTemp = loadList[0].messageId;
        int firstIndex = list_Chat.FindIndex(FindWithMessageId);
        int addCount = 0;
        // Finding the new head in the old list gives the new-message count. If the head is
        // unchanged at index 0, the list only grew, e.g. old 20 and new 23 gives 3. If it is not
        // found, every loaded message counts, e.g. 30. If it is found at k, k old entries scrolled
        // off the front, e.g. head at old index 4 gives 4.
        if (firstIndex == 0)
        {
            addCount = loadList.Count - list_Chat.Count;
        } else if (firstIndex == -1)
        {
            addCount = loadList.Count;
        } else
        {
            addCount = firstIndex;
        }

        // The list is swapped in only after the count is taken, because the count needs the
        // previous list.
        list_Chat = loadList;
        if (loadChatInfoCallBack != null)
        {
            loadChatInfoCallBack.Invoke(addCount);
        }
    }

    private string strTemp;

    /// <summary>
    /// Predicate for List.FindIndex that matches against the shared strTemp id.
    /// </summary>
    private bool FindWithMessageId (ServerChatCtrl ctrl)
    {
        if (ctrl.messageId.Equals(strTemp))
        {
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="message"></param>
    public void ChatSendMessage(string message)
    {
        tempSendMessage = message;
        // ASCII hyphens in the text become full-width ones, so the hyphens added below stay the
        // only field separators. For example, text a-b from avatar 3, VIP 2 and player Name is
        // sent as 3-2-Name-a－b.
        string sss = message.Replace("-", "－");
        sss = GamePlayer.Instance.data.avatar.ToString() + "-" + GamePlayer.Instance.data.vipLevel.ToString() + "-" + GamePlayer.Instance.data.playerName + "-" + sss;
        // Both the channel key and the composed text go through DESEncryptToJava before
        // ServerHelper sends them.
        ServerHelper.Instance.ChatSendMessage(DESEncryptToJava(serverIndex), DESEncryptToJava(sss), ChatSendMessageHandler);
    }

    private string tempSendMessage = string.Empty;

    /// <summary>
    /// 发送消息返回接口
    /// </summary>
    /// <param name="res"></param>
    private void ChatSendMessageHandler(Response res)
    {
        // Starts the ten-second send cooldown read by TwoSendDistance, then notifies listeners.
        sendMessageTime = System.DateTime.Now.AddSeconds(10);

        if (chatSendMessageCallBack != null)
        {
            chatSendMessageCallBack.Invoke();
        }
    }

    /// <summary>
    /// 获取公会消息
    /// </summary>
    public void LoadGuildInfo()
    {
        // The guild channel is the guild prefix joined to the current guild id, so ServerGuild
        // must already hold MyGuildInfo; both keys are encrypted.
        ServerHelper.Instance.LoadGuildInfo(DESEncryptToJava(serverIndex), DESEncryptToJava(m_strGuildHead + ServerGuild.Instance.MyGuildInfo.guildId), LoadGuildInfoHandler);
    }

    /// <summary>
    /// 获取公会消息返回接口
    /// </summary>
    /// <param name="res"></param>
    private void LoadGuildInfoHandler(Response res)
    {
        // Mirrors LoadChatInfoHandler for list_Guild. It uses its own id holder strTempGuild and
        // its own predicate, so chat and guild replies never share the search id.
        loadGuildMessageTime = System.DateTime.Now.AddSeconds(15);

        List<ServerChatCtrl> loadList = JsonUtil.DeserializeObject<List<ServerChatCtrl>>(res.value);
        if (loadList.Count == 0)
        {
            if (loadGuildInfoCallBack != null)
            {
                loadGuildInfoCallBack.Invoke(0);
            }
            return;
        }

        strTempGuild = loadList[0].messageId;
        int firstIndex = list_Guild.FindIndex(FindWithGuildMessageId);
        int addCount = 0;
        if (firstIndex == 0)
        {
            addCount = loadList.Count - list_Guild.Count;
        }
        else if (firstIndex == -1)
        {
            addCount = loadList.Count;
        }
        else
        {
            addCount = firstIndex;
        }

        list_Guild = loadList;
        if (loadGuildInfoCallBack != null)
        {
            loadGuildInfoCallBack.Invoke(addCount);
        }
    }

    private string strTempGuild;

    private bool FindWithGuildMessageId(ServerChatCtrl ctrl)
    {
        if (ctrl.messageId.Equals(strTempGuild))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 发送公会消息
    /// </summary>
    /// <param name="message"></param>
    public void GuildSendMessage(string message)
    {
        tempSendMessage = message;
        // Same hyphen escaping and avatar-vip-name-text layout as ChatSendMessage, sent with the
        // encrypted guild channel as an extra argument.
        string sss = message.Replace("-", "－");
        sss = GamePlayer.Instance.data.avatar.ToString() + "-" + GamePlayer.Instance.data.vipLevel.ToString() + "-" + GamePlayer.Instance.data.playerName + "-" + sss;
        ServerHelper.Instance.SendGuildMessage(DESEncryptToJava(serverIndex), DESEncryptToJava(m_strGuildHead + ServerGuild.Instance.MyGuildInfo.guildId), DESEncryptToJava(sss), GuildSendMessageHandler);
    }

    /// <summary>
    /// 发送公会消息返回接口
    /// </summary>
    /// <param name="res"></param>
    private void GuildSendMessageHandler(Response res)
    {
        sendGuildMessageTime = System.DateTime.Now.AddSeconds(10);

        if (guildSendMessageCallBack != null)
        {
            guildSendMessageCallBack.Invoke();
        }
    }

    #region 方法

    private DateTime sendMessageTime;

    private DateTime loadMessageTime;

    private DateTime sendGuildMessageTime;

    private DateTime loadGuildMessageTime;

    #region private

    /// <summary>
    /// Encrypts through the helper's fixed-key call, then maps '+', '/' and '=' to '-', '_' and
    /// '.', so the result carries none of those three characters.
    /// </summary>
    private string DESEncryptToJava(string p_strInput)
    {
        string strOutput = PELTERIA_Helper.DesEncryptFixKey(p_strInput);
        strOutput = strOutput.Replace("+", "-");
        strOutput = strOutput.Replace("/", "_");
        strOutput = strOutput.Replace("=", ".");
        return strOutput;
    }

    #endregion

    #endregion

    #region 消息

    public delegate void ChatSendMessageCallBack();

    public delegate void GuildSendMessageCallBack();

    /// <summary>
    /// addCount is the new-message count worked out in the load handlers, or 0 for an empty reply.
    /// </summary>
    public delegate void LoadChatInfoCallBack(int addCount);

    public delegate void LoadGuildInfoCallBack(int addCount);

    #endregion
}
