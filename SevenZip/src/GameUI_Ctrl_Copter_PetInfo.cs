/*
 * Shows one pet card slot and tracks its state. Init shows the name and level for a card with data
 * and marks the slot FULL; otherwise it hides them and marks the slot FREE. Hide hides them, marks
 * the slot CLOSE and uses the lock sprite.
 */
using UnityEngine;

public class GameUI_Ctrl_Copter_PetInfo : MonoBehaviour
{
    public int index;
    public UITeamState state;
    public GameCardCtrl card;
    public UILabel name;
    public UILabel star;
    public UISprite starName;
    public UILabel level;
    public UILabel levelName;
    public MeshRenderer render;
    public UISprite nature;
    public UISprite type;
    public UISprite kuang;
    public UISprite cardSprite;

    public void Init(GameCardCtrl _card)
    {
        card = _card;
        // kuang is made fully opaque on every Init, whichever branch follows.
        kuang.alpha = 1f;
        // A card without data is treated the same as a null card.
        if (card != null && card.data != null)
        {
            name.enabled = true;
            name.text = card.data.name;

            // Neither Init nor Hide changes star, starName, nature or type.
            levelName.enabled = true;
            level.enabled = true;
            level.text = card.level.ToString();
            render.enabled = true;
            state = UITeamState.FULL;
            cardSprite.spriteName = "kapai";
        }
        else
        {
            name.enabled = false;
            level.enabled = false;
            levelName.enabled = false;
            render.enabled = false;
            state = UITeamState.FREE;
            cardSprite.spriteName = "Free";
        }
    }

    public void Hide()
    {
        name.enabled = false;
        level.enabled = false;
        levelName.enabled = false;
        render.enabled = false;
        state = UITeamState.CLOSE;
        cardSprite.spriteName = "Lock";
    }
}
