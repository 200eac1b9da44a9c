/*
 * Empty MonoBehaviour: both Start and Update have no body.
 */
using UnityEngine;

/// <summary>
/// 军团面板tools
/// </summary>
public class GameUI_Ctrl_MedalTools : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
