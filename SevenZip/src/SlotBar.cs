/*
 * Animates the pull bar one sprite per frame: a press plays the down sequence, and a release plays
 * the up sequence and then calls the machine's Spin. LEDoff and LEDon lock and unlock the bar by
 * disabling its collider, setting isLock and switching the LED sprite.
 */
using UnityEngine;

public class SlotBar : MonoBehaviour {

    public enum BarState
    {
        None,
        ActionDown,
        ActionUp
    }

    public HxSlotMachine Manager;
    public BarState NowState;
    public UISprite Bar;
    public int Ptr = 0;
    public UISprite LED;
    

    public string[] AnimeStr = { "Bar_3", "Bar_4", "Bar_5", "Bar_1", "Bar_7", "Bar_2" };
    public string[] AnimeStr2 ={"Bar_2","Bar_3","Bar_0"};
    public bool isLock;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	    switch(NowState)
        {
            case BarState.None:
                break;
            case BarState.ActionDown:
                BarDown();
                break;
            case BarState.ActionUp:
                BarUp();
                break;
        }
	}

	public void BarDown()
    {
        // Once every down frame has been shown the bar simply rests, and nothing is spun until
        // release.
        if (Ptr >= AnimeStr.Length)
        {
            Debug.Log("Ptr>AnimeStr.Length");
            SetState(BarState.None);
            return;
        }

        ChangeBar(AnimeStr[Ptr]);
        Ptr++;
    }

    public void BarUp()
    {
        if (Ptr >= AnimeStr2.Length)
        {
            SetState(BarState.None);
            // Spin fires only after the three up frames have played, one per Update.
            BarActionOver();
            return;
        }

        ChangeBar(AnimeStr2[Ptr]);
        Ptr++;
    }

    public void BarActionOver()
    {
        Manager.Spin();
    }

    void ChangeBar(string SPStr)
    {
        Bar.spriteName = SPStr;
        Bar.MakePixelPerfect();
    }

    public void LEDoff()
    {
        GetComponent<Collider>().enabled=false;
        isLock=true;
        LED.spriteName = "LED_Off";
    }

    public void LEDon()
    {
        GetComponent<Collider>().enabled=true;
        isLock=false;
        LED.spriteName = "LED_On";
    }

    public void OnPress(bool Pressed)
    {
		if (isLock)
		{
            return;
		}

        if (Pressed)
        {
            // Ptr also restarts at zero on release, so the up sequence plays from its first frame
            // even if the down sequence had not finished.
            Ptr = 0;
            SetState(BarState.ActionDown);
        }
        else
        {
            Ptr = 0;
            SetState(BarState.ActionUp);
        }
    }

    public void SetState(BarState state)
    {
        NowState = state;
    }
}
