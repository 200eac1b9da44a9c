using UnityEngine;

/// <summary>
/// Has no state or behaviour; both Start and Update are empty.
/// </summary>
public class GameUI_Ctrl_PetUpdateInfo : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
