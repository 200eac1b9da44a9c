/*
 * Cycles the object's x scale through 20, 30 and 10, one step every 0.6 seconds, through a
 * self-rescheduling Invoke.
 */
using UnityEngine;

public class GameUI_Ctrl_ShengLue : MonoBehaviour {
    public int count = 1;
	
	void Start () {
        Add();
	}

    void Add() 
    {
        count++;
        if (count == 4) 
        {
            count = 1;
        }
        gameObject.transform.localScale = new Vector3(count * 10, 10, 1);
        Invoke("Add", 0.6f);

    }
}
