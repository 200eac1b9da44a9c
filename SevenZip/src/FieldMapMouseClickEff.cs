/*
 * Plays a star effect at a clicked field-map point. FieldMapClick maps the screen position into
 * world space and restarts the star's alpha and scale tweens.
 */
using UnityEngine;

public class FieldMapMouseClickEff : MonoBehaviour {
	public static FieldMapMouseClickEff Ins;

	public GameObject obj_Star;

	TweenAlpha Ta_Star;
	TweenScale Ts_Star;
	bool canPlay;

	void Awake ()
	{
		Ins = this;

		Ta_Star = obj_Star.GetComponent<TweenAlpha>();
		Ts_Star = obj_Star.GetComponent<TweenScale>();
	}

	void OnEnable ()
	{
		canPlay = true;
	}

	public void FieldMapClick (Vector3 ScreenPos)
	{
		if(!canPlay)	return;
		// Returns early, with no effect, if no camera renders this object's layer.
		Camera cam =NGUITools.FindCameraForLayer (gameObject.layer);
		if(cam==null)	return;

		Vector3 resPos = cam.ScreenToWorldPoint (ScreenPos);

		resPos.z = 0;

		obj_Star.transform.position=resPos;

		PlayStar();
	}

	void PlayStar ()
	{
		Ta_Star.Reset();
		Ta_Star.Play(true);
		Ts_Star.Reset();
		Ts_Star.Play(true);
	}
}
