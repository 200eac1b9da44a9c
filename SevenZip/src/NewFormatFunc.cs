/*
 * Lays out Root's children in world space, either in one line stepping Scale.x or Scale.y per
 * child or, for LIST, in rows of Column children, and renames them with 1-based numbers when
 * ChildName is set. Update calls Format when StartFormat is set, in edit mode too, and clears the
 * flag after one pass. The first child always lands on Root's own position.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NewFormatFunc : MonoBehaviour {

    public enum FORMATDIR : int
    {
        RIGHT = 0,
        LEFT = 1,
        UP = 2,
        DOWN = 3,
        LIST = 4,
        FILLWITHCULOMNANDROW = 5,
    }

    public GameObject Root;

    public string ChildName = string.Empty;
    public FORMATDIR Dir;
    public Transform[] mTrans;
    public UISprite[] SP;
    public int Column = 4;

    public int ChildCount;
    public bool StartFormat = false;
    public Vector3 Scale = new Vector3(100, 100, 1);
    public Vector3 Square = new Vector3(90, 90, 1);

    // Use this for initialization
    void Start()
    {

    }

    public void Format()
    {
        // Root must be assigned; ChildCount is rewritten from Root on every pass, so a value typed
        // into the inspector is overwritten.
        ChildCount = Root.transform.childCount;
        switch (Dir)
        {
            case FORMATDIR.RIGHT:
                for (int i = 0; i < ChildCount; i++)
                {
                    // Positions are world-space offsets, so Root's rotation and scale do not tilt
                    // or stretch the line.
                    Root.transform.GetChild(i).position = Root.transform.position + new Vector3(i * Scale.x, 0, 0);
                    if (ChildName != string.Empty)
                        Root.transform.GetChild(i).name = ChildName + (i + 1);
                }
                break;
            case FORMATDIR.DOWN:
                for (int i = 0; i < ChildCount; i++)
                {
                    // DOWN and LEFT subtract the offset, so index 3 with Scale.y 100 sits 300
                    // units below Root.
                    Root.transform.GetChild(i).position = Root.transform.position - new Vector3(0, i * Scale.y, 0);
                    if (ChildName != string.Empty)
                        Root.transform.GetChild(i).name = ChildName + (i + 1);
                }
                break;
            case FORMATDIR.LEFT:
                for (int i = 0; i < ChildCount; i++)
                {
                    Root.transform.GetChild(i).position = Root.transform.position - new Vector3(i * Scale.x, 0, 0);
                    if (ChildName != string.Empty)
                        Root.transform.GetChild(i).name = ChildName + (i + 1);
                }
                break;
            case FORMATDIR.UP:
                for (int i = 0; i < ChildCount; i++)
                {
                    Root.transform.GetChild(i).position = Root.transform.position + new Vector3(0, i * Scale.y, 0);
                    if (ChildName != string.Empty)
                        Root.transform.GetChild(i).name = ChildName + (i + 1);
                }
                break;
            case FORMATDIR.LIST:
                // 移动距离
                int y = 0;
                int Lie = 0;
                for (int i = 0; i < ChildCount; i++)
                {
                    // The wrap is checked before placing, so each row holds Column children; with
                    // Column 4 and Scale (100,100,1), index 5 gets y 1 and Lie 1 and lands at
                    // offset (100,-100,0).
                    if (Lie == Column)
                    {
                        y++;
                        Lie = 0;
                    }
                    Root.transform.GetChild(i).position = Root.transform.position + new Vector3(Lie * Scale.x, -y* Scale.y, 0);
                    Lie++;
                    if (ChildName != string.Empty)
                        Root.transform.GetChild(i).name = ChildName + (i + 1);
                }

                y = 0;
                break;
            case FORMATDIR.FILLWITHCULOMNANDROW:
                // This case leaves the children where they are.
                break;
        }
    }

    public void TurnScale()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (StartFormat)
        {
            Format();
            TurnScale();
            StartFormat = false;
        }
    }
}
