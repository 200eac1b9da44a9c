/*
 * Queues callbacks in order and runs one per Go call: Add appends, Jump puts a callback at the
 * front, and Go removes the head and invokes it, returning false once the queue is empty. Example:
 * Add(a), Add(b), Jump(c) makes successive Go calls run c, a, b and then return false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 探针 事件初值感测器
/// 区别于 事件响应 
/// 探针侧重延迟执行，强制执行
/// 初值： Zero，事前值
/// </summary>
public class Probe
{
    public delegate void Msg();

    private List<CallBack> Message = new List<CallBack>();
    /// <summary>
    /// Last entry taken by Go, or null after a Go on an empty queue.
    /// </summary>
    private CallBack CurrentMsg;

    public class CallBack
    {
        public bool Once;           // 只回调一次
        public Msg Call;            // 回调函数
    }

    /// <summary>
    /// 清除整个请求
    /// </summary>
    public void Clear()
    {
        Message.Clear();
    }

    /// <summary>
    /// 添加新的请求
    /// </summary>
    public void Add(Msg call)
    {
        CallBack msg = new CallBack();
        msg.Call = call;
        Message.Add(msg);
    }

    /// <summary>
    /// 跳队，提前响应
    /// </summary>
    public void Jump(Msg call)
    {
        CallBack msg = new CallBack();
        msg.Call = call;
        Message.Insert(0, msg);
    }

    /// <summary>
    /// 推动探针执行实际命令
    /// </summary>
    /// <returns>队列为空，返回false</returns>
    public bool Go()
    {
        // The entry leaves the queue before it runs, so a callback that calls Go or Clear sees the
        // queue without itself.
        CurrentMsg = NextMsg();
        if (CurrentMsg != null)
        {
            CurrentMsg.Call();
            return true;
        }
        return false;
    }

    private CallBack NextMsg()
    {
        CallBack msg = null;
        if (Message.Count > 0)
        {
            msg = Message[0];
            Message.RemoveAt(0);
        }

        return msg;
    }

}
