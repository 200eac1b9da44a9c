/*
 * Animates a slot reel by scrolling the texture offset of its UITexture material. Run starts an
 * acceleration phase capped at speedYMax. Once nowTime reaches stopTime, Update plans a constant
 * deceleration, brings the reel to rest, snaps the offset to target/count and raises gameSlotStop
 * with index. Init resets all motion state and must be called before each new Run.
 */
using UnityEngine;

public class GameUI_Ctrl_Slot : MonoBehaviour 
{
    private Material mat;
    public int index = 0;
    public float speedY = 0f;
    public float speedYAdd = 0f;
    public float speedYMinus = 0f;
    public float speedYMax = 0f;
    public float speedYMin = 0f;
    public float offsetY = 0f;
    public int count;
    public delegate void GameSlotStop(int index);
    public event GameSlotStop gameSlotStop;
    public int target = 0;
    public float targetOffset = 0f;
    public float stopTime;
    public float nowTime = 0f;
    public float slowTime = 0f;
    public bool start = false;
    public bool slow = false;
    public bool stop = false;

    void Awake()
    {
        mat = gameObject.GetComponent<UITexture>().material;
    }

	public void Update () 
    {
        if (start) 
        {
            speedY += speedYAdd * Time.deltaTime;//当前速度（1道到12速度相差0.1）
            if (speedY >= speedYMax) speedY = speedYMax;
            nowTime += Time.deltaTime;
        }
        if(start || stop)
        {
            offsetY += speedY * Time.deltaTime ;//叠加偏移量
            if (offsetY >= 0.91) offsetY = offsetY - 0.9090909f;//如果偏移量大于0.9090909就回滚
            mat.SetTextureOffset("_MainTex", new Vector2(0, offsetY));
        }
        if (nowTime >= stopTime && start)//进入减速
        {
            start = false;
            stop = true;
            // Example: count 10 and target 3 give a targetOffset of 0.3.
            targetOffset = (1f / count) * target;

            float tt = 0;

            // tt is the forward distance to the target. With offsetY 0.5 and targetOffset 0.3, the
            // else branch gives tt = 10/10 - 0.5 + 0.3 = 0.8.
            if (targetOffset > offsetY)
            {
                tt = targetOffset - offsetY;
            }
            else 
            {
                tt = (10f / count) - offsetY + targetOffset;
            }
            // From v² = 2ad, this rate stops the reel after it travels tt + 4.5454545. With speedY
            // 2 and tt 0.8, the rate is about -0.374.
            speedYMinus = -(speedY * speedY) / 2 / (tt + 4.5454545f);
        }
        if (stop) 
        {
            speedY += speedYMinus * Time.deltaTime;
            if (speedY <= 0f)
            {
                speedY = 0f;
                stop = false;
                // The snap places the texture exactly at targetOffset, wherever the deceleration
                // ended.
                mat.SetTextureOffset("_MainTex", new Vector2(0, targetOffset));
                if (gameSlotStop != null) gameSlotStop(index);
            }
        }

    }

    public void Init() 
    {
        start = false;
        slow = false;
        stop = false;
        offsetY = 0f;
        nowTime = 0f;
        speedY = 0f;
        mat.SetTextureOffset("_MainTex", new Vector2(0, 0));
    }
    
    public void Run()
    {
        start = true;
    }

}
