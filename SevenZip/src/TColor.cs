using UnityEngine;

/// <summary>
/// Colour fade of a widget: Show turns the object on and moves the colour from From to To over
/// Duration seconds.
/// </summary>
public class TColor : MonoBehaviour
{
	public UIWidget Target;
	public Color From = new Color(1f, 1f, 1f, 0f);
	public Color To = Color.white;
	public float Duration = 0.5f;
	private float passed = -1f;

	public void Show()
	{
		gameObject.SetActive(true);
		passed = 0f;
		Target.color = From;
	}

	void Update()
	{
		if (passed < 0f)
			return;
		passed += Time.deltaTime;
		float t = Mathf.Clamp01(passed / Duration);
		Target.color = Color.Lerp(From, To, t);
		if (t >= 1f)
			passed = -1f;
	}
}
