/*
 * Highlights one time point sprite, resets the one chosen before it, and stretches Line to reach
 * the chosen point.
 */
using UnityEngine;

public class GameUI_Table_TimePoint : MonoBehaviour
{
    UISprite CurrentPoint;
    public UISprite[] Point;
    public UISprite Line;

	public void ChangePoint(int index)
    {
        if(CurrentPoint != null)
        {
            CurrentPoint.spriteName = "UnChoose_Big";
        }

        Point[index].spriteName = "Choose_Big";
        CurrentPoint = Point[index];

        // The line's x scale is set to the point's local x position. Example: a point at x 240
        // sets the scale to 240, so the line stretches to that point if it starts at x 0 with unit
        // width.
        Line.transform.localScale = new Vector3(Point[index].transform.localPosition.x, Line.transform.localScale.y, Line.transform.localScale.z);
    }

}
