/*
 * Places each child on a circle of radius Radio around the parent, child i at StartAngle + Angle*i
 * degrees about the world Z axis, each time ifStart is set. StartArrage runs SetToStartSector,
 * CheckRadio and CheckAngle per child in that order. CheckRadio and CheckAngle reset position and
 * rotation, so the final pose comes from CheckAngle.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CircleArrage : MonoBehaviour {

    public float Radio = 1000;
    public float StartAngle = -10;
    public float EndAngle = 10;
    public float Angle = 5;

    public bool ifStart = false;
    private Vector3 MoveAix = new Vector3( 0, 1, 0 );
    private Vector3 AngleAix = new Vector3( 0, 0, 1 );

	void Start () {
	
	}
	
	void Update () {
        if( ifStart )
        {
            StartArrage();
            ifStart = false;
        }
	}

    /// <summary>
    /// 算法2，排列到起始位置，半径定位起算法1
    /// </summary>
    public void StartArrage()
    {
        for(int i = 0; i < transform.childCount; i ++ )
        {
            Transform child = transform.GetChild(i);
            SetToStartSector(child); 
            CheckRadio(i, child);
            CheckAngle(i, child);
        }
    }

    // ========
    // 重置位置
    // ========
    private void SetToStartSector(Transform trans)
    {
        trans.rotation = Quaternion.identity;
        trans.localPosition = MoveAix * Radio;
        float a = StartAngle;
        trans.RotateAround(transform.position, AngleAix, a);
    }

    private void CheckRadio(int index, Transform trans)
    {
        trans.localPosition = MoveAix * Radio;   
    }

    private void CheckAngle(int index, Transform trans)
    {
        trans.rotation = Quaternion.identity;

        // With the defaults, child 0 sits at -10 degrees, child 2 at 0 and child 4 at 10; EndAngle
        // is not read, so child 6 goes on to 20.
        float a = StartAngle + Angle * index;
        trans.RotateAround( transform.position, AngleAix, a );
        Debug.Log(trans.eulerAngles);
    }
}
