/*
 * Start records a start time, resets the frame counter and builds a large red text style. Update
 * and OnGUI are empty, so nothing is measured or drawn.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private double lastInterval;
    private int frames = 0;
    private float currFPS;
    private GUIStyle smallFont;

	void Start ()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;

        smallFont = new GUIStyle();
        smallFont.fontSize = 30;
        GUIStyleState style = new GUIStyleState();
        style.textColor = Color.red;
        smallFont.normal = style;
    }
	
	void Update ()
    {
     
    }

    void OnGUI()
    {
         
    }
}
