/*
 * Declares a component that adds no fields or behaviour of its own.
 */
using UnityEngine;

public class HurtSound_ : MonoBehaviour {

}
