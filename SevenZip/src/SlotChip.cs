/*
 * One symbol on a reel: it shows a Chip_ sprite for its POWER value, moves instantly while
 * scrolling and glides through its SmoothMove when realigned.
 */
using UnityEngine;

public class SlotChip : MonoBehaviour {

    public SmoothMove MovePart;
    public POWER Nature;
    public UISprite Chip;
    

	// Use this for initialization
	void Start () {
        if (MovePart == null) {
            MovePart = gameObject.GetComponentInChildren<SmoothMove>();        
        }
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void Change(POWER Power)
    {
        Nature = Power;

        int Key = (int)Power;
        Chip.spriteName = "Chip_"+Key;
        Chip.MakePixelPerfect();
    }

    public void RandomChange()
    {
        // Random.Range with integer bounds excludes the upper one, so Key is 1 to 7.
        int Key = Random.Range(1, 8);
        Nature = (POWER)Key;
        Chip.spriteName = "Chip_" + Key;
        Chip.MakePixelPerfect();
    }

    public void RePosition(Vector3 Range)
    {
        Vector3 vec = transform.localPosition + Range;
        MovePart.Launch(vec);
    }

    public void Move(Vector3 Range)
    {
        transform.localPosition += Range;
    }

    public void SetTo(Vector3 Pos)
    {
        transform.position = Pos;
    }

    public void ConnectTo(SlotChip Chip)
    {
        // 85 units is the world-space spacing that places this chip directly above the given one.
        SetTo(Chip.transform.position+new Vector3(0, 85, 0));
    }

    public void Stop()
    {
        MovePart.Stop();
    }
}
