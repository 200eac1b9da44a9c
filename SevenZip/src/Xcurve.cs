/*
 * Holds one movement preset, made of from, to, duration and curve, for PetBody to load.
 */
using UnityEngine;

public class xCurve : MonoBehaviour {
	public string Descript="Default";
	public Vector3 From=Vector3.zero;
	public Vector3 To=Vector3.zero;
	public float Duration=1;
	public AnimationCurve CURVE;
}
