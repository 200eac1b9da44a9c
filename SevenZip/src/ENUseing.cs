/*
 * Holds a stack of used-energy cards. Insert drops null entries, spawns a UseCard above the last
 * one, then moves every card to its slot, each Offset (60 units up) above the previous card's
 * target. Delete removes the front card and slides the rest down.
 */
using UnityEngine;
using System.Collections.Generic;

public class ENUseing : MonoBehaviour
{
    public List<UseCard> CARD = new List<UseCard>(); 
    public GameObject pCard;
    
    private Vector3 Offset = new Vector3(0, 60, 0);
        
    public void Insert(Energy en)
    {
        ArrageCard();
        MakeCard(en);
        PushCard();
    }
    
    private void MakeCard(Energy en)
    {
        GameObject card = (GameObject)Instantiate(pCard);
        card.transform.parent = this.transform;
        if (CARD.Count == 0)
        {
            card.transform.position = transform.position;
        }
        else
        {
            card.transform.position = CARD[CARD.Count-1].transform.position + Offset;
        }
        UseCard use = card.GetComponent<UseCard>();
        use.PresentEN(en);        
        CARD.Add(use);
    }

    public void ArrageCard()
    {
        for (int i = 0; i < CARD.Count;)
        {
            // Entries are nulled by DeleteAll and Delete before this runs; a card Unity has
            // destroyed also compares equal to null here.
            if (CARD[i] == null)
            {
                CARD.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }
    public void PushCard()
    {
        for (int i = 0; i < CARD.Count; i++)
        {
            if (i == 0)
            {
                CARD[i].PushTo(this.transform.position);
            }
            else
            {
                CARD[i].PushTo(CARD[i - 1].TargetPos + Offset);
            }
        }
    }

    public void DeleteAll()
    {
        for (int i = 0; i < CARD.Count; i++)
        {
            CARD[i].Delete();
            // Nulling instead of removing keeps the loop's indices valid; ArrageCard compacts the
            // list afterwards.
            CARD[i] = null;
        }

        ArrageCard();
    }

    public void Delete()
    {
        if (CARD.Count > 0)
        {
            CARD[0].Delete();
            CARD[0] = null;              
        }
        ArrageCard();
        PushCard();
    }

}
