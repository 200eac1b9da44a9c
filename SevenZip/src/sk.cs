/*
 * Base component for a skill's presentation. skDt.Online calls Online, which stores the data and
 * the caster's monster and hands this component to every cmd. A subclass Run then calls CmdReady
 * to queue each cmd's Go on ProbSystem in array order, and Next to step through that queue. When
 * ProbSystem.Go reports false, the sequence counts as done and WhenOverCall fires. Update polls
 * EchoSystem every frame, and because of ExecuteInEditMode it does so in the editor as well.
 */
using System;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class sk : MonoBehaviour
{
    #region 資料
    public TYPE type = TYPE.ABILITY;
    /// <summary>
    /// 動作
    /// </summary>
    public cmd[] cmds = null;
    /// <summary>
    /// 目前技能
    /// </summary>
    public skDt CurrentDt = null;
    private Monster mon = null;

    public string SkName = string.Empty;
    /// <summary>
    /// 觸發前的延遲,可以用來控制傷害數跳動
    /// </summary>
    public float OnTriggerDelay = 0.5f;
    /// <summary>
    /// 回音系統
    /// </summary>
    public Echo EchoSystem = new Echo(Echo.THREAD.Single);
    /// <summary>
    /// 分機系統
    /// </summary>
    public Probe ProbSystem = new Probe();
    public Evn WhenOverCall = new Evn();
    public Monster CurrentMon
    {
        get
        {
            return mon;
        }
        set
        {
            mon = value;
        }
    }
    #endregion
    #region 系統

    private void Start()
    {
        SkName = gameObject.name;
    }

    private void Update()
    {
        EchoSystem.Read();
    }


    public virtual void Online(skDt dt)
    {
        CurrentDt = dt;
        CurrentMon = dt.SKCaster.SHELL;
        // This has to run before CmdReady, so each cmd already points back to this skill when its
        // Go is queued.
        for (int i = 0; i < cmds.Length; i++)
        {
            cmds[i].CurrentSk = this;
        }
    }
    public void Next()
    {

        if (!ProbSystem.Go())
        {
            Debug.Log("Final Prob");
            WhenOverCall.Go();
        }
    }
    public void CmdReady()
    {
        // With no cmds, the skill data finishes at once, and the loop below then queues nothing.
        if (cmds.Length == 0)
        {
            Debug.Log("No cmds,PresentOver");
            PresentOver();
        }
        for (int i = 0; i < cmds.Length; i++)
        {
            ProbSystem.Add(new Probe.Msg(cmds[i].Go));
        }
    }

    /// <summary>
    /// 各種技能依照自己不同的feature來促發不同的表演。
    /// </summary>
    public virtual void Run()
    {

    }
    /// <summary>
    /// 發射出去的時候
    /// </summary>
    public virtual void LaunchTrigger()
    {

    }
    /// <summary>
    /// 打中目標,或是發動的時候
    /// </summary>
    public virtual void OnTrigger()
    {
    }
    public virtual void PresentOver()
    {
        // Finish clears the data's tags and fires its over events.
        CurrentDt.Finish();

    }

    public void Delete()
    {

        Destroy(gameObject);
    }
    #endregion
    public enum TYPE
    {
        ABILITY,
        ATTACK
    }

}
