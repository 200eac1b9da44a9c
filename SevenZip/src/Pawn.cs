/*
 * Base for battle units. It copies stats from a Ghost into local fields through Refrash, which
 * Assemble, Check and Insert call after GHOST is set. Check names the GameObject
 * GHOST.Base.monsterName, while Insert names it GHOST.Name. Refrash with a null GHOST leaves every
 * field unchanged.
 */
using UnityEngine;
public class Pawn : MonoBehaviour {
    public Ghost GHOST; //Pet Data
    public PartyAnchor STAND; //Set Ghost to Battle Stand
    public Party PartyPresent;//Belong to the Party
    public BattleAnchor BATTLEANCHOR;//Belongto the BattleCore BattleAnchor position
    
    public string FrameName = string.Empty;
    public eCardAttackType AttType = eCardAttackType.P;
    public eCardNature Property= eCardNature.None;
    public string nameStr = "MONSTER";
    public float Hp = 1000;    
    private int Att = 100;
    private float Chuan;
    private float Strength;
    private float Intelligence;
    private float Tech;
    private float Growth;    
    private float PhysicDef = 100;
    private float PhysicDefResist;
    private float MagicDef = 100;
    private float MagicDefResist;
    private float CriticlLv;
    private float Criticl;
    private float HitLv;
    private float Hit;
    private float DogdeLv;
    private float Dogde;
    private float TenacityLv;
    private float Tenacity;
    private float Star;
    private float DamEnhance;   // Damage Output Enhance Level
    private float DefEnhance;   // Defense Input Enhance Level

    public void Assemble(Ghost ghost)
    {
        GHOST = ghost;
        // Check runs right after the assignment, so the name and stats match the new Ghost at
        // once.
        Check();
    }
    public void Check()
    {
        if (GHOST!=null)
        {
            nameStr = GHOST.Name;
            // base.name is the GameObject's name, and Monster.LoadBody loads the model under this
            // name.
            base.name = GHOST.Base.monsterName;            
            Refrash();
        }
    }
    public void Insert(Ghost ghost)
    {
        GHOST = ghost;
        gameObject.name = GHOST.Name;
        Refrash();
    }
    public void Refrash()
    {
        if (GHOST != null)
        {
            nameStr = GHOST.Name;
            // Every stat is read from GHOST.Copy rather than GHOST.Base, and the party and battle
            // anchor are taken from the Ghost as well.
            Hp = GHOST.Copy.hp;
            AttType = GHOST.Copy.attackType;
            DamEnhance = GHOST.Copy.pe;
            DefEnhance = GHOST.Copy.pi;
            Att = GHOST.Copy.attack;
            Chuan = GHOST.Copy.pt;            
            Strength = GHOST.Copy.strength;
            Growth = GHOST.Copy.pa;
            Intelligence = GHOST.Copy.intelligence;
            Tech = GHOST.Copy.artifice;
            PhysicDef = GHOST.Copy.pd;
            MagicDef = GHOST.Copy.md;
            PhysicDefResist = GHOST.Copy.pr;
            MagicDefResist = GHOST.Copy.mr;
            CriticlLv = GHOST.Copy.criticalLevel;
            Criticl = GHOST.Copy.critical;
            Tenacity = GHOST.Copy.tenacity;
            TenacityLv = GHOST.Copy.tenacityLevel;
            Hit = GHOST.Copy.hit;
            Dogde = GHOST.Copy.dodge;
            Star = GHOST.Copy.initStar;
            PartyPresent = GHOST.PARTY;
            BATTLEANCHOR = GHOST.BATTLEANCHOR;
        }
    }
    public virtual void Delete()
    {
        // This destroys the whole GameObject, not just this component.
        DestroyObject(gameObject);
    }            
}
