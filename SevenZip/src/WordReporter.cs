/*
 * Displays a list of words one by one, each for Delay seconds, replaying the scale tween on every
 * new word.
 */
using UnityEngine;
using System.Collections.Generic;
public class WordReporter : MonoBehaviour
{    	
    public UILabel Current;
    public TweenScale Scaler;
    public float Delay = 1;
    
    private List<string> mReport;
    private float mDelay;
	
	/// <summary>
	/// Called each frame; returns false and blanks the label once Words is empty.
	/// </summary>
	public bool Report(List<string> Words)
	{
		if(Words.Count > 0)
		{
			if(mDelay <= 0)
			{
				mDelay  = Delay;
				UpdateWord(Words[0]);
			}
			else
			{
				mDelay -= Time.deltaTime;
			}
			
			// A word is removed in the same frame its countdown ends, so the next call shows the
			// following word.
			if(mDelay <= 0)
			{
				Words.RemoveAt(0);
			}
			
			return true;
		}
		else
		{
			Current.text = string.Empty;
			return false;
		}
	}
	
    private void UpdateWord(string word)
    {
        Current.text = word;
        Scaler.Reset();
        Scaler.Play(true);        
    }
}
