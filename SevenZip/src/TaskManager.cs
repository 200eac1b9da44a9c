/*
 * Runs enumerators as pausable, stoppable coroutines on the TaskManager instance set in Awake.
 * TaskCore.Start launches Wrapper, which steps the inner enumerator once per iteration and yields
 * its Current value, so nested yield instructions such as WaitForSeconds still take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    public static TaskManager Instance;

    public TaskManager()
    {
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {

    }

    public static TaskCore CreateTask(IEnumerator ie, FinishHandler handler)
    {
        return new TaskCore(ie, handler);
    }

    public class TaskCore
    {
        public event FinishHandler finishHandler;
        private bool running;
        private bool pause;
        private bool stoped;
        IEnumerator coroutine;

        public TaskCore(IEnumerator ie, FinishHandler handler)
        {
            coroutine = ie;
            finishHandler = handler;
        }

        public bool isRunning
        {
            get
            {
                return running;
            }
        }

        public bool isPaused
        {
            get
            {
                return pause;
            }
        }

        public bool isStopped
        {
            get
            {
                return stoped;
            }
        }

        public void Start()
        {
            running = true;
            pause = false;
            stoped = false;
            // Instance must already exist, or this throws NullReferenceException.
            Instance.StartCoroutine(Wrapper());
        }

        public void Stop()
        {
            // Stop only clears flags; the wrapper notices at its next step, leaves the loop and
            // still calls finishHandler.
            running = false;
            pause = false;
            stoped = true;
        }

        public void Pause()
        {
            pause = true;
        }

        public void Resume()
        {
            pause = false;
        }

        private IEnumerator Wrapper()
        {
            while (running)
            {
                // While paused, the inner enumerator is not advanced; the wrapper yields null and
                // checks again next frame.
                if (pause)
                {
                    pause = true;
                    yield return null;
                }
                else
                {
                    pause = false;
                    if (coroutine != null && coroutine.MoveNext())
                    {
                        yield return coroutine.Current;
                    }
                    else
                    {
                        // An exhausted or null enumerator ends the loop, so finishHandler runs
                        // right after the last step.
                        running = false;
                    }
                }
            }

            if (finishHandler != null)
                finishHandler();
        }
    }
}
