using UnityEngine;

/// <summary>
/// Component with no behaviour of its own yet.
/// </summary>
public class GameUI_Ctrl_BearManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
