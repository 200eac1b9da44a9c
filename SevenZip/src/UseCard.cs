/*
 * A used-energy card. PresentEN shows the skill icons and spawns a ready effect under the ghost's
 * step anchor, PushTo records TargetPos and starts SmoothMove, and Delete destroys both the effect
 * and the card.
 */
using UnityEngine;

public class UseCard : MonoBehaviour
{
    
    public LayerIcon ICON;
    public SmoothMove Mover;
    
    public Vector3 TargetPos = Vector3.zero;

    private GameObject Circle;
    private Energy CurrentEN;
    
    public void PresentEN(Energy en)
    {
        CurrentEN = en;        
        Texture Skill = HxSingleton<HxIO>.Ins.LoadSkill(CurrentEN.SkillIconStr);
        Texture Property = HxSingleton<HxIO>.Ins.LoadQualityIcon(CurrentEN.PetIconStr);
        ICON.MainTexture(new Texture[] { Property, Skill });
        AddCircle();
    }

    
    private void AddCircle()
    {
        // The effect is created only once per card, so presenting again keeps the first one.
        if (Circle == null)
        {
            Circle = HxSingleton<HxIO>.Ins.LoadSkillReady(CurrentEN.GHOST.Base.nature+"_Ready");
            Circle.transform.parent = CurrentEN.GHOST.SHELL.CHARFRAME.StepAnchor;
            Circle.transform.position = CurrentEN.GHOST.SHELL.CHARFRAME.StepAnchor.position;
        }
        
    }
    
    public void PushTo(Vector3 Pos)
    {
        TargetPos = Pos;		
		Mover.Launch(TargetPos);        
    }   
     
    public void Delete()
    {
        if (Circle != null)
        {
            Destroy(Circle);
        }
        Destroy(this.gameObject);
    }  
}
