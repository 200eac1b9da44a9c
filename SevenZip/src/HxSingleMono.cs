/*
 * Gives each MonoBehaviour type T one cached static instance, found in the scene on first use
 * through FindObjectOfType and searched for again once that instance has been destroyed. Ins reads
 * the cache, NewIns forces a fresh search or replaces the cache, and OnDestroy of any T instance
 * clears it and calls Resources.UnloadUnusedAssets.
 */
using UnityEngine;

//===
// 单例MONO
//===
public class HxSingleMono<T> : MonoBehaviour {

    private static T SINGLE;
	private static int Count = 0;        
        
    public static T Ins { 
        get { 
            return Search();
        } 
    }
        
    public static T NewIns { 
        get {
            SINGLE = default(T);
            return Search();
        } 
        set {
            SINGLE = default(T);
            SINGLE = value;
        }  
	}

    private static T Search()
    {
        if(SINGLE == null)
        {
            object single = FindObjectOfType(typeof(T));
            if(single != null)
            {
				Count++;
            }
            else
            {
				return default(T);
            }
            SINGLE = (T)single;
        }
        else if(SINGLE.ToString() == "null")
        {
            SINGLE = default(T);
            object single = FindObjectOfType(typeof(T));
            if (single == null)
            {
                Count--;
            }
            else
            {
                SINGLE = (T)single;
            }
        }
        return SINGLE;
    }

    private void OnDestroy()
    {
		SINGLE = default(T);
        Resources.UnloadUnusedAssets();
    }

}
