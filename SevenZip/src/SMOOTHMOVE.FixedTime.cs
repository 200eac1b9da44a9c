/*
 * Moves its root in local space to a target in a fixed 0.2 seconds, whatever the distance. MoveTo
 * records direction and length. Each Progress call steps by length times deltaTime divided by 0.2
 * and fires ActionOverCall on arrival.
 */
using UnityEngine;

public class SMOOTHMOVE :COM
{
    public Evn ActionOverCall = new Evn();    
    private Vector3 TargetPos = Vector3.zero;
    private Vector3 DIR = Vector3.zero;
    private float LineRange;
    private float mLineRange;
    public SMOOTHMOVE(Transform troot)
    {
        TRoot = troot;
    }
    public void MoveTo(Vector3 Pos)
    {
        TargetPos = Pos;
        DIR = TargetPos - TRoot.localPosition;
        LineRange = DIR.magnitude;
        mLineRange = LineRange;
        DIR.Normalize();
    }
    public void Progress()
    {
        if (mLineRange >0)
        {
            // For example, 4 units gives 20 units per second, so at 0.05 s per frame the move
            // arrives in four frames.
            float cv = Time.deltaTime * LineRange / 0.2f;
            mLineRange -= cv;
            if (mLineRange <= 0 )
            {
                cv = mLineRange + cv;
                mLineRange = 0;
                LineRange = 0;
                ActionOverCall.Go();
            }
            Vector3 ms = cv * DIR;
            TRoot.localPosition += ms;
        }
    }

}
