/*
 * Each LateUpdate resets the child camera's local offset, sets this rig's rotation from Angle and
 * moves the rig onto LookAtTarget, so the camera keeps a fixed offset around the target.
 */
using UnityEngine;

public class ViewCamera : MonoBehaviour
{
	public Camera CurrentCamera;
	public Transform LookAtTarget;
	public Vector3 Offset = Vector3.zero;
	public Vector3 Angle = Vector3.zero;
	
	public void LateUpdate()
	{
		CheckOffset();
		CheckAngle();
		if (LookAtTarget != null)
		{
			transform.position = LookAtTarget.position;
		}
	}
	
	public void CheckOffset()
	{
		CurrentCamera.transform.localPosition = Offset;
	}
	
	public void CheckAngle()
	{
		transform.rotation = Quaternion.Euler(Angle);
	}
}
