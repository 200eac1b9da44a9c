/*
 * Turns a target a quarter turn when a collider tagged City enters this trigger, then places a
 * marker to match. The iTween rotation reports back to RotateOnComplete on this object, which sets
 * the marker from the target's yaw and spins the marker's parent 90 degrees; ResetPointPos only
 * sets the marker.
 */
using UnityEngine;

public class CityCameraRotate : MonoBehaviour {

	public static CityCameraRotate instance;

	public Transform rotateTarget;
	
	public GameObject point;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "City")
		{
			RotateCamera(-1);
		}
	}

	// Use this for initialization
	void Start () {
		instance = this;
	}

	private void RotateCamera(int dir)
	{
		// Yaw is truncated to an int; with dir -1, a yaw of 90 gives a goal of 0.
		int angle = (int)rotateTarget.transform.localRotation.eulerAngles.y + dir * 90;
		iTween.RotateTo(rotateTarget.gameObject, iTween.Hash("y", angle, "time", 0.5, "easetype", iTween.EaseType.easeInOutSine, "oncomplete", "RotateOnComplete", "oncompletetarget", gameObject, "oncompleteparams", angle));        
	}

	private void RotateOnComplete(int angle)
	{
		Vector3 pos = Vector3.zero;
		float _angle = rotateTarget.transform.localRotation.eulerAngles.y;
		// DeltaAngle lets yaws near 360 also count as 0; each case allows 5 degrees of drift, and
		// if none match the marker goes to the origin.
		if (Mathf.Abs(Mathf.DeltaAngle(0f, _angle)) <= 5.0f)
		{
			pos = new Vector3(0, 0, 1);
		}
		else if (Mathf.Abs(_angle - 270) <= 5.0f)
		{
			pos = new Vector3(-1, 0, 0);
		}
		else if (Mathf.Abs(_angle - 90) <= 5.0f)
		{
			pos = new Vector3(1, 0, 0);
		}
		else if (Mathf.Abs(_angle - 180) <= 5.0f)
		{
			pos = new Vector3(0, 0, -1);
		}
		else
		{
			Debug.LogError("error : RotateCamera!");
		}

		point.transform.localPosition = pos;
		point.transform.parent.localRotation = Quaternion.Euler(new Vector3(0, point.transform.parent.localRotation.eulerAngles.y + 90f, 0));
	}

	public void ResetPointPos()
	{
		Vector3 pos = Vector3.zero;
		
		float _angle = rotateTarget.transform.localRotation.eulerAngles.y;
		if (Mathf.Abs(Mathf.DeltaAngle(0f, _angle)) <= 5.0f)
		{
			pos = new Vector3(0, 0, 1);
		}
		else if (Mathf.Abs(_angle - 270) <= 5.0f)
		{
			pos = new Vector3(-1, 0, 0);
		}
		else if (Mathf.Abs(_angle - 90) <= 5.0f)
		{
			pos = new Vector3(1, 0, 0);
		}
		else if (Mathf.Abs(_angle - 180) <= 5.0f)
		{
			pos = new Vector3(0, 0, -1);
		}
		else
		{
			Debug.LogError("error : RotateCamera!");
		}
		
		point.transform.localPosition = pos;
	}
}
