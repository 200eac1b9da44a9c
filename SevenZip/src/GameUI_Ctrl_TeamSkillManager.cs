/*
 * Fills the card's own skill slot and its extra skill slots from the card named by cardId, then
 * has each slot refresh itself through Init. An empty cardId clears every slot instead.
 */
using UnityEngine;
public class GameUI_Ctrl_TeamSkillManager : MonoBehaviour
{

    public GameUI_Ctrl_TeamSkill selfSkill;
    public GameUI_Ctrl_TeamSkill[] skills;
    public string cardId;
   

    public void Init()
    {
        // An empty cardId gives every slot a null skill, so each Init shows an empty slot.
        if (cardId.Equals(string.Empty))
        {
            selfSkill.skill = null;
            selfSkill.Init();
            for (int i = 0; i < skills.Length; i++)
            {
                    skills[i].skill = null;
                    skills[i].Init();
            }
        }
        else
        {
            // cardId must be a key in GameCards, and that card's skills array must have at least
            // as many entries as this manager's skills array, since slot i reads skills[i].
            selfSkill.skill = GameCards.Instance.dic[cardId].skill;
            selfSkill.Init();
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].skill = GameCards.Instance.dic[cardId].skills[i];
                skills[i].Init();
            }
        }
        

    }
    public void Clear()
    {

        // Forwards to each slot's Clear, which drops its widget references.
        selfSkill.Clear();
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i].Clear();
        }


    }

}
