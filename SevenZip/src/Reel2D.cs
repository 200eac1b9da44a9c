/*
 * Scrolls one reel's chips downward while in the SCROLL state and moves the bottom chip back to
 * the top each time it passes below the reel. Each recycle counts ScrollCount down, and the last
 * three write the preset result symbols. At zero the reel stops, glides its chips back into
 * alignment and notifies the machine through ActionOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reel2D : MonoBehaviour {

    public enum ReelState
    {
        STOP,
        SCROLL
    }

    public ReelState NowState;
    public List<SlotChip> Chips = new List<SlotChip>();

    public float Speed=100;
    public Vector3 RePositionOffset = Vector3.one;
    public HxSlotMachine Manager;
    public List<POWER> ResultChips;
    public bool Action;

    public float V;
    public float Result;


    public int NowScrollCount;
    public int ScrollCount;
    // Use this for initialization
    void Start () {
        RandomChips();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateReel()
    {
        switch(NowState)
        {
            case ReelState.STOP:
                break;
            case ReelState.SCROLL:
                ReScrollChip();
                ScrollChip();
                break;
        }
    }
    
    public void ScrollChip()
    {
        // SmoothDamp eases the speed from zero up to Speed with a 0.2 second smoothing time, so
        // each spin accelerates; the distance per frame is that speed times the frame time.
        Result=Mathf.SmoothDamp(Result,Speed,ref V,0.2f);

        float DoMove=Result*Time.deltaTime;

        MoveChips(Vector3.down*DoMove);
    }

    public void MoveChips(Vector3 Delta)
    {
        for(int i=0;i<Chips.Count;i++)
        {
            Chips[i].Move(Delta);
        }
    }

    public void ReScrollChip()
    {
        // A chip more than 100 units below the reel's own position is moved 85 units above the
        // last chip and rotated to the end of the list, so Chips[0] stays the lowest chip.
        if (Chips[0].transform.position.y < transform.position.y-100f)
		{
            SlotChip TempChip=Chips[0];
            TempChip.ConnectTo(Chips[Chips.Count-1]);
            Chips.RemoveAt(0);
            Chips.Add(TempChip);
            CountChips();
		}
    }

    public void GetRePosition()
    {
        RePositionOffset = transform.position - Chips[0].transform.position;
    }

    public void RePosition()
    {
        // Scaling by the up vector zeroes x and z, so only the vertical offset is applied.
        RePositionOffset.Scale(Vector3.up);

        for (int i = 0; i < Chips.Count;i++)
        {
			Chips[i].RePosition(RePositionOffset);
        }
    }

    public void CountChips()
    {
        ScrollCount--;

        if (ScrollCount <= 3 && ScrollCount > 0)
        {
            // Results are written in reverse: counts 3, 2 and 1 put ResultChips[2], [1] and [0] on
            // the chip at index 3, so this needs at least four chips and three results.
            Chips[3].Change(ResultChips[ScrollCount-1]);
        }

        if (ScrollCount <= 0)
        {
            //控制滾輪停止
            Stop();

            SetState(ReelState.STOP);
            GetRePosition();
            RePosition();

            Manager.ActionOver();
        }
    }

    public void RandomChips()
    {
        for (int i = 0; i < Chips.Count;i++)
        {
            Chips[i].RandomChange();
        }
    }

    public void ResetChips()
    {
        for (int i = 0; i < Chips.Count; i++)
        {
            Chips[i].Stop();
        }
    }

    public void SetState(ReelState state)
    {
        NowState = state;
    }

    public void Stop()
    {
        ScrollCount = 0;
        Result = 0f;
    }

    public void Go(int Count)
    {
        // Stopping each chip's SmoothMove first keeps a glide left over from the last alignment
        // from fighting the scroll.
        ResetChips();
        ScrollCount = Count;
        SetState(ReelState.SCROLL);
        Result = 0f;
    }

    public void SetResult(List<int> Chips)
    {
        //把結果放到ResultChips
        ResultChips.Clear();

        for (int i = 0; i < Chips.Count; i++)
        {
            ResultChips.Add((POWER)Chips[i]);
        }
    }
}
