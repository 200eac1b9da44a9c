/*
 * Fills the equipment slots from the equipment list of the team at teamIndex, and shows, hides or
 * clears all slots together.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamEquipmentManager : MonoBehaviour
{
    public GameUI_Ctrl_TeamEquip[] equips;
    public int teamIndex = 0;

    public void Init()
    {
        // The first five slots are emptied before filling, so a slot with no matching list entry
        // stays empty.
        for (int i = 0; i < 5; i++)
        {
            equips[i].RemoveEquip();
        }
        for (int i = 0; i < GameTeam.Instance.teams[teamIndex].equipments.Count; i++)
        {
            if (GameTeam.Instance.teams[teamIndex].equipments[i] != null)
            {
                // List position i goes to slot i; a null entry leaves that slot empty.
                equips[i].equipId = GameTeam.Instance.teams[teamIndex].equipments[i].id;
                equips[i].AddEquip();
            }
            else
            {
                equips[i].RemoveEquip();
            }
        }
    }

    public void Appear()
    {
        for (int i = 0; i < equips.Length; i++)
        {
            equips[i].gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        for (int i = 0; i < equips.Length; i++)
        {
            equips[i].gameObject.SetActive(false);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < equips.Length; i++)
        {
            equips[i].Clear();
        }
    }
}
