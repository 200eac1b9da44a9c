// Stands in for engine-side script packs: the effect pack's NcEffectBehaviour, and the camera scripts SmoothFollow and SmoothLookAt.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
	}

	// Passes a speed change to every effect behaviour on target and under it.
	protected static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		if (target == null) return;
		foreach (NcEffectBehaviour nc in target.GetComponentsInChildren<NcEffectBehaviour>(true))
			nc.OnUpdateEffectSpeed(fSpeedRate, true);
	}
}

// Keeps the camera distance behind and height above target, turning with it (plus Rotate degrees),
// damped; the distance starts at startDis and eases out to distance.
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	public float Rotate;
	float mDistance = 10f;

	public float startDis
	{
		get { return mDistance; }
		set { mDistance = value; }
	}

	protected void LateUpdate()
	{
		if (target == null) return;
		float dt = Time.deltaTime;
		float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y + Rotate, rotationDamping * dt);
		float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * dt);
		mDistance = Mathf.Lerp(mDistance, distance, heightDamping * dt);
		Vector3 pos = target.position - Quaternion.Euler(0f, angle, 0f) * Vector3.forward * mDistance;
		pos.y = y;
		transform.position = pos;
		transform.LookAt(target);
	}
}

// Turns the camera towards target, damped.
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6f;

	protected void LateUpdate()
	{
		if (target == null) return;
		Quaternion look = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, look, damping * Time.deltaTime);
	}
}
