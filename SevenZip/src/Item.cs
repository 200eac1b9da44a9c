using UnityEngine;

/// <summary>
/// Something a hand holds and throws, as the capture ball: once thrown it flies on from its
/// start velocity and falls under gravity.
/// </summary>
public class Item : MonoBehaviour
{
	public Vector3 Velocity;
	public Vector3 Gravity = new Vector3(0, -9.8f, 0);
	private bool flying;

	public void Throw()
	{
		flying = true;
	}

	void Update()
	{
		if (!flying)
			return;
		transform.position += Velocity * Time.deltaTime;
		Velocity += Gravity * Time.deltaTime;
	}
}
