/*
 * Rotates this object around a pivot about the Z axis. RollTo works out the sweep to a target
 * angle and sets Action, then Update calls Progress each frame until the sweep is spent.
 */
using UnityEngine;

public class CircleLink : MonoBehaviour
{
    public enum TURN { Left, Right }
    public GameObject TRoot;
    public Transform LinkAnchor;
    public Vector3 CurrentAngle = Vector3.zero;
    public Vector3 TargetAngle = Vector3.zero;
    public float ActionTime = 0.2f;
    public bool Test = false;
    public TURN turn;
    public bool Action = false;

    private float Angle;
    private float mAngle;

    
    private float Cycle = 360;
    private Vector3 Aix = Vector3.forward; //Following Z axis.
    private Vector3 RollAngle = Vector3.zero;

    void Start()
    {
      
    }
    void Update()
    {
        if (Action)
        {
            Progress();
        }
    }
    public void RollTo(Vector3 targetAngle, Transform POINT)
    {
        LinkAnchor = POINT;
        CurrentAngle = transform.eulerAngles;
        TargetAngle = targetAngle;
        RollAngle = targetAngle - CurrentAngle;
        RollAngle.Scale(Aix);

        switch (turn)
        {
            case TURN.Left:				
				// Adding 360 and taking the remainder keeps the Left sweep in 0..360; for example,
				// a Z difference of -30 becomes 330.
				Angle = RollAngle.z + Cycle;
				Angle = Angle % Cycle;
				break;
            case TURN.Right:
                break;
        }
		mAngle = Angle;
		Action = true;
	}
    private void Progress()
    {
        if (Action)
        {
            // Each frame turns a share of what remains, so the motion eases out; at 60 fps with
            // ActionTime 0.2 that is about 8% of the remaining angle per frame.
            float localAngle = mAngle * Time.deltaTime / ActionTime;
            switch(turn)
			{
			case TURN.Left:
				mAngle -= localAngle;
				
				if(mAngle <= 0.001F)
				{
					localAngle += mAngle;
					Action = false;
				}
				
		        transform.RotateAround(LinkAnchor.position, Vector3.forward, localAngle);
		        
				break;
			}
        }
    }
}
