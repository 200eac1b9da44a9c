/*
 * Holds one skill's runtime data and drives it. skDtMaker builds an skDt from a GameSkillCtrl,
 * with one Fc per effect entry, and Online binds it to an sk component. Run starts the cooldown
 * and lets each Fc fill its ExpectEffect. It then either hands the presentation to the sk, whose
 * OnTrigger calls back into OnTrigger here and whose PresentOver calls Finish, or it applies the
 * effects TriggerCount times directly. Finish clears the tags and fires the over events.
 */
using System.Collections.Generic;
using UnityEngine;

public class skDt
{
    #region 技能資料
    /// <summary>
    /// 施法者
    /// </summary>
    public Ghost SKCaster = null;
    /// <summary>
    /// 運做技能
    /// </summary>
    public sk CurrentSK = null;
    #endregion

    #region 增加item
    /// <summary>
    /// 冷卻時間
    /// </summary>
    public int CD = 0;
    /// <summary>
    /// 從外部拿到資料
    /// </summary>
    public GameSkillCtrl SC = null;
    /// <summary>
    /// 攻擊目標
    /// </summary>
    public Ghost PrimaryTarget = null;
    /// <summary>
    /// 技能中斷
    /// </summary>
    public bool Break = false;

    /// <summary>
    /// 技能名稱
    /// </summary>
    public string SkName = string.Empty;
    /// <summary>
    /// 技能Id
    /// </summary>
    public string IDStr = string.Empty;
    /// <summary>
    /// 技能好壞
    /// </summary>
    public QuType Quality = QuType.BAI;
    /// <summary>
    /// 決定觸發的次數，1的時候範例不會偵測HIT次數,若有連續動作，可以一直觸發HIT
    /// 也會抓取FC
    /// </summary>
    public int TriggerCount = 1;
    /// <summary>
    /// 回合次數，每回合增加多少倍受益
    /// </summary>
    public float RoundGrowth = 1f;
    #endregion




    /// <summary>
    /// 技能的特效
    /// </summary>
    public List<Fc> FC = new List<Fc>();

    public List<Ghost> SecondryTarget = new List<Ghost>();
    /// <summary>
    /// 第三個目標的list,如果有的話
    /// </summary>
    public List<Ghost> ThirdlyTarget = new List<Ghost>();

    /// <summary>
    /// 是否displayTarget們是否为MissTarget
    /// </summary>
    public List<bool> IsMissing = new List<bool>();


    /// <summary>
    /// ETag的資料
    /// </summary>
    public List<ETag> etag = new List<ETag>();

    /// <summary>
    /// 是否有身體表演
    /// </summary>
    public bool IfPresent = true;
    public Evn WhenOverCall = new Evn();
    public Evn WhenSkillOverCall = new Evn();

    #region 資料
    /// <summary>
    /// This must run before Run or Delete. It sets CurrentSK, lets the sk take its caster and cmds,
    /// and gives every Fc a back reference to this data.
    /// </summary>
    public void Online(sk current)
    {
        ResetValaue();
        CurrentSK = current;
        CurrentSK.Online(this);
        for (int i = 0; i < FC.Count; i++)
        {
            FC[i].LogicSKDT = this;
        }
    }
    #endregion

    public void ResetValaue()
    {
        RoundGrowth = 1f;
    }
    /// <summary>
    /// 運做技能
    /// </summary>
    public void Run()
    {

        //冷卻時間的設定
        StartCoolDown();
        // Break is reset on each Run. If it becomes true during the loop, the remaining Fc entries
        // are neither cleared nor run.
        Break = false;
        for (int i = 0; i < FC.Count; i++)
        {
            if (!Break)
            {
                // ExpectEffect is cleared before Go so effects from a previous Run are not applied
                // again.
                FC[i].ExpectEffect.Clear();
                FC[i].Go();
            }

        }

        // With no primary target, or a dead one, nothing is presented and no expected effect is
        // inserted; the data just finishes.
        if (PrimaryTarget != null && PrimaryTarget.Alive)
        {
            if (IfPresent)
            {
                if (CurrentSK != null)
                {
                    CurrentSK.Run();
                }
            }
            else
            {
                // Each pass inserts the same expected effects again: with TriggerCount 3,
                // InsertEff is called three times for every Eff.
                for (int i = 0; i < TriggerCount; i++)
                {
                    OnTrigger();
                }
                Finish();
            }
        }
        else
        {
            Finish();
        }
    }

    public void PresentOff()
    {
        IfPresent = false;
    }
    public void PresentOn()
    {
        IfPresent = true;
    }



    public void StartCoolDown()
    {
        // Without SC, as for the basic attack, CD keeps its current value.
        if (SC != null)
        {
            CD = SC.cooldown;
        }
    }


    /// <summary>
    /// 輸出效果,技能觸發的時候
    /// </summary>
    public void OnTrigger()
    {
        for (int i = 0; i < FC.Count; i++)
        {
            Fc f = FC[i];
            for (int k = 0; k < f.ExpectEffect.Count; k++)
            {
                Eff p = f.ExpectEffect[k];
                p.to.InsertEff(p);
            }
        }
    }

    /// <summary>
    /// 被打到的時候
    /// </summary>
    public void SaveTag(ETag tag)
    {
        etag.Add(tag);
    }
    /// <summary>
    /// 完成所有事
    /// </summary>
    public void Finish()
    {

        // Tags are cleared before the events fire, and WhenSkillOverCall runs before WhenOverCall.
        etag.Clear();
        WhenSkillOverCall.Go();
        WhenOverCall.Go();
    }
    #region System
    public void Delete()
    {
        // This needs Online to have set CurrentSK; it destroys that skill's game object.
        CurrentSK.Delete();
    }
    #endregion
}
/// <summary>
/// Records one damage or heal from one Ghost to another, stored in skDt.etag through SaveTag.
/// </summary>
public class ETag
{
    #region Rule
    public TYPE type = TYPE.Damage;
    public Ghost From = null;
    public Ghost To = null;
    public float Value = 0f;
    public enum TYPE
    {
        Damage,
        Heal
    }
    #endregion
}
/// <summary>
/// Builds skDt objects either from a GameSkillCtrl, with or without a caster, or as a basic attack
/// with fixed Fc entries.
/// </summary>
public class skDtMaker : HxSingleton<skDtMaker>
{
    /// <summary>
    /// 設定技能的資料
    /// </summary>
    /// <param name="gsc"></param>
    public skDt LoadSkillDt(GameSkillCtrl gsc)
    {

        skDt dt = new skDt();
        dt.SkName = gsc.name;
        // This overwrites the name from the line above, so SkName ends as gsc.EF_01.
        dt.SkName = gsc.EF_01;
        dt.IDStr = gsc.skillid;
        dt.SC = gsc;
        dt.Quality = gsc.quality;

        // One Fc is added per entry in gsc.effects, in array order.
        for (int i = 0; i < gsc.effects.Length; i++)
        {
            Fc fc = LxFcMaker.Ins.Assemble(gsc.effects[i]);
            dt.FC.Add(fc);
        }
        return dt;
    }
    /// <summary>
    /// 設定技能的資料
    /// </summary>
    /// <param name="caster"></param>
    /// <param name="gsc"></param>
    public skDt LoadSkillDt(Ghost caster, GameSkillCtrl gsc)
    {
        skDt dt = new skDt();
        dt.SKCaster = caster;
        dt.SkName = gsc.name;
        dt.SkName = gsc.EF_01;
        dt.IDStr = gsc.skillid;
        dt.SC = gsc;
        dt.Quality = gsc.quality;

        for (int i = 0; i < gsc.effects.Length; i++)
        {
            Fc fc = LxFcMaker.Ins.Assemble(gsc.effects[i]);
            dt.FC.Add(fc);
        }
        return dt;
    }
    /// <summary>
    /// 普通攻擊
    /// </summary>
    /// <param name="caster"></param>
    public skDt LoadAttackDt(Ghost caster)
    {
        skDt dt = new skDt();
        dt.SKCaster = caster;
        dt.SkName = "普通攻击";
        dt.IDStr = "NONE";
        // Fc_100 targets the primary target and Fc_0 follows it; no SC is set, so StartCoolDown
        // leaves CD at 0.
        Fc_100 fc1 = new Fc_100();
        fc1.TargetType = SkillEffectTarget.Primary;
        Fc_0 fc2 = new Fc_0();
        dt.FC.Add(fc1);
        dt.FC.Add(fc2);
        return dt;
    }

}
