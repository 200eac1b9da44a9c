/*
 * Handle around a TaskManager.TaskCore. The constructor only creates the core; nothing runs until
 * Start, which relies on TaskManager.Instance being set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyTask
{
    public TaskManager.TaskCore state;

    public MyTask(IEnumerator ie)
    {
        state = TaskManager.CreateTask(ie, null);
    }

    /// <summary>
    /// The handler runs once the wrapper loop exits, either because the enumerator is exhausted or
    /// because Stop was called.
    /// </summary>
    public MyTask(IEnumerator ie, FinishHandler handler)
    {
        state = TaskManager.CreateTask(ie, handler);
    }

    public bool isRunning
    {
        get
        {
            return state.isRunning;
        }
    }

    public bool isStopped
    {
        get
        {
            return state.isStopped;
        }
    }

    public bool isPaused
    {
        get
        {
            return state.isPaused;
        }
    }

    public void Start()
    {
        if (state != null)
            state.Start();
    }

    public void Stop()
    {
        if (state != null)
            state.Stop();
    }

    public void Pause()
    {
        if (state != null)
            state.Pause();
    }

    public void Resume()
    {
        if (state != null)
            state.Resume();
    }
}
