/*
 * Runs up to four train check boxes as a single-choice group. Init resets the boxes, marks the
 * first, then hides or moves boxes by the player's vip level. ClickBox moves the mark to the
 * clicked box.
 */
using UnityEngine;

public class GameUI_Ctrl_TrainCheckBoxManager : MonoBehaviour
{
    public GameUI_Ctrl_TrainCheckBox[] boxes;
    public int nowIndex;

    public void Clear()
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            boxes[i].Clear();
        }
    }

	public void Init ()
	{
        nowIndex = 0;
        boxes[0].AppearTag();
        boxes[1].HideTag();
        boxes[2].HideTag();
        boxes[3].HideTag();
        Reset();

        // Init assumes boxes holds at least four entries. Below vip level 3 only two boxes stay,
        // moved to fixed spots; levels 3 to 5 keep three; 6 or more keep all four.
        if (GamePlayer.Instance.data.vipLevel < 3)
        {
            boxes[2].gameObject.SetActive(false);
            boxes[3].gameObject.SetActive(false);

            boxes[0].gameObject.transform.localPosition = new Vector3(139, -95, 0);
            boxes[1].gameObject.transform.localPosition = new Vector3(417, -95, 0);
        }
        else if (GamePlayer.Instance.data.vipLevel < 6)
        {
            boxes[3].gameObject.SetActive(false);
        }

    }

    public void Reset()
    {
        boxes[0].Init();
        boxes[1].Init();
        boxes[2].Init();
        boxes[3].Init();
    }

    public void ClickBox(GameObject obj)
    {
        // The clicked object's name must be its index in boxes as digits, such as "2", since any
        // other name makes int.Parse throw.
        int index = int.Parse(obj.name);
        boxes[nowIndex].HideTag();
        nowIndex = index;
        boxes[nowIndex].AppearTag();
    }
}
