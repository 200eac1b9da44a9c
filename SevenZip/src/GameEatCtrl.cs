/*
 * Describes one meal window. timeF and timeB are the start and end as seconds since midnight,
 * startTime and endTime are the same bounds as DateTimes, and HaveEat records whether the meal was
 * taken. canEat compares GameActivities.nowTime with the DateTime bounds and stores the outcome in
 * lastCanEatState each time it is read.
 */
using System;

public class GameEatCtrl
{
    public int timeF;
    public int timeB;
    public DateTime startTime;
    public DateTime endTime;
    public bool lastCanEatState;
    private int timeN
    {
        get
        {
            int hour = GameTools.GetTime()[0];
            int minute = GameTools.GetTime()[1];
            int second = GameTools.GetTime()[2];
            // For example 1:02:03 gives 3600 + 120 + 3 = 3723.
            return hour * 3600 + minute * 60 + second;
        }
    }

    public bool canEat
    {
        get
        {

            // Reading canEat has a side effect: lastCanEatState is overwritten with the result on
            // every call.
            if (GameTools.BeInTime(GameActivities.Instance.nowTime, startTime, endTime))
            {
                this.lastCanEatState = true;
                return true;
            }
            else
            {
                this.lastCanEatState = false;
                return false;
            }
        }
    }
    public bool HaveEat;
}
