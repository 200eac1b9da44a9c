/*
 * Quits the application whenever it is paused while isBegin is set; resuming only logs, and the
 * static Ins points at the most recently awakened instance.
 */
using UnityEngine;

public class EnterBackgroundCtrl : MonoBehaviour {

    public static EnterBackgroundCtrl Ins;
    public bool isBegin;

    void Awake()
    {
        Ins = this;
    }

    void OnApplicationPause(bool isPause)
    {
        if (isBegin)
        {
            if (isPause)
            {
                Debug.Log("Pause");
                Application.Quit();
            }
            else
            {
                Debug.Log("notPause");
            }
        }
    }
}
