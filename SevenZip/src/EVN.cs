/*
 * Holds one callback and fires it on Go: after TempLink it fires once and is then dropped, after
 * AwayLink it fires on every Go until relinked. Each link call replaces both the previous target
 * and the mode.
 */
using UnityEngine;


/// <summary>
/// 事件处理系统
/// </summary>
public class Evn
{
    public delegate void Call();

    public bool Have;

    private enum MODE : int
    {
        /// <summary>
        /// 临时链接
        /// </summary>
        Temp = 0,
        /// <summary>
        /// 永久链接
        /// </summary>
        Away = 1
    }

    private Call Target;

    private MODE mode = MODE.Away;

    public void AwayLink(Call call)
    {
        this.Target = call;
        this.mode = MODE.Away;
    }
    public void TempLink(Call call)
    {
        this.Target = call;
        this.mode = MODE.Temp;
    }

    /// <summary>
    /// 开始调用链接上的函数
    /// </summary>
    public void Go()
    {
        switch (mode)
        {
            // Target is cleared after the call, so a TempLink made inside the callback itself is
            // dropped at once.
            case MODE.Temp:
                if (Target != null)
                {
                    Target();
                    Target = null;
                }
                break;
            case MODE.Away:
                if (Target != null)
                {
                    Target();
                }
                break;
        }
    }
}
