/*
 * Moves its root Transform in a straight line at DefaultSpeed units per second. MoveTo captures
 * the current position and works out direction and distance. Progress, called each frame, steps
 * toward the target and fires ActionOverCall on arrival.
 */
using UnityEngine;

public class MOVE : COM {
    public float DefaultSpeed=50;
    private Vector3 From=Vector3.zero;
    private Vector3 To=Vector3.zero;
    private Vector3 Range=Vector3.zero;

    private float LineRange;
    private float mRange;
    private Vector3 Dir=Vector3.zero;

    public Evn ActionOverCall=new Evn();
    public MOVE(Transform troot)
    {
        TRoot = troot;
    }
    public void Progress()
    {
        if (mRange>0)
        {
            float cv = DefaultSpeed * Time.deltaTime;
            mRange -= cv;
            Vector3 ms = Vector3.zero;
            if (mRange <= 0)
            {
                // The final step is clipped to the distance left: with 1 unit remaining at 50 per
                // second and 0.04 s, cv is 2 and mRange becomes -1, so the step is 1.
                cv = mRange + cv;
                mRange = 0;
                LineRange = 0;
                ActionOverCall.Go();
            }
            ms = cv * Dir;
            TRoot.position += ms;
        }
    }
    public void MoveTo(Vector3 Pos)
    {
        To = Pos;
        CheckFrom();
        CheckRange();
        Calculate();
    }
    public void CheckFrom()
    {
        From = TRoot.position;
    }
    public void CheckRange()
    {
        Range = To - From;
    }
    public void Calculate()
    {
        LineRange = Range.magnitude;
        mRange = LineRange;
        Dir = Range.normalized;
    }
}
