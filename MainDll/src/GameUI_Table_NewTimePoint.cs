/*
 * Three-point period marker. InitUI gathers the Point1 to Point3 sprites into Point. ChangePoint
 * resets the previously chosen sprite, highlights the new one and sets the x scale of Line from
 * that point's position. Index 0 to 2 selects the point.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Table_NewTimePoint : GameUIbase
{
    private static GameObject mself = null;

    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);
        initsprarray();
    }

    #region "界面装配"
    public UISprite Point1Sprite
    {
        get { return uicompent.GetUISprite("Point1"); }
    }

    public UISprite Point2Sprite
    {
        get { return uicompent.GetUISprite("Point2"); }
    }

    public UISprite Point3Sprite
    {
        get { return uicompent.GetUISprite("Point3"); }
    }

    public UISprite Line
    {
        get { return uicompent.GetUISprite("Line"); }
    }
    #endregion

    /// <summary>
    /// Null until the first ChangePoint, so the first call only highlights the new point and resets
    /// nothing.
    /// </summary>
    UISprite CurrentPoint;
    public UISprite[] Point;

    void initsprarray()
    {
        List<UISprite> list = new List<UISprite>()
        {
            Point1Sprite,
            Point2Sprite,
            Point3Sprite
        };
        // Point[0] to Point[2] follow the order Point1 to Point3.
        Point = list.ToArray();
    }

    public void ChangePoint(int index)
    {
        if (CurrentPoint != null)
        {
            CurrentPoint.spriteName = "UnChoose_Big";
        }
        Point[index].spriteName = "Choose_Big";
        CurrentPoint = Point[index];
        // The line's x scale takes the selected point's local x, and y and z are kept. A point at
        // local x 120 gives an x scale of 120.
        Line.transform.localScale = new Vector3(Point[index].transform.localPosition.x,Line.transform.localScale.y,Line.transform.localScale.z);
    }

}
