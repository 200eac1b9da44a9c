/*
 * Loading progress bar that exposes itself through the static ins field and hides its object in
 * Awake.
 */
using UnityEngine;

public class GameUI_Ctrl_LoginBar : MonoBehaviour 
{
	public int max;
	public int now;
	public UISlider slider;
	public UILabel info;

	public static GameUI_Ctrl_LoginBar ins;
	void Awake()
	{
		ins = this;
		slider = gameObject.GetComponent<UISlider>();
		gameObject.SetActive(false);
	}

	public void SetBarState(BarType barType)
	{
		switch (barType)
		{
			case BarType.InitClientData:
				// Both known states show a nearly empty bar; any other state leaves the bar
				// unchanged.
				slider.sliderValue = 0.01f;
				info.text = "Initialing Configuration File";
				break;
			case BarType.InitGameData:
				slider.sliderValue = 0.01f;
				info.text = "Initialing Data";
				break;
			default:

				break;
		}
	}
	public void SetBarValue(BarType barType, int now, int max)
	{
		// Fraction of now over max: 3 of 12 gives 0.25. barType is ignored here.
		float percent = (float)now / (float)max;
		slider.sliderValue =  percent;
	}
}
