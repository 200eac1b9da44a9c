/*
 * Lets the user drag a strip horizontally; on release it turns the strip's x position into a slot
 * index (0 to 5) and hands it to TomatoDragManager, which springs the strip there. It then
 * optionally sends a message to target.
 */
using UnityEngine;

public class TomatoDragContent : MonoBehaviour {


	public GameObject parentObj;
	public float dis = 0;
	public GameObject target;
	public string message;
	void OnPress(bool pressed){
		if (!pressed)
		{
			float nowPos = parentObj.transform.localPosition.x;
			float firstPos = nowPos - 125;
			// Offset by 125, then floored by spacing: with dis=100 and x=430, (430-125)/100 = 3.05
			// gives index 3; results are clamped to 0..5.
			int index = Mathf.FloorToInt(firstPos/dis);
            if(index<0)
            {
                index = 0;
            }
            if(index>5)
            {
                index = 5;
            }

            // Setting index goes through the property setter, which starts the spring animation
            // rather than only storing the value.
            TomatoDragManager dragManager = parentObj.GetComponent<TomatoDragManager>();
            dragManager.index = index;
			if (target != null)
			{
				target.SendMessage(message);
			}
		}
	}
	
	void OnDrag (Vector2 delta)
	{
        this.gameObject.transform.parent.localPosition += new Vector3(delta.x, 0, 0);
	}
}
