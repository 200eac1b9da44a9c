/*
 * Keeps a fanned hand of skill cards around this object. A draw prunes cards whose energy is gone,
 * builds a card for the next energy from ENCardManager at StartPointer, then rolls every card into
 * place: the first to EndPointer, each later one OffsetAngle past the previous card. When a card
 * is played, Check fires it, prunes it, queues a relayout 0.2 seconds later on the Echo queue
 * polled in Update, and reports the card to PVEController.
 */
using UnityEngine;
using System.Collections.Generic;

public class ENPusher : MonoBehaviour {
	public List<SkillCard> Cards = new List<SkillCard>();
	public SkillCard FireReady;
	public Transform StartPointer;
    public Transform EndPointer;
    public GameObject pCard;
    public Vector3 OffsetAngle = new Vector3(0, 0, -5);
    public float Radius = 1000;	


	
    private Echo EchoSystem = new Echo(Echo.THREAD.Single);

    private Vector3 Offset = new Vector3(100, 0, -10);
    private Ticker LaunchDelay = new Ticker();

    public void Update()
    {
        EchoSystem.Read();
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            DrawCard();
        }
    }


    public void DrawCard()
    {
        ArrageCard();
        DrawSkillCard();
        PushCard();
    }
    
    private void DrawSkillCard()
    {
        // No card is made when the manager has no energy to give.
        Energy en = ENCardManager.Ins.SearchEN();
		if(en == null)return;
        SkillCard card = MakeCard();
        card.gameObject.SetActive(false);
        SetToStartPointer(card);
        SetRadius(card);
        card.Manager = this;
        card.PresentEN(en);
		card.gameObject.SetActive(true);
        Cards.Add(card);
    }
	
	private void SetToStartPointer(SkillCard card)
    {
        card.transform.rotation = StartPointer.rotation;
    }
	
	private void SetRadius(SkillCard card)
    {
        // Must follow SetToStartPointer, since the card is placed Radius units along its already
        // rotated up vector.
        card.transform.localPosition = Radius * card.transform.up;
    }
    
    private void ArrageCard()
    {
        // The index advances only when nothing is removed, so the element shifted into slot i is
        // checked as well.
        for (int i = 0; i < Cards.Count; )
        {
			if(Cards[i].ENCurrent == null)
			{
				Cards[i].Delete();
				Cards.RemoveAt(i);
			}
			else
			{
                i++;
			}
        }
    }
	
	private void PushCard()
    {       
        for (int i = 0; i < Cards.Count; i++)
        {
            if (i == 0)
            {
                Cards[i].Link(EndPointer.eulerAngles, this.transform);
            }
            else
            {
                // Chains from the previous card's target angle, not its current one, so the layout
                // holds even while earlier cards are still rolling.
                Cards[i].Link(Cards[i - 1].Linker.TargetAngle + OffsetAngle, this.transform);
            }    
        }        
    }


    private SkillCard MakeCard()
    {
        GameObject card = (GameObject)Instantiate(pCard);
        card.transform.parent = this.transform;
        card.transform.localPosition = Vector3.zero;
        card.transform.rotation = Quaternion.identity;
		return card.GetComponent<SkillCard>();
    }

	public void ENLock()
	{
		for(int i=0 ; i<ENCardManager.Ins.SkillEN.Count ; i++)
		{
			Energy en = ENCardManager.Ins.SkillEN[i];
			if(en != null) en.Lock();			
		}
	}
	
	public void ENUnLock()
	{
		for(int i=0 ; i<ENCardManager.Ins.SkillEN.Count ; i++)
		{
			Energy en = ENCardManager.Ins.SkillEN[i];
			if(en != null) en.UnLock();
		}
	}

	public void Check(SkillCard skill)
	{
		FireReady = skill;
		FireReady.FireStart();
		ArrageCard();
        EchoSystem.Add(new Echo.Msg(PushCard),0.2f);
		PVEController.Ins.UsingENCard(skill);
	}
}
