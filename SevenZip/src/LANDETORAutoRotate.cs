using UnityEngine;

public class LANDETORAutoRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 45 degrees per second about z, frame-rate independent; a full turn takes 8 seconds.
		this.transform.Rotate(0, 0,45 * Time.deltaTime);
	}
}
