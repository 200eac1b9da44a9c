/*
 * Shows one team slot's pet and its partner: InitPet reads the card at teams[index] and shows the
 * pet and either the partner or an empty or unavailable partner spot. It splits each fight stat
 * into the base value and the partner bonus. The card and partner ids it finds are kept so
 * ClickChoosePartner can pass them, with the slot index, to the partner chooser.
 */
using UnityEngine;

public class GameUI_Ctrl_PetCompanion : MonoBehaviour
{
    public int index;

    public GameObject info;
    public GameObject peiDuiOk;
    public GameObject comRoot;
    public GameObject comIconRoot;
    public GameObject petIconRoot;
    public GameObject noOpen;
    public GameObject noPartner;

    public UILabel petName;
    public UILabel attVal;
    public UILabel attValAdd;
    public UILabel defVal;
    public UILabel defValAdd;
    public UILabel hpVal;
    public UILabel hpValAdd;

    public UITexture tx_PetIcon;
    public UITexture tx_PetBg;

    public UITexture tx_ComIcon;
    public UITexture tx_ComBg;

    /// <summary>
    /// Empty when the pet has no partner, and passed to ChoosePartner as it is.
    /// </summary>
    private string currentPartnerId = string.Empty;
    private string currentCardId = string.Empty;

    public void InitPet()
    {
        
        noPartner.SetActive(false);
        noOpen.SetActive(false);
        GameCardCtrl card = GameTeam.Instance.teams[index].card;

        // A null card means the slot is not open: it shows noOpen and hides the pet, info and
        // partner roots.
        if (card != null)
        {
            currentCardId = card.id;
            petIconRoot.SetActive(true);
            tx_PetIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[card.cardId].icon);
            tx_PetBg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + (int)card.quality);
            info.SetActive(true);
            peiDuiOk.SetActive(false);

            // Fight values must be computed before the stat labels below read them.
            card.InitFightData();
            
            string temp = GameCards.Instance.GetCompanion(card.id);
            if (!string.IsNullOrEmpty(temp))
            {
                currentPartnerId = temp;
                comRoot.SetActive(true);
                comIconRoot.SetActive(true);
                peiDuiOk.SetActive(true);
                
                GameCardCtrl com = GameCards.Instance.dic[temp];
                tx_ComIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[com.cardId].icon);
                tx_ComBg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + (int)com.quality);
                com.InitFightData();
            }
            else
            {
                currentPartnerId = string.Empty;
                // With no partner assigned, an empty partner spot is offered if the card type can
                // have one; otherwise noPartner is shown.
                if (ClientCardData.Instance.WasHavePartner(card.cardId))
                {
                    comRoot.SetActive(true);
                    comIconRoot.SetActive(false);
                }
                else
                {
                    comRoot.SetActive(false);
                    noPartner.SetActive(true);
                }
            }

            // Shows the base stat and the partner bonus separately: attack 500 with a partner
            // share of 120 shows 380 and +120.
            attVal.text = (card.CardAttackVal - card.CardPartnerAttackVal) + "";
            defVal.text = (card.CardDefVal - card.CardPartnerDefVal) + "";
            hpVal.text =(card.CardHPVal - card.CardPartnerHpVal) + "";
            petName.text = card.data.name;
            
            attValAdd.text = "+" + card.CardPartnerAttackVal;
            defValAdd.text = "+" + card.CardPartnerDefVal;
            hpValAdd.text = "+" + card.CardPartnerHpVal;
        }
        else
        {
            noOpen.SetActive(true);
            info.SetActive(false);
            petIconRoot.SetActive(false);
            comRoot.SetActive(false);
        }
    }

    public void ClickChoosePartner()
    {
        GameUI_PetCompanion.Ins.ChoosePartner(currentCardId, currentPartnerId, index);
    }
}
