/*
 * Creates one T per closed generic type on first access through Ins or Check and keeps it in the
 * public SINGLE field, counting creations in Counter.
 */
using UnityEngine;


public class HxSingleton<T> where T : new()
{
	public static T SINGLE;
    public	static int Counter = 0;
    public static T Ins
    {
        get { 
            
        return Check();
           
        }
    }

    public static T Check()
    {
		if(SINGLE == null)
		{
            SINGLE = InsAndGetSingleton();
		}
		return SINGLE;
    }

	
    public static T InsAndGetSingleton()
	{
        Counter++;
        // For a value type default(T) is not null and is used as is; a reference type gets new
        // T().
        T single = default(T) != null ? default(T) : new T();
		return single;
	}
}
