/*
 * Wraps Mathf.SmoothDamp for one float, keeping its velocity between calls, so each smoothed value
 * needs its own instance.
 */
using UnityEngine;


public class SmoothValue  {

	float V=0;
	public float SmoothFloat(float Current,float To,float time)
	{
		float r=Mathf.SmoothDamp(Current,To,ref V,time);
		return r;
	}
   
	
}
