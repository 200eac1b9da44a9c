/*
 * Holds the selected slot index of a horizontal strip and springs this object's local x to index
 * times dis. When FinishCallBack runs, it raises chooseIndexOverCallBack with the current index.
 */
using UnityEngine;

public class TomatoDragManager : MonoBehaviour {

	public float dis = 0f;
    public int m_index = 0;
    /// <summary>
    /// Setting index animates via ChangeIndex; writing m_index directly changes the value without
    /// moving anything.
    /// </summary>
    public int index
    {
        get { return m_index; }
        set
        {
            ChangeIndex(value);
        }
    }
    public GameObject[] objs;

    public delegate void ChooseIndexOverCallBack(int index);
    public event ChooseIndexOverCallBack chooseIndexOverCallBack;

    public void ChangeIndex(int _index)
    {
        float nowPos = this.gameObject.transform.localPosition.x;
        m_index = _index;
        
        // Target x is index*dis: with dis=100, index 2 and current x 430, the delta is -230, so
        // the spring aims at x=200 with y and z unchanged.
        float destinationPos = m_index * dis;

        Vector3 _ChangeValue = new Vector3(destinationPos - nowPos, 0, 0);

        // Spring strength 13, running on unscaled time in local coordinates, so it moves even when
        // the time scale is zero.
        SpringPosition sp = SpringPosition.Begin(this.gameObject, this.gameObject.transform.localPosition + _ChangeValue, 13f);
        sp.ignoreTimeScale = true;
        sp.worldSpace = false;
    }
	
	public void ChangeTeamPosition(int index1,int index2){
		
	}
	
	/// <summary>
	/// Raises the event only when a listener is subscribed, passing the stored index.
	/// </summary>
	private void FinishCallBack(){
		if(this.chooseIndexOverCallBack != null){
			this.chooseIndexOverCallBack(m_index);
		}
	}
}
