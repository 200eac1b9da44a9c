/*
 * Shows the head icon for one team position of another player, chosen by teamIndex in
 * ServerOtherPlayerTeam.Ins.teams. An empty entry, or one without a card, shows the free-slot
 * sprite; otherwise the card icon is loaded. teamIndex must lie within the teams collection.
 */
using UnityEngine;


public class GameUI_Ctrl_OtherPlayerUpPet : MonoBehaviour
{
    //队位置
    public int teamIndex;
    //卡牌头像
    public UITexture icon;
    //空闲状态
    public UISprite freeSprite;

    public void Init()
    {
        if (ServerOtherPlayerTeam.Ins.teams[teamIndex] == null || ServerOtherPlayerTeam.Ins.teams[teamIndex].card == null)
        {
            icon.enabled = false;
            freeSprite.enabled = true;
        }
        else
        {
            icon.enabled = true;
            freeSprite.enabled = false;
            icon.gameObject.transform.localScale = new Vector3(100, 100, 100);
            string path = ClientCardData.Instance.GetClientCardCtrl(ServerOtherPlayerTeam.Ins.teams[teamIndex].card.cardId).icon;
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(path);
        }
    }
}
