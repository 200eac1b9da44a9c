/*
 * Declares a tower list item component with no fields or behavior of its own.
 */
using UnityEngine;

public class GameUI_Ctrl_Copter_ListItem : MonoBehaviour
{

}
