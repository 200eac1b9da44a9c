using UnityEngine;
using System.Threading;

/// <summary>
/// Plain class, not a MonoBehaviour, that runs a worker loop on its own thread.
/// </summary>
public class GameSceneThread
{
    Thread thread;
    public GameSceneThread()
    {

    }

    public void StartAThread()
    {
        // Starts at most one thread per instance. Later calls return without doing anything.
        if (thread == null)
        {
            // A new Thread is a foreground thread by default, so it is marked as background here.
            thread = new Thread(DoWork);
            thread.IsBackground = true;
            thread.Start();
        }
        else
        {
            return;
        }

    }

    void DoWork()
    {
       
        // Never exits; as a background thread it ends with the process. It calls HandleLogicAndUI
        // about once per second. Because this runs off Unity's main thread, Unity APIs cannot be
        // called from it.
        while (true)
        {
            
            // Any exception is swallowed so the loop keeps running. If HandleLogicAndUI throws,
            // the Sleep is skipped and the next call happens at once.
            try
            {
             HandleLogicAndUI();
             Thread.Sleep(1000);
            }
            catch
            {
                
            }
        }
    }

    void HandleLogicAndUI()
    {

    }

}
