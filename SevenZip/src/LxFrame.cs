/*
 * LxFrame holds one skill's identity and an ordered list of logic steps, FC, and Go runs them in
 * list order; Break stops the rest of a run. LxFrameMaker builds frames, either from a
 * GameSkillCtrl's effects through LxFcMaker or as a one-step attack frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class LxFrame
{
    public Ghost GHOST;
    public Monster CurrentMon;
    public AxFrame SHELL;
    public GameSkillCtrl SC;
    public Monster PrimaryTarget;


    public string IDStr = "";
    public string NameStr = "";
    public QuType Quality = QuType.BAI;

    //循環次數
    public int TriggerCount = 1;

    public List<Fc> FC = new List<Fc>();
    public List<Monster> SecondryTarget = new List<Monster>();
    public List<Monster> LockOnTarget = new List<Monster>();

    /// <summary>
    /// Every Go resets this to true and Break clears it, so a Break inside one run only cuts that
    /// run short.
    /// </summary>
    bool ThreadOn = true;


    public LxFrame()
    {

    }
    
    public void SystemOnline(AxFrame shell)
    {
        SHELL = shell;
        // GHOST must be set before this call, since its SHELL becomes CurrentMon.
        CurrentMon = GHOST.SHELL;

        for (int i = 0; i < FC.Count; i++)
        {

        }
    }
    public void Go()
    {
        ThreadOn = true;
        for (int i = 0; i < FC.Count; i++)
        {
            // Once Break has run, each step left is skipped with its own log line; the loop does
            // not exit early.
            if (ThreadOn)
                FC[i].Go();
            else
                Debug.Log("ThreadBreak");
        }
    }

    public void Break()
    {
        ThreadOn = false;
    }

}



public class LxFrameMaker : HxSingleton<LxFrameMaker>
{

    public LxFrameMaker()
    {

    }

    public LxFrame AssembleAttack()
    {
        LxFrame newShell = new LxFrame();

        Fc newFc = HxSingleton<LxFcMaker>.Ins.AssembleAttack();
        newShell.FC.Add(newFc);

        return newShell;
    }

    public LxFrame MakeLxFrame(GameSkillCtrl gsc)
    {

        LxFrame newShell = new LxFrame();
        newShell.NameStr = gsc.name;
        newShell.IDStr = gsc.skillid;
        newShell.SC = gsc;
        newShell.Quality = gsc.quality;
        // Steps keep the order of gsc.effects; an effect LxFcMaker does not build (null) is left out.
        for (int i = 0; i < gsc.effects.Length; i++)
        {
            Fc newFc = HxSingleton<LxFcMaker>.Ins.Assemble(gsc.effects[i]);
            if (newFc != null)
                newShell.FC.Add(newFc);
        }

        return newShell;
    }

    /// <summary>
    /// Builds the same single attack step as AssembleAttack, but inline rather than through
    /// LxFcMaker.
    /// </summary>
    public LxFrame LoadAttackFrame()
    {
        LxFrame loadTestShell = new LxFrame();
        Fc_0 newFc = new Fc_0();
        GameSkillEffectCtrl gs_eff = new GameSkillEffectCtrl();
        gs_eff.targetType = SkillEffectTarget.Primary;
        gs_eff.fc_duration = 1;
        gs_eff.currentDamage = 1000;
        newFc.GS_EFF = gs_eff;
        loadTestShell.FC.Add(newFc);

        return loadTestShell;
    }

}
