/*
 * Lays out this object's children as a centered grid of local positions on the plane across
 * ArrageAix, once per request. Update polls IfStart, which Go or the inspector sets, then calls
 * CheckAix and CheckDir in that order and clears the flag. CheckAix turns Padding into a row step
 * PadRow and a column step PadColumn. CheckBegin flips their signs for the chosen corner and
 * derives StartPos, and CheckDir walks the children row-first or column-first from StartPos. Those
 * three private fields carry the state between the calls, so CheckDir relies on CheckAix having
 * run just before.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class ArrageTool : MonoBehaviour {

    public enum BEGINPOS : int
    {
        TopLeft = 0,
        TopRight = 1,
        ButtomLeft = 2,
        ButtomRight = 3,
    }

    public enum DIR : int
    {
        ROW = 0,
        COLUMN = 1,
    }

    public enum AIX : int
    {
        X = 0,
        Y = 1,
        Z = 2,
    }

    /// <summary>
    /// Polled in Update; setting it triggers one layout pass, after which Update clears it.
    /// </summary>
    public bool IfStart = false;
    public string ChildName = string.Empty;

    public BEGINPOS BeginPos;
    public DIR ArrageDir;
    public AIX ArrageAix = AIX.Z;
    /// <summary>
    /// Spacing between neighbours per axis; CheckAix zeroes the component along ArrageAix in place,
    /// so that component stays zero in the field afterwards.
    /// </summary>
    public Vector3 Padding = Vector3.zero;

    public int Row = 10;
    public int Column = 10;

    /// <summary>
    /// Step vectors from one row or column to the next, set by CheckAix and then sign-flipped by
    /// CheckBegin.
    /// </summary>
    private Vector3 PadRow;
    private Vector3 PadColumn;

    // 排序起始点和坐标轴
    private Vector3 StartPos = Vector3.zero;
    private Vector3 AixX = new Vector3( 1, 0, 0 );
    private Vector3 AixY = new Vector3( 0, 1, 0 );
    private Vector3 AixZ = new Vector3( 0, 0, 1 );

	void Start () {
	
	}
	
	/// <summary>
	/// ExecuteInEditMode lets this polling, and so the layout, happen outside play mode as well.
	/// </summary>
	void Update () {
        if( IfStart )
        {
            CheckAix();
            CheckDir();
            IfStart = false;
        }

	}

    // ========
    // 总入口
    // ========

    /// <summary>
    /// 向外接口
    /// </summary>
    public void Go()
    {
        IfStart = true;
    }

    // ========
    // 坐标轴检查
    // ========
    public void CheckAix()
    {
        // With Row or Column at zero this returns before touching PadRow, PadColumn or StartPos,
        // yet Update still calls CheckDir, which then lays out with the values left from an
        // earlier pass.
        if( Row == 0 || Column == 0 )
            return;

        switch (ArrageAix)
        {
            case AIX.X:
                // When the grid lies across X, rows step along Y and columns along Z.
                Padding.Scale(new Vector3(0, 1, 1));
                PadRow = AixY * Padding.y;
                PadColumn = AixZ * Padding.z;
                CheckBegin(PadRow, PadColumn);
                break;
            case AIX.Y:
                Padding.Scale(new Vector3(1, 0, 1));
                PadRow = AixZ * Padding.z;
                PadColumn = AixX * Padding.x;
                CheckBegin(PadRow, PadColumn);
                break;
            case AIX.Z:
                // Example: Padding (2,3,5) becomes (2,3,0), giving PadRow (0,3,0) and PadColumn
                // (2,0,0).
                Padding.Scale(new Vector3(1, 1, 0));
                PadRow = AixY * Padding.y;
                PadColumn = AixX * Padding.x;
                CheckBegin(PadRow, PadColumn);
                break;
        }
    }

    // ========
    // 排列起始点检查
    // ========
    public void CheckBegin( Vector3 OffsetRow, Vector3 OffsetColumn )
    {
        // Works on the PadRow and PadColumn fields, which CheckAix has just set to the same values
        // it passes in. vec1 and vec2 are half the grid's extent along rows and columns, and the
        // half-step terms move StartPos onto the centre of the corner cell.
        Vector3 vec1 = Vector3.zero, vec2 = Vector3.zero;
        switch (BeginPos)
        {
            // Example with the steps above, Row 2 and Column 4: vec1 (0,3,0), vec2 (-4,0,0),
            // PadRow flips to (0,-3,0), and StartPos = (0,3,0)+(-4,0,0)+(0,-1.5,0)+(1,0,0) =
            // (-3,1.5,0), so the columns land at x -3,-1,1,3 and the rows at y 1.5,-1.5, centered
            // on the parent.
            case BEGINPOS.TopLeft:
                // PadColumn * Column is already a Vector3, so the /2 is float division and odd
                // counts still center exactly.
                vec2 = PadColumn * Column / 2;
                vec1 = PadRow * Row / 2;
                vec1 *= 1;
                vec2 *= -1;
                // Each corner case negates the steps differently so that rows and columns walk
                // away from the chosen corner toward the opposite one.
                PadRow *= -1;
                PadColumn *= 1;
                StartPos = vec1 + vec2 + (PadRow / 2) + (PadColumn / 2);
                break;
            case BEGINPOS.TopRight:
                vec2 = PadColumn * Column / 2;
                vec1 = PadRow * Row / 2;
                vec1 *= 1;
                vec2 *= 1;
                PadRow *= -1;
                PadColumn *= -1;
                StartPos = vec1 + vec2 + (PadRow / 2) + (PadColumn / 2);
                break;
            case BEGINPOS.ButtomLeft:
                vec2 = PadColumn * Column / 2;
                vec1 = PadRow * Row / 2;
                vec1 *= -1;
                vec2 *= -1;
                PadRow *= 1;
                PadColumn *= 1;
                StartPos = vec1 + vec2 + (PadRow / 2) + (PadColumn / 2);
                break;
            case BEGINPOS.ButtomRight:
                vec2 = PadColumn * Column / 2;
                vec1 = PadRow * Row / 2;
                vec1 *= -1;
                vec2 *= 1;
                PadRow *= 1;
                PadColumn *= -1;
                StartPos = vec1 + vec2 + (PadRow / 2) + (PadColumn / 2);
                break;
        }

    }

    // ========
    // 排列方向检查
    // ========
    public void CheckDir()
    {
        switch (ArrageDir)
        {
            case DIR.COLUMN:
                StartColumnArrage();
                break;
            case DIR.ROW:
                StartRowArrage();
                break;
        }
    }

    // ========
    // 按列排序
    // ========
    public void StartRowArrage()
    {
        // 列
        int column = 0;
        // 行
        int row = 0;

        int count = transform.childCount;
        for (int i = 0; i < count; i++ )
        {
            // Fills a row across Column cells, then wraps; Row is not checked here, so children
            // past Row*Column add further rows outside the centered block. With Column 4, index 5
            // lands at row 1, column 1.
            transform.GetChild(i).localPosition = StartPos + (PadRow * row) + (PadColumn * column);
            ChangeName(transform.GetChild(i), i);
            column++;
            if(column >= Column)
            {
                column = 0;
                row++;
            }
        }
    }

    // ========
    // 按行排序
    // ========
    public void StartColumnArrage()
    {
        // Row的增加方向
        int column = 0;
        // Column的增加方向
        int row = 0;

        int count = transform.childCount;
        for (int i = 0; i < count; i++)
        {
            // Fills down Row cells first, then moves to the next column; with Row 3, index 4 lands
            // at row 1, column 1.
            transform.GetChild(i).localPosition = StartPos + (PadRow * row) + (PadColumn * column);
            ChangeName(transform.GetChild(i), i);

            row++;
            if (row >= Row)
            {
                row = 0;
                column++;
            }
        }
    }

    // ========
    // 更改命名方式
    // ========
    public void ChangeName(Transform Child, int Index)
    {
        // An empty ChildName leaves names untouched; otherwise names are 1-based, so index 0 with
        // ChildName Cell becomes Cell1.
        if( ChildName == string.Empty )
            return;
        Child.name = ChildName + (Index + 1);
    }
}
