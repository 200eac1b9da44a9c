/*
 * A GameUI page with no members of its own; all behaviour comes from GameUI.
 */
using UnityEngine;

public class GameUI_InviteFBFriend : GameUI {
}
