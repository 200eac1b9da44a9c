using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Holds no state or behaviour. Start and Update are empty.
/// </summary>
public class skShield : MonoBehaviour {
// Use this for initialization
void Start () {
}

// Update is called once per frame
void Update () {
}
}
