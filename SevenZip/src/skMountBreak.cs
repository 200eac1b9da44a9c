/*
 * Subclasses sk without overriding its members; Start and Update contain no statements.
 */
using UnityEngine;

public class skMountBreak : sk {
    void Start () {
	
    }
	
    void Update () {
	
    }
}
