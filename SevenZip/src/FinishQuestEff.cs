using UnityEngine;

public class FinishQuestEff : MonoBehaviour {

	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {
		
		
	}

}
