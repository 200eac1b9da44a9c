/*
 * Holds one skill's list of Ax steps and drives them. SystemOnline binds the frame to its Monster
 * and LxFrame and links each step's AxNext to Next and AxOver to Over. Run then checks that the
 * caster and the primary target are alive before it hands every step's Go to ProbeSystem.
 * SystemOnline must run before Run, because Run reads SHELL and LogicFrame.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class AxFrame : MonoBehaviour
{
    public enum Type
    {
        Normal,Skill,
    }
    
    public Type type=Type.Skill;
    public List<Ax> ax= new List<Ax>();
    public Probe ProbeSystem = new Probe();
    public LxFrame LogicFrame;
    public Monster SHELL;    
    
    public string SkillName=string.Empty;
    public bool SkillShow=true;

    public int CD;
    public Texture EnICON;
    public AudioClip HitSound;
    public virtual void SystemOnline(Monster shell,LxFrame frame)
    {
        SHELL = shell;
        frame.SHELL = this;
        LogicFrame = frame;
        for (int i = 0; i < ax.Count; i++)
        {
            // Linking back to this frame means a step that fires AxNext makes the frame call
            // ProbeSystem.Go again.
            ax[i].AxNext.AwayLink(Next);
            ax[i].AxOver.AwayLink(Over);
            ax[i].SHELL = SHELL;
            ax[i].MainFrame = this;
        }
    }
    public void ProbeReady()
    {
        for (int i = 0; i < ax.Count; i++)
        {
            ProbeSystem.Add(ax[i].Go);
        }
        ProbeSystem.Go();
    }
    
    public void Next()
    {       
        ProbeSystem.Go();
    }    
    public void Over()
    {
    }
    
    public void OpenShow()
    {
        SkillShow=true;
    }
    public void CloseShow()
    {
        SkillShow = false;
    }

    public void OnTrigger()
    {
    
    }
    public void Run()
    {
        if (SHELL.GHOST.Alive == false)
        {
            Over();
            return;
        }
        if (LogicFrame!=null)
        {
            LogicFrame.Go();
        }
        // A missing or dead primary target ends the skill through Over, and no step is queued.
        if (LogicFrame.PrimaryTarget!=null)
        {
            if (LogicFrame.PrimaryTarget.GHOST.Alive)
            {
                ProbeReady();    
            }
            else
            {
                Over();
            }
        }
        else
        {            
            Over();
        }
    }
}
