/*
 * A hand card showing one Energy. PresentEN binds card and energy both ways and refreshes the
 * icons. A press asks the owning ENPusher to Check the card, which calls FireStart to move the
 * energy to ENSendOut, unpresent it and empty the card. Hide and Show play the root, position and
 * scale tweens backwards or forwards.
 */
using UnityEngine;

public class SkillCard : MonoBehaviour 
{
    public enum STATE { NONE, Pick }
	public TweenAlpha MainRoot;
	public UILabel SkillName;
	public UITexture PropertyICON;
	public UITexture PetICON;
	public LayerIcon SkillICON;
	public TweenAlpha COVER;
	public Energy ENCurrent;
	public Energy ENSendOut;
	public ENPusher Manager;
	public CircleLink Linker;
	public TweenAlpha AlphaTweener;
    public TweenPosition PutDown;
    public TweenScale FallDown;
	public Vector3 TargetPos;

	public Color[] INK;
	
	void Start () 
	{
	    	    
	}
	
	void Update () 
	{
	    
	}

	public void OnPress(bool Pressed)
	{
		// Presses are ignored on an empty card, or while the energy's Key or its ghost's SkillKey
		// is above zero.
		if(ENCurrent == null)return;
		if(ENCurrent.Key > 0)return;
		if(ENCurrent.GHOST.SkillKey > 0)return;

		if(Pressed)
		{
			FireReady();
		}
	}
	
	public void PresentEN(Energy en)
	{
		ENCurrent = en;
		en.SHELL = this;
		RefrashData();
		Show();
	}
	
	public void RefrashData()
	{		
		if(ENCurrent != null)
		{						
			Texture Skill = HxSingleton<HxIO>.Ins.LoadSkill(ENCurrent.SkillIconStr);
			Texture Pet = HxSingleton<HxIO>.Ins.LoadPetIcon(ENCurrent.PetIconStr);
			Texture Property = HxSingleton<HxIO>.Ins.LoadQualityIcon(ENCurrent.PetIconStr);

			SkillName.text = ENCurrent.Name;
			// Quality is 1-based here, so it must lie between 1 and INK.Length; Quality 1 uses
			// INK[0].
			PropertyICON.color = INK[ENCurrent.Quality-1];
			SkillICON.MainTexture(new Texture[]{Property, Skill});
			PetICON.mainTexture = Pet;
			Show();
		}
		else
		{			
			Hide();
		}
	}

	public void ShotDown()
	{
		ENCardManager.Ins.EnergyUnPresent(ENCurrent);
		ENCurrent = null;
		RefrashData();
		Hide();
	}
	
	public void Clear()
	{
		ENCurrent = null;
		RefrashData();
	}
	

	
	public void FireReady()
	{
		Manager.Check(this);
	}
	
	public void FireStart()
	{
		// ENSendOut keeps the energy after ENCurrent is cleared, so PVEController.UsingENCard can
		// still read it.
		ENSendOut = ENCurrent;
		ENCurrent.isPresent = false;
		ENCardManager.Ins.EnergyUnPresent(ENSendOut);		
		if(audio != null)
		{
			audio.Play();
		}
		ENCurrent = null;
		RefrashData();
	}
	
	
	public void Hide()
	{
		CloseCover();
        MainRoot.Play(false);
        PutDown.Play(false);
        FallDown.Play(false);
	}
	
	public void Show()
	{
		CloseCover();
        MainRoot.Play(true);
        PutDown.Play(true);
        FallDown.Play(true);
	}
	
	public void Link(Vector3 targetAngle, Transform Aix)
	{
		Linker.RollTo(targetAngle, Aix);
	}
	
    public void Delete()
    {
        Hide();
        // The object is destroyed one second later, after Hide has started its tweens.
        Destroy(this.gameObject, 1);
    }
	
	void OnDestroy()
	{
		PropertyICON.mainTexture = null;
		PetICON.mainTexture = null;
	}
	
	public void CloseCover()
	{
		if(ENCurrent == null)return;
		if(ENCurrent.GHOST.SkillKey > 0)return;
		COVER.Play(false);
	}
	
	public void OpenCover()
	{
		COVER.Play(true);
	}
}
