using UnityEngine;

/// <summary>
/// Empty base type for scripted effects.
/// </summary>
public class Tx : MonoBehaviour{
	// Use this for initialization
	
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
