/*
 * Shows the card being upgraded. Init fills the name, level, star, attack, hp and skill labels and
 * replaces the 3D pet model under petModelRoot. SetLevel redraws the stats for a previewed level.
 */
using UnityEngine;

public class GameUI_Ctrl_UpgrateMainCard : MonoBehaviour
{
    public GameCardCtrl card;
    public int index;
    public UILabel cardName;
    public UILabel level;
    public UILabel star;
    public UILabel attack;
    public UILabel hp;
    public UILabel skillLevel;
    public GameObject petModel,petModelRoot;
    public GameUI_Ctrl_EffPlayer effPlayer;

    public void Clear()
    {
        cardName = null;
        level = null;
        star = null;
        attack = null;
        hp = null;
        skillLevel = null;
        petModel = null;
        petModelRoot = null;
        effPlayer.Clear();
    }

    public void Init()
    {
        if (card != null)
        {
            cardName.text = card.data.name;
            level.text = card.level.ToString();
            // Star and skill level both come from baseStar plus the floor of level times 0.4, so
            // baseStar 3 at level 7 gives 3 + 2 = 5.
            star.text = (card.baseStar + Mathf.FloorToInt((card.level * 0.4f))).ToString();
            attack.text = ((int)(card.data.attack + card.data.attackGrowth * card.level)).ToString();
            hp.text = (card.data.hp + card.data.hpGrowth * card.level).ToString();
            skillLevel.text = (card.baseStar + Mathf.FloorToInt((card.level * 0.4f))).ToString();
            // The previous model is destroyed first, so repeated Init calls leave only one model.
            if(petModel != null)
            {
                GameObject.Destroy(petModel);
            }
            petModel = HxSingleton<HxIO>.Ins.LoadPet(card.data.model);
            // Setting parent keeps the world transform and so changes localScale; the scale read
            // here is put back after reparenting.
            Vector3 vec = new Vector3(petModel.transform.localScale.x, petModel.transform.localScale.y, petModel.transform.localScale.z);
            Transform[] ts = petModel.GetComponentsInChildren<Transform>();
            foreach (Transform t in ts)
            {
                t.gameObject.layer = 25;
            }
            petModel.transform.parent = petModelRoot.transform;
            petModel.transform.localPosition = Vector3.zero;
            petModel.transform.localRotation = Quaternion.identity;
            petModel.transform.localScale = vec;
        }
    }

    public void SetLevel(int _level)
    {
        level.text = _level.ToString();
        // Only level, attack and hp follow _level; the star and skill text still use the card's
        // stored level.
        star.text = (card.baseStar + Mathf.FloorToInt((card.level * 0.4f))).ToString();
        attack.text = ((int)(card.data.attack + card.data.attackGrowth * _level ) ).ToString();
        hp.text = (card.data.hp + card.data.hpGrowth * _level ).ToString();
        skillLevel.text = (card.baseStar + Mathf.FloorToInt((card.level * 0.4f))).ToString();
    }
}
