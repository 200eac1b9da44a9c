/*
 * Runs a one-line chat ticker on two labels. New messages from ServerChat are formatted into a
 * local queue, and each one rolls in as the shown label slides up and the other slides up from
 * below. It reloads chat on enable and, while GameUI_Chat.Ins is null, schedules further reloads
 * through the WaitForLoadChat coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class GameUI_Con_Chat : GameUIConbase
{
    public static GameUI_Con_Chat Ins;
    public UILabel label_1;
    public UILabel label_2;
    Transform current;
    Transform next;

    
    bool isRolling;
    /// <summary>
    /// Offsets for the roll: the outgoing label ends 45 units up and the incoming one starts 45
    /// units down.
    /// </summary>
    Vector3 up = new Vector3(0, 45, 0);
    Vector3 down = new Vector3(0, -45, 0);
    float currentTime;
    private string templatePlayer = "[ffff00]【{0}】[-] {1}";

    List<string> list_Chat;
    /// <summary>
    /// Stays true from the moment a message is taken until the queue is found empty, so a new load
    /// does not start a second roll.
    /// </summary>
    bool canNeedBegin = false;

    void Awake()
    {
        Ins = this;
        list_Chat = new List<string>();
        ServerChat.Instance.loadChatInfoCallBack += HandleloadChatInfoCallBack;
    }

    void OnDestroy()
    {
        ServerChat.Instance.loadChatInfoCallBack -= HandleloadChatInfoCallBack;
    } 

    private void OnEnable()
    {
        ServerChat.Instance.LoadChatInfo();
    }
    private void OnDisable()
    {
        // Stopping by name works because every start of this coroutine uses its string name.
        StopCoroutine("WaitForLoadChat");
    }
    public override GameObject InstanceUIObj()
    {
        StopCoroutine("WaitForLoadChat");
        return base.InstanceUIObj();
    }
 

    void Start()
    {
        current = label_1.transform;
        next = label_2.transform;
        int count = ServerChat.Instance.list_Chat.Count;
        if (count > 0)
        {
            // Shows the newest stored message first.
            label_1.text = string.Format(templatePlayer, ServerChat.Instance.list_Chat[count - 1].name, ServerChat.Instance.list_Chat[count - 1].content);
        }       
        current.transform.localPosition = Vector3.zero;
    }

    void Update()
    {
        if (isRolling)
        {
            // The factor of 0.5 makes one roll last two seconds.
            currentTime += Time.deltaTime * 0.5f;
            current.transform.localPosition = Vector3.Lerp(Vector3.zero, up, currentTime);
            next.transform.localPosition = Vector3.Lerp(down, Vector3.zero, currentTime);
            if (currentTime >= 1.0f)
            {
                OnceOver();
            }
        }
    }
    void OnceOver()
    {
        isRolling = false;
        currentTime = 0;
        var temp = current;
        current = next;       
        next = temp;
        // Swaps the roles so the label now in view is the next one moved out, then pauses 1.5
        // seconds.
        Invoke("BeginMove", 1.5f);
    }

    void BeginMove()
    {      
        if (list_Chat.Count>0)
        {
            currentTime = 0;
            next.GetComponent<UILabel>().text = list_Chat[0];
            list_Chat.RemoveAt(0);
            canNeedBegin = true;
            isRolling = true;
        }
        else
        {
            canNeedBegin = false;
        }
        
    }

    void HandleloadChatInfoCallBack(int addCount)
    {
      
        if (addCount== 0)
        {
            if (GameUI_Chat.Ins == null)
            {
                StartCoroutine("WaitForLoadChat");
            }
            return;
        }
        int count = ServerChat.Instance.list_Chat.Count;
        // New entries sit at the tail: with 10 stored and 3 added, indices 7 to 9 are queued.
        for (int i = count-addCount; i < count; i++)
        {
            list_Chat.Add(string.Format(templatePlayer, ServerChat.Instance.list_Chat[i].name, ServerChat.Instance.list_Chat[i].content));
        }
        if (!canNeedBegin)
        {
            BeginMove();
        }
        if (GameUI_Chat.Ins == null)
        {
            StartCoroutine("WaitForLoadChat");
        }
    }
   


    IEnumerator WaitForLoadChat()
    {
        int waitTime = 30;
        if (ServerChat.Instance.TwoLoadDistance > 0)
            waitTime =30 - (15 - ServerChat.Instance.TwoLoadDistance);
        yield return new WaitForSeconds(waitTime);
          ServerChat.Instance.LoadChatInfo();      
    }
    public void BeginWaitForLoadChat()
    {
        StartCoroutine("WaitForLoadChat");
    }
    
}
