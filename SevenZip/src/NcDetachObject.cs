/*
 * Adds a component to a parent object that keeps a linked object and passes effect speed changes
 * on to it.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour
{
	public GameObject m_LinkGameObject;

	public NcDetachObject ()
	{
	}

	public static NcDetachObject Create( GameObject parentObj, GameObject linkObject )
	{
		NcDetachObject script = parentObj.AddComponent< NcDetachObject>();
		script.m_LinkGameObject = linkObject;

		return script;
	}

	/// <summary>
	/// Changes made outside runtime are ignored here.
	/// </summary>
	public override void OnUpdateEffectSpeed (float fSpeedRate, bool bRuntime)
	{
		// 런타임시만
		if( bRuntime == true )
			AdjustSpeedRuntime( m_LinkGameObject, fSpeedRate );
	}
}
