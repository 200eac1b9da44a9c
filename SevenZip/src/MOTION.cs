/*
 * Wraps the child Animation component to play a chain of clips at one speed. If the clip at index
 * 0 exists, it stops everything and plays at once. Each later clip that exists is queued to
 * cross-fade in over 0.1 seconds after the others complete. Names missing from the Animation are
 * skipped, and Action and Play behave the same way.
 */
using UnityEngine;

public class MOTION : MonoBehaviour
{
    public Animation myAnimation;
    void Awake()
    {
        Check();
    }
    public void Check()
    {
        // The Animation is found lazily in the children, so calls still work before Awake has
        // cached it.
        if (myAnimation == null)
        {
            myAnimation = gameObject.GetComponentInChildren<Animation>();
        }
    }
    public void Action(float Speed,params string[] ClipStr)
    {
        Check();
        for (int i = 0; i < ClipStr.Length; i++)
        {
            if (CheckStr(ClipStr[i]))
            {
                myAnimation[ClipStr[i]].speed = Speed;
                // For "Hurt","Idle", Hurt restarts now and Idle follows once Hurt completes.
                if (i == 0)
                {
                    myAnimation.Stop();
                    myAnimation.Play(ClipStr[i]);
                }
                else
                {
                    myAnimation.CrossFadeQueued(ClipStr[i], 0.1f,QueueMode.CompleteOthers);
                }
            }
        }
    }
    public void Play(float Speed, params string[] ClipStr)
    {
        Check();
        for (int i = 0; i < ClipStr.Length; i++)
        {
            if (CheckStr(ClipStr[i]))
            {
                myAnimation[ClipStr[i]].speed = Speed;
                if (i == 0)
                {
                    myAnimation.Stop();
                    myAnimation.Play(ClipStr[i]);
                }
                else
                {
                    myAnimation.CrossFadeQueued(ClipStr[i], 0.1f, QueueMode.CompleteOthers);
                }
            }
        }
    }
    public bool CheckStr(string ActStr)
    {
        AnimationClip clip = myAnimation.GetClip(ActStr);
        if (clip == null)
        {
            return false;
        }
        return true;
    }
}
