/*
 * Spins a bless wheel so that it comes to rest at the angle mapped to a bless id. StartBless picks
 * the target, and Update then moves through start, slow and stop phases driven by flags. The stop
 * phase hands the final turn to a TweenRotation. RotateStop resets the speed, time and target and
 * raises rotateStopCallBack with the id. Awake builds the id-to-angle table.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_CatLottery : MonoBehaviour {

    public GameObject bless;
    public GameObject[] tags;
    Dictionary<string, int> angle;
    public delegate void RotateStopCallBack(string id);
    public event RotateStopCallBack rotateStopCallBack;

    //开始加速
    public float startAddSpeed;
    //减速
    public float slowAddSpeed;
    //最大速度
    public float maxSpeed;
    public float nowSpeed;
    //总耗时
    public float allTime;
    public float nowTime;

    public bool start = false;
    public bool slow = false;
    public bool stop = false;
    //p暂停速度
    public int stopSpeed;
    public int stopAngle;
    string nowBlessId;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        // The table is rebuilt on each Init; StartBless with an id not listed here throws
        // KeyNotFoundException.
        angle = new Dictionary<string, int>();

        angle.Add("xzzf01", 315);
        angle.Add("xzzf02", 45);
        angle.Add("xzzf03", 90);
        angle.Add("xzzf04", 225);
        // 360 is the same facing as 0, and the tween rotates toward 360 for this id.
        angle.Add("xzzf05", 360);
        angle.Add("xzzf06", 135);
        angle.Add("xzzf07", 180);
        angle.Add("xzzf08", 270);
    }

    public void StartBless(string blessId)
    {
        start = true;
        stopAngle = angle[blessId];
        nowBlessId = blessId;
    }

    void Update()
    {
        if (start)
        {
            if (nowSpeed < maxSpeed)
            {
                // Speed ramps up and is clamped at maxSpeed, e.g. startAddSpeed 500 takes 2
                // seconds to reach a maxSpeed of 1000 from rest.
                nowSpeed += startAddSpeed * Time.deltaTime;
                if (nowSpeed > maxSpeed)
                {
                    nowSpeed = maxSpeed;
                }
            }
            bless.transform.Rotate(0, 0, nowSpeed * Time.deltaTime);
            // nowTime advances only in the start phase, so allTime includes the ramp-up.
            nowTime+=Time.deltaTime;
        }
        //到达时间了
        if (start && nowTime >= allTime)
        {
            start = false;
            slow = true;
        }
        //开始减速
        if (slow)
        {
            // Above 600 degrees per second the wheel brakes at the full rate.
            if (nowSpeed >=600)
            {
               nowSpeed -= slowAddSpeed * Time.deltaTime;
            }
            else   //最终位置没对齐，尽量对齐
            {
                // Below 600 it brakes at 1/50 of the rate and never drops under stopSpeed, e.g.
                // slowAddSpeed 500 gives 10.
                nowSpeed -= slowAddSpeed/50 * Time.deltaTime;
                if (nowSpeed <= stopSpeed)
                {
                     nowSpeed = stopSpeed;
                }
                float nowAngle = bless.transform.localRotation.eulerAngles.z;
                // spaceAngle is how far the target lies ahead, wrapped into 0 to 360. e.g. target
                // 90 and current 300 give -210, which becomes 150 and ends the slow phase, because
                // 150 is at most 170.
                float spaceAngle = stopAngle- nowAngle;

                if (spaceAngle < 0)
                {
                    spaceAngle += 360;
                }
                if (spaceAngle <=170)
                {
                    stop = true;
                    slow = false;
                    // Returning skips this frame's rotation and the stop-phase check.
                    return;
                }
 
            }
            bless.transform.Rotate(0, 0, nowSpeed * Time.deltaTime);
            
        }
        // The wheel keeps turning at its last speed until it is within 60 degrees of the target,
        // then the tween finishes the turn and the flags go idle.
        if(stop)
        {
           bless.transform.Rotate(0, 0, nowSpeed * Time.deltaTime);
            float nowAngle = bless.transform.localRotation.eulerAngles.z;
            float spaceAngle = stopAngle - nowAngle;

            if (spaceAngle < 0)
            {
                spaceAngle += 360;
            }
            if (spaceAngle <=60)
            {
                //转到对应位置
               TweenRotation tr = bless.GetComponent<TweenRotation>();
               tr.enabled =true;
               tr.from = bless.transform.localEulerAngles;   
               tr.to = new Vector3(0, 0, stopAngle);  
               tr.Reset();
               tr.Play(true);
                stop = false;
            }
        }

    }

    public void RotateStop()
    {
        // Only the counters are reset; the wheel keeps its current rotation for the next spin.
        nowTime = 0;
        nowSpeed = 0;
        stopAngle = 0;
        if (rotateStopCallBack != null)
        {
            rotateStopCallBack(nowBlessId);
        }
    }
}
