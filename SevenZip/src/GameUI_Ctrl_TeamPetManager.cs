/*
 * Coordinates the six team icons and the main pet panel. It can show the player's own team by team
 * slot or by a chosen card, or another player's team through InitServerData.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamPetManager : MonoBehaviour
{
    public int listIndex;
    public GameUI_Ctrl_TeamPet[] pets;
    public GameUI_Ctrl_TeamMainPet mainPet;
    public int teamIndex = 0;

    public void Init()
    {
        for (int i = 0; i < 6; i++)
        {
            pets[i].Init();
        }
        InitMainPet(GameTeam.Instance.teams[teamIndex].card);
    }

    public int Init(string petId)
    {
        // Cards are packed to the front in team order, and maxIndex is the packed position of
        // petId, or 0 if petId is not in the team. Example: with teams 0 and 2 filled and petId in
        // team 2, the result is [c0, c2, null...] and the method returns 1.
        GameCardCtrl[] teamcards = new GameCardCtrl[6];
        int index = 0;
        int maxIndex = 0;
        for (int i = 0; i < 6; i++)
        {
            if (GameTeam.Instance.teams[i].card != null)
            {
                teamcards[index] = GameTeam.Instance.teams[i].card;
                if (teamcards[index].cardId.Equals(petId))
                {
                    maxIndex = index;
                }
                index++;
            }
        }
        for (int i = 0; i < 6; i++)
        {
            pets[i].card = teamcards[i];
            pets[i].Init();
        }
        // The panel card comes from GameCards.Instance.dic whether or not that card is in the
        // team.
        InitMainPet(GameCards.Instance.dic[petId]);
        return maxIndex;
    }

    public void Clear()
    {
        mainPet.Clear();
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].Clear();
        }
    }

    public void InitServerData()
    {
        foreach (GameUI_Ctrl_TeamPet pet in pets)
        {
            int index = pet.teamIndex;
            pet.serverCard = ServerOtherPlayerTeam.Ins.teams[index].card;
            pet.InitServerData();
        }
    }

    public void InitMainPet( GameCardCtrl card)
    {
        mainPet.card = card;
        mainPet.Init();
    }
}
