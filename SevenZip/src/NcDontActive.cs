/*
 * Removes its own game object as soon as the component wakes.
 */
using UnityEngine;

public class NcDontActive : NcEffectBehaviour
{
	public NcDontActive ()
	{
	}

	void Awake()
	{
		Destroy( gameObject );
	}

	void OnEnable()
	{
	}
}
