/*
 * Starts at most two background threads, one per static field. Each thread first creates a
 * CLRSharp ThreadContext over MonoManager.Ins.env when the thread has no active context, then runs
 * the given handler.
 */
using System.Threading;
using CLRSharp;
///// <summary>  
///// CLR的多线程类  
///// </summary>  
public class GameThreadNew
{
    private static Thread secondThread;

    public static bool IsThreadRunning;

    private static Thread thread = null;

    public static void CreateMyThread(ThreadHandler act)
    {
        // The field is never cleared, so once a thread has been created, later calls do nothing,
        // even after it finishes.
        if (thread == null)
        {
            thread = new Thread(() =>
            {
                if (ThreadContext.activeContext == null)
                {
                    var contex = new ThreadContext(MonoManager.Ins.env);
                }
                act();
            });
            IsThreadRunning = true;
            thread.Start();
        }
    }

    public static void StopThread()
    {
        // Only clears the flag that both thread setups set. Nothing here interrupts a running
        // thread, so a looping handler has to check IsThreadRunning itself.
        IsThreadRunning = false;
    }

    public static void CreateMySecondThread(ThreadHandler act)
    {
        if (secondThread == null)
        {
            secondThread = new Thread(() =>
            {
                if (ThreadContext.activeContext == null)
                {
                    var contex = new ThreadContext(MonoManager.Ins.env);
                }
                act();
            });
            IsThreadRunning = true;
            secondThread.Start();
        }
    }
    /// <summary>  
    /// 暂缓多线程时间  
    /// </summary>  
    /// <param name="time"></param>  
    public static void Sleep(int time)
    {
        Thread.Sleep(time);
    }
}
