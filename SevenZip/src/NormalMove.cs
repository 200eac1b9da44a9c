/*
 * Moves the object in a straight line toward a point at Speed units per second. Launch works out
 * the direction and distance and starts a coroutine that steps the position each frame, then calls
 * Callback.Go() once the distance is covered.
 */
using UnityEngine; 
using System.Collections;
 
public class NormalMove : MonoBehaviour
{
	public Vector3 Aix=Vector3.one;

	public float Speed=10;
	/// <summary>
	/// Remaining distance, counted down by the coroutine.
	/// </summary>
	public float MoveRange=0;
	private Vector3 Dir;
	public Evn Callback=new Evn();
	
	public void SendMessage()
	{
		Callback.Go();
	}
	public void CalculateRange()
	{
	}
	
	public void Launch(Vector3 Postion)
	{
		Dir=Postion-this.transform.position;
		Dir.Normalize();
		// Aix scales the unit direction, so a zero component freezes that axis, e.g. from the
		// origin to (3,4,0) with Aix (1,0,1) the direction becomes (0.6,0,0), and over the
		// distance 5 the object ends at (3,0,0).
		Dir.Scale(Aix);
		MoveRange=Vector3.Distance(Postion,this.transform.position);
        // Each call starts another coroutine without stopping earlier ones, and all of them share
        // Dir and MoveRange.
        StartCoroutine(Action());
	}

    IEnumerator Action()
    {
        bool Act = true;

        while (Act)
        {
            float Delta = Speed * Time.deltaTime;
            MoveRange -= Delta;
            if (MoveRange <= 0)
            {
                // Trims the last step so there is no overshoot, e.g. Delta 1 with 0.4 left drives
                // MoveRange to -0.6, and Delta becomes 0.4.
                Delta += MoveRange;
                Act = false;
            }
            this.transform.position += Dir * Delta;
            yield return true;
        }
        SendMessage();
        Debug.Log("IEnumerator over");
    }
}
