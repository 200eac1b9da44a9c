using UnityEngine;

/// <summary>
/// A component with no behaviour.
/// </summary>
public class GameUIAssets : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
