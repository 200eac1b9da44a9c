/*
 * Holds the GameUIType that GameUI_Ctrl_BtnOpenState reads to find this button's unlock level.
 */
using UnityEngine;

public class GameUI_Ctrl_ButtonUIType : MonoBehaviour
{
    public GameUIType uiType;
    public int mnType;
}
