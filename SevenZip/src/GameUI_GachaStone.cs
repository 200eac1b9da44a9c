/*
 * Declares an empty GameUI subclass that adds no members of its own.
 */
using UnityEngine;

public class GameUI_GachaStone : GameUI {
}
