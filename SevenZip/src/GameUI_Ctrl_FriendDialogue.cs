/*
 * Holds references to a friend dialog's OK and Cancel buttons and its text label, which the
 * request panels rewire.
 */
using UnityEngine;

public class GameUI_Ctrl_FriendDialogue : MonoBehaviour {
	
	public UIButtonMessage ok;
	public UIButtonMessage cancel;
	public UILabel context;
}
