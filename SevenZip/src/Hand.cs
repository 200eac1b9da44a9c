/*
 * Takes the held item out of the hand's hierarchy before telling it to throw.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	public Item HoldItem;
	public void Throw()
	{
		HoldItem.transform.parent = null;
		HoldItem.Throw();
	}
}
