using UnityEngine;

/// <summary>
/// Holds one perk text line inside a VIP tier row.
/// </summary>
public class GameUI_Ctrl_VipDescItem : MonoBehaviour
{
    public UILabel descLabel;

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
