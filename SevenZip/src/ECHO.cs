using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 信息回调 对 通知 的 回应 
/// </summary>
public class Echo
{
    public delegate void Msg();

    public class CallBack
    {
        public float Delay;         // 延迟时间
        public bool Once;           // 只回调一次
        public Msg Call;            // 回调函数
    }

    //相应级别
    public enum THREAD : int
    {
        /// <summary>
        /// 单线程
        /// </summary>
        Single = 0,
    }

    private THREAD Mode;

    private List<CallBack> Message = new List<CallBack>();
    private bool Key = true;
    private float mTime = 0;
    public bool Pause;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="mode"></param>
    public Echo(THREAD mode)
    {
        Mode = mode;
    }

    /// <summary>
    /// 添加新的请求
    /// </summary>
    public void Add(Msg call, params float[] delay)
    {
        CallBack msg = new CallBack();
        msg.Call = call;

        if (delay.Length > 0)
        {
            msg.Delay = delay[0];
        }
        else
        {
            msg.Delay = 0;
        }
        Message.Add(msg);
    }

    /// <summary>
    /// 清除整个请求
    /// </summary>
    public void Clear()
    {
        Message.Clear();
    }

    /// <summary>
    /// 读取请求
    /// </summary>
    public void Read()
    {
        // While locked the head delay is frozen.
        if (Key)
        {
            SearchEvn();
        }
    }

    /// <summary>
    /// 上锁
    /// </summary>
    public void Lock()
    {
        this.Key = false;
    }

    /// <summary>
    /// 开锁
    /// </summary>
    public void Unlock()
    {
        this.Key = true;
    }

    /// <summary>
    /// 搜索请求
    /// </summary>
    private bool SearchEvn()
    {
        switch (Mode)
        {
            case THREAD.Single:
                if (Message.Count > 0)
                {
                    // Only the head entry counts down, so delays add up in order: 1 and 2 fire at
                    // 1s and 3s.
                    Message[0].Delay -= Time.deltaTime;
                    if (Message[0].Delay <= 0)
                    {
                        // The call runs before removal, so a callback that calls Clear or Next
                        // changes the queue first; only this head entry is removed afterwards.
                        CallBack head = Message[0];
                        head.Call();
                        Message.Remove(head);
                    }
                }
                else
                {
                    return false;
                }
                break;
        }
        return true;
    }

    /// <summary>
    /// 提前搜索当前队列
    /// </summary>
    public void Next()
    {
        if (Message.Count > 0)
        {
            // Drops the head without calling it.
            Message.RemoveAt(0);
            Pause = false;
        }
    }
    public void CallNow()
    {
        if (Message.Count > 0)
        {
            // Runs the head at once, ignoring its remaining delay.
            CallBack head = Message[0];
            head.Call();
            Message.Remove(head);
        }
    }

}
