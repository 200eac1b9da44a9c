/*
 * Pressing A spawns a card at StartPointer's rotation, Radius units out. The card then rolls to
 * EndPointer, or OffsetAngle past the last card's target angle, and its CircleLink is kept in
 * CARD.
 */
using UnityEngine;
using System.Collections.Generic;

public class ENSector : MonoBehaviour
{
    public Transform StartPointer, EndPointer;
    public GameObject pCard;
    public Vector3 OffsetAngle = new Vector3(0, 0, -30);
    public float Radius = 200;
    public List<CircleLink> CARD = new List<CircleLink>();
    
	void Start () 
	{
	
	}
	
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.A))
	    {
		    AddCard();
	    }
	}

    private void SetToStartPointer(GameObject go)
    {
        go.transform.rotation = StartPointer.rotation;
    }
    private void SetRadius(GameObject go)
    {
        go.transform.localPosition = Radius * go.transform.up;
    }

    private void AddCard()
    {
        GameObject card = (GameObject)Instantiate(pCard);
        card.transform.parent = this.transform;
        card.transform.localPosition = Vector3.zero;
        card.transform.rotation = Quaternion.identity;
        SetToStartPointer(card);
        SetRadius(card);
        CircleLink Linker = card.GetComponent<CircleLink>();

        if (CARD.Count == 0)
        {
            Linker.RollTo(EndPointer.eulerAngles, this.transform);
        }
        else
        {
            // CARD is never pruned, so each new card stacks after all earlier ones.
            Linker.RollTo(CARD[CARD.Count-1].TargetAngle + OffsetAngle, this.transform);
        }        
        CARD.Add(Linker);
    }
}
