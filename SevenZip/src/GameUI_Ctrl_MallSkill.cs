/*
 * Empty MonoBehaviour with no fields or methods; it only exists as a component.
 */
using UnityEngine;

public class GameUI_Ctrl_MallSkill : MonoBehaviour
{
}
