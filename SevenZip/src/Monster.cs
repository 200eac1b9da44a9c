/*
 * Presents a battle monster on screen from its Ghost data. Online activates the object, creates
 * the MOVE component, loads the body, shadow and HP bar, refreshes stats and plays Idle.
 * LateUpdate pumps the forward mover, both Echo queues and, for a living monster, the MOVE step.
 * Damage and heal results arrive through DamagePresentProcess and HealPresentProcess. These show
 * numbers, refresh the bar, pick a reaction by damage type and then check for death, whose
 * presentation depends on DeadShow.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class Monster : Pawn
{
    public enum DEADSHOW
    {
        PVE,
        CATCH,
        ETC,
    }
    
    /// <summary>
    /// CheckAlive uses this to pick the death presentation: PVE runs Dead, CATCH runs Weak and ETC
    /// does nothing.
    /// </summary>
    public DEADSHOW DeadShow;
    public MonInfo hpBar;
    public GameObject SHADOW;

    public PetBody BODY;
    public CharFrame CHARFRAME;
    public BodyFrame BODYFRAME;
    public GameObject Close_Attack;
    public string Close_Attack_Str;
    public GameObject Range_Attack;
    public string Range_Attack_Str;

    public Evn ActionOverCall = new Evn();
    public Evn AutoSkillLaunchCall = new Evn();
    public MOVE Mover;

    public Echo DelaySystem= new Echo(Echo.THREAD.Single);
    public Echo ActionDelay = new Echo(Echo.THREAD.Single);
    public List<AxFrame> CurrentSkill = new List<AxFrame>();

    public bool Edit;
    private float LaunchSkillDelay=2;

    public float viewOffset=100;
    public ForwardMoveComponent ForwardMover=new ForwardMoveComponent();

    public float AttackDelay=0.5f;
    public float SkillDelay=0.5f;
    public void Start()
    {
    }
    public void LateUpdate()
    {
        ForwardMover.Update();
        DelaySystem.Read();
        ActionDelay.Read();
        // Edit is a one-shot flag: once set, the next LateUpdate records the two attack prefab
        // names and reloads the body.
        if (Edit)
        {
            Edit = false;
            Close_Attack_Str = Close_Attack.name;
            Range_Attack_Str = Range_Attack.name;
            LoadBody();
        }
        if (GHOST!=null)
        {
            if (GHOST.Alive && Mover != null)
            {
                Mover.Progress();
            }
            if (Edit)
            {
                Check();
                Edit = false;
            }
        }
    }

    public void ChangeScale(float size)
    {
        transform.localScale *= size;
    }
    public void CheckScale(int TypeID)
    {
        // Type 2 keeps its scale and every other type is enlarged 1.5 times; repeated calls
        // compound, because ChangeScale multiplies.
        if (TypeID==2)
        {            
        }
        else
        {
            ChangeScale(1.5f);
        }
    }
    public void Online()
    {
        gameObject.SetActive(true);
        // COMReady comes first so Mover exists before LateUpdate steps it; MakeBody loads nothing
        // when GHOST is null.
        COMReady();
        MakeBody();
        Refrash();
        BODY.ANIME.Play(1f,new string[] {"Idle"});
    }
    public void COMReady()
    {
        Mover = new MOVE(transform);
    }
    public void MakeBody()
    {
        if (GHOST == null)
        {
            return;
        }
        LoadBody();
        LoadShadow();
        LoadHpBar();
    }
    private void CheckCom()
    {
        BODY = gameObject.GetComponentInChildren<PetBody>();
    }
    private void LoadBody()
    {
        // The model is looked up by the object's current name, which Pawn.Check sets from
        // GHOST.Base.monsterName.
        BODY.LoadMod(base.name);
    }
    void LoadICON()
    {
    }
    public void LoadShadow()
    {
        SHADOW = HxSingleton<HxIO>.Ins.LoadFootGo("Shadow");
        // Placing the shadow at the step anchor's origin keeps it under the monster as it moves.
        SHADOW.transform.parent = CHARFRAME.StepAnchor;
        SHADOW.transform.localPosition = Vector3.zero;
    }
    void LoadHpBar()
    {
        // The bar is created only once, and later calls keep the existing bar.
        if (hpBar == null)
        {
            hpBar = HxSingleMono<PetInfoLayer>.Ins.HPLock(GHOST);
            hpBar.LockTarget = CHARFRAME.HeadUp;
            hpBar.Reset(GHOST.Base.hp);
            hpBar.Show();
            hpBar.NameStr.text = GHOST.Base.name;
        }
    }
    
    public void SkillStart()
    {
    }
    public void Msg_GetSTAND()
    {
        BODY.ANIME.Play(1f,new string[] {"Idle"});
    }
    public void InsertEff(Eff eff)
    {
        GHOST.InsertEff(eff);
    }
    public void RefrashAllValue()
    {
        RefrashHp();
        RefrashEnhance();
    }
    public void ShowVALUE(Numerical VALUE)
    {
        HxSingleMono<WordLayer>.Ins.CheckNumerical(CHARFRAME.HeadUp, VALUE);
    }
    public void RefrashHp()
    {
        // The bar refreshes from GHOST.Copy, whereas LoadHpBar reset it with GHOST.Base.hp.
        hpBar.RefrashHp(GHOST.Copy.hp);
    }
    public void RefrashEnhance()
    {
        hpBar.RefrashEnhance(GHOST.Copy.pe, GHOST.Copy.pi);
    }
    public void Hurt(DAMAGE damage)
    {
        // Hurt is restarted with Idle queued after it. The damage's sound plays only when it has
        // one, and then the body plays its hit-back tween.
        BODY.ANIME.Play(1f,  new string[] { "Hurt","Idle" });
        if (damage.ExplowSound!=null)
        {            
            HxSingleMono<Sounder>.Ins.Play(audio,damage.ExplowSound);
        }
        BODY.HitBack();
    }
    public void Dodge()
    {
        HxSingleMono<Sounder>.Ins.Play(audio, "Dodge");
    }
    public void Block()
    {
        BODY.ANIME.Play(1f, new string[] { "Hurt","Idle" });
        HxSingleMono<Sounder>.Ins.Play(audio, "Block");
    }
    public void CheckAlive()
    {
        if (!GHOST.Alive)
        {
            switch (DeadShow)
            {
                case DEADSHOW.CATCH:
                    Weak();
                    break;
                case DEADSHOW.PVE:
                    Dead();
                    break;
                case DEADSHOW.ETC:
                    break;
                default:
                    break;
            }
        }
        else
        {
        }
    }
    public void Dead()
    {
        hpBar.Offline();
        SHADOW.SetActive(false);
        BODY.Die();
        // ShotDown is queued with 2f on DelaySystem, after the body's death presentation has
        // started.
        DelaySystem.Add(new Echo.Msg(ShotDown), new float[] { 2f });
    }
    public void Weak()
    {
        hpBar.Offline();
        // Weak keeps the object active and hangs the loaded Weak marker at HeadUp instead of
        // hiding the monster.
        GameObject ASI = Instantiate(HxSingleton<GemManager>.Ins.Load("Weak")) as GameObject;
        ASI.transform.parent = CHARFRAME.HeadUp;
        ASI.transform.localPosition = Vector3.zero;
    }
    void ShotDown()
    {
        gameObject.SetActive(false);
    }
    public void MoveToBoard(Evn.Call msg)
    {
        // Run plays first, then Idle is linked to the forward mover's end call, and the move heads
        // for the Ghost's board at speed 50.
        Move();
        ForwardMover.WhenOverCall.TempLink(Idle);
        ForwardMover.MoveTo(transform, GHOST.BOARD.transform.position,50);
    } public void ShellTo(Vector3 position)
    {
        transform.position = position;
    }
    public void Move()
    {
        BODY.ANIME.Play(2f, new string[] { "Run" });
    }
    public void Idle()
    {
        BODY.ANIME.Play(1f, new string[] { "Idle" }); ;
    }

    public void Attack(Echo.Msg msg)
    {
        BODY.ANIME.Play(1f,new string[] { "Attack","Idle"});
        // The caller's msg is queued on ActionDelay with AttackDelay after the Attack clip starts.
        ActionDelay.Add(msg, new float[] { AttackDelay});
    }
    public void Skill(Echo.Msg msg)
    {
        BODY.ANIME.Play(1f,new string[] { "Skill","Idle"});
        ActionDelay.Add(msg, new float[] { SkillDelay });
    }
    public void HealPresentProcess(HEAL heal)
    {
        HxSingleMono<WordLayer>.Ins.ShowHeal(CHARFRAME.HeadUp, heal);
        RefrashHp();
    }
    public void DamagePresentProcess(DAMAGE damage)
    {
        HxSingleMono<WordLayer>.Ins.ShowDamage(CHARFRAME.HeadUp, damage);
        RefrashHp();
        // Every type gets the text and the bar refresh. Dodge and Block play their own sounds,
        // Normal and Criticle run Hurt, and Dot and FeedBack add nothing.
        switch (damage.type)
        {
            case DAMAGE.TYPE.Dodge:
                Dodge();
                break;
            case DAMAGE.TYPE.Normal:
                Hurt(damage);
                break;
            case DAMAGE.TYPE.Criticle:
                Hurt(damage);
                break;
            case DAMAGE.TYPE.Block:
                Block();
                break;
            case DAMAGE.TYPE.Dot:
                break;
            case DAMAGE.TYPE.FeedBack:
                break;
        }
        // CheckAlive runs last, so the death presentation follows the hit reaction.
        CheckAlive();
    }
}
