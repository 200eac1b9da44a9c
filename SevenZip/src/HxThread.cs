/*
 * Scene-wide singleton component that runs every callback hooked through HookToPrimary in its
 * Update, in the order hooked. In LateUpdate it sets HxSingleton<HxIO>.Ins.IsEmergency from the
 * keyboard: key 0 turns it on, key 9 turns it off. Hooked callbacks stay in the list, since the
 * class has no method that removes them.
 */
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class HxThread : HxSingleMono<HxThread>
{
    // 代理
    public delegate void PROC();  

    // Update
    private List<PROC> PrimaryProc = new List<PROC>();
    // LateUpdate
    private List<PROC> SecondaryProc = new List<PROC>();
    // FixedUpdate
    private List<PROC> ThirdlyProc = new List<PROC>();

    private void Awake()
    {
    }

    private void Update()
    {
        // Count is read on every pass, so a callback hooked during this loop runs in the same
        // frame.
        for (int i = 0; i < PrimaryProc.Count; i++)
        {
            PROC Cur = PrimaryProc[i];
            Cur();
        }
    }

    // LateUpdate
    private void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            HxSingleton<HxIO>.Ins.IsEmergency = true;
        }

        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            HxSingleton<HxIO>.Ins.IsEmergency = false;
        }
    }

    // FixedUpdate
    private void FixedUpdate()
    {
    }

    /// <summary>
    /// 绑定至Primary
    /// </summary>
    /// <param name="func"></param>
    public void HookToPrimary(PROC func)
    {
        PrimaryProc.Add(func);
    }
}
