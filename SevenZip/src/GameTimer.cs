/*
 * Reports whole seconds of real time elapsed since the last report to timerRunCallBack
 * subscribers, but only when CheckTimer is called. Start registers the scene component as the
 * shared instance, and timeCheck holds the last second that was reported.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
	private GameTimer()
	{
	}

	public static GameTimer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameTimer();
			}
			return instance;
		}
	}

	public event GameTimer.TimerRunCallBack timerRunCallBack;

	private void Start()
	{
		GameTimer.instance = this;
	}

	private void Update()
	{
	}

	public void CheckTimer()
	{
		// For example, with timeCheck 10 and realtimeSinceStartup 13.7, the floor is 13,
		// subscribers get 3 and timeCheck becomes 13. A second call within the same second does
		// nothing.
		int nowSecond = Mathf.FloorToInt(Time.realtimeSinceStartup);
		if (nowSecond > this.timeCheck)
		{
			if (this.timerRunCallBack != null)
			{
				this.timerRunCallBack(nowSecond - this.timeCheck);
			}
			this.timeCheck = nowSecond;
		}
	}

	private static GameTimer instance;

	public int timeCheck;

	public delegate void TimerRunCallBack(int _timeRun);
}
