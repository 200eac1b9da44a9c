/*
 * Holds one drop's icon, background and name label.
 */
using UnityEngine;

public class GameUI_Ctrl_BattleQuickDrop : MonoBehaviour
{
	public UITexture Icon;

	public UITexture Icon_BG;

	public UILabel label_Name;
}
