/*
 * Drives one skill slot of a team panel from the GameSkillCtrl in skill. Init is the full refresh:
 * it hides the slot when skill is null or its skillid is not in ClientSkillData, and otherwise
 * fills the icon, name, quality, level and star. AddSkill and RemoveSkill show or hide a slot
 * whose widgets are already set up. Both Init and AddSkill apply the same gates in order: a locked
 * skill shows a lock or unlock button and stops, then a stage shortfall shows stageFix and stops,
 * and only then can the fix marker appear.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamSkill : MonoBehaviour
{


    /// <summary>
    /// Set by Init to the bound skill's id, and left empty when the slot has no skill or the skill
    /// has no client data.
    /// </summary>
    public string skillId = string.Empty;
    public UITexture icon;//技能icon
    public UISprite skillQuality;//技能品质品阶 （一阶，二阶。。。。或者金色银色）
    public UILabel skillName;//技能名称
    /// <summary>
    /// Assigned by the manager before Init or AddSkill is called; every display step reads from it.
    /// </summary>
    public GameSkillCtrl skill;//技能
    public int index;          //技能关联index
    /// <summary>
    /// Copied from skill.cardId so the slot remembers which card its skill belongs to.
    /// </summary>
    public string cardId;     //用来显示需要修正的那一方底部技能与哪个卡片关联
    public UISprite star;     //品级
    public UILabel level;     //等级
    public GameObject eff;
    public UITexture lockIcon;//解锁
    public UITexture unlockBtn;//解锁按钮
    public UITexture fix;
    public UITexture stageFix;
    public GameUI_Ctrl_EffPlayer effP;
    /// <summary>
    /// 清除技能
    /// </summary>
    public void Clear()
    {
        // Drops the widget references; any later AddSkill, RemoveSkill or Init on this slot would
        // need them reassigned first.
        icon = null;
        skillQuality = null;
        skillName = null;
        star = null;
        level = null;
        eff = null;
        lockIcon = null;
        unlockBtn = null;
    }
    /// <summary>
    /// 播放解锁特效
    /// </summary>
    public void UnlockEff()
    {
        // Plays the unlock effect through effP, which must be assigned in the scene.
        effP.Play();
    }


    /// <summary>
    /// 增加技能
    /// </summary>
    public void AddSkill()
    {
        //技能ICON

        this.icon.enabled = true;

        //给ICON 开启碰撞体激活EnterView
        {
            // The collider here sits on the icon's own object, while Init toggles the collider on
            // this slot's object.
            BoxCollider box = this.icon.gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = true;
            }
        }

        //技能名称文字
        this.skillName.text = this.skill.name;

        //技能所属卡
        this.cardId = this.skill.cardId;

        level.enabled = true;
        star.enabled = true;

        this.level.text = this.skill.level.ToString();

        // The star strip is widened 60 units per quality step, so a quality of 3 gives a local
        // scale of (180, 60, 1).
        this.star.gameObject.transform.localScale = new Vector3(60 * ((int)this.skill.quality), 60, 1);
        //设置特效
        if (eff != null)
        {
            eff.SetActive(true);
        }

        // Lock handling runs only on slots that have a lockIcon, and it also expects unlockBtn,
        // stageFix and fix to be assigned.
        if (lockIcon != null)
        {
         
            
                if (skill.beLock)
                {
                    // Half alpha dims a locked icon; CanUnLock then picks between the unlock
                    // button and the plain lock icon.
                    icon.color = new Color(1f,1f,1f,0.5f);
                    //shader默认1 1 1 0 不对需求处理 只好使用这种方式来设置 

                    if (skill.CanUnLock)
                    {
                        unlockBtn.enabled = true;
                        lockIcon.enabled = false;
                        stageFix.enabled = false;
                        fix.enabled = false;
                    }
                    else
                    {
                        lockIcon.enabled = true;
                        unlockBtn.enabled = false;
                        stageFix.enabled = false;
                        fix.enabled = false;
                    }
                    // A locked skill returns here, so the stage and bonus markers below stay
                    // hidden.
                    return;
                }
                else
                {
                    lockIcon.enabled = false;
                    unlockBtn.enabled = false;
                    icon.color = new Color(1f,1f,1f,1f);
                }
         
        
        }

        // Both markers are reset first so a slot that is being reused never keeps an old marker.
        if (stageFix != null)
        {
            stageFix.enabled = false;
            if (fix != null)
            {
                fix.enabled = false;
            }
            // When the stage requirement is not met, only stageFix shows and the bonus check is
            // skipped.
            if (!skill.StageEnough)
            {
                stageFix.enabled = true;
                return;
            }
        }
            // The bonus marker appears only for a skill with index 0 that has a card id found in
            // GameCards. It lights when the card's own skill, or its second entry in skills, has
            // the same type as this skill. Either match is enough.
            if (fix != null)
            {
                fix.enabled = false;
                //用来显示骑兵类型技能加成
                if (skill.index == 0 && skill.cardId != null && !skill.cardId.Equals(string.Empty))
                {
                    if(GameCards.Instance.dic.ContainsKey(skill.cardId))
                    {
                        GameCardCtrl tempCon = GameCards.Instance.dic[skill.cardId];
                        
                        if (tempCon.skill != null)
                    {
                        if (tempCon.skill.type.Equals(skill.type))
                        {
                            fix.enabled = true;
                        }
                    }
                    if (tempCon.skills.Length > 1 && tempCon.skills[1] != null)
                    {
                        if (tempCon.skills[1].type.Equals(skill.type))
                        {
                            fix.enabled = true;

                        }
                    }
                        
                    }
                    
                }
            }
        
    }

    /// <summary>
    /// Hides every part of the slot without touching skill or skillId, so a later AddSkill can show
    /// the same skill again.
    /// </summary>
    public void RemoveSkill()
    {
        //ICON  
        this.icon.enabled = false;

        //给ICON 关闭碰撞体激活EnterView
        {
            BoxCollider box = this.icon.gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = false;
            }
        }

        //名称  
        this.skillName.text = string.Empty;

        //等级
        level.enabled = false;
        star.enabled = false;

        //lock
        if (lockIcon != null)
        {
            lockIcon.enabled = false;
            unlockBtn.enabled = false;
        }

        if (eff != null)
        {
            eff.SetActive(false);
        }
        if (fix != null)
        {
            fix.enabled = false;
        }
        if (stageFix != null)
        {
            stageFix.enabled = false;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // A null skill clears skillId and hides every widget, which leaves the slot visibly empty.
        if (this.skill == null)
        {

            this.skillId = string.Empty;

            this.icon.enabled = false;

            // This collider belongs to the slot object itself, not to the icon as in AddSkill.
            BoxCollider box = this.gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.enabled = false;
            }
            this.skillQuality.enabled = false;
            this.skillName.enabled = false;

            level.enabled = false;
            star.enabled = false;

            if (this.lockIcon != null)
            {
                this.lockIcon.enabled = false;
                unlockBtn.enabled = false;
                icon.color = new Color(1f,1f,1f,1f);
            }
            if (fix != null)
            {
                fix.enabled = false;
            }
            if (this.stageFix != null)
            {
                stageFix.enabled = false;
            }
            
            if (this.eff != null)
            {
                this.eff.SetActive(false);
            }
        }
        else
        {

            // From here the slot is filled from skill; skillId is cleared again below if the skill
            // has no client data.
            this.skillId = this.skill.id;

            //技能ICON

            this.icon.enabled = true;

            //给ICON 开启碰撞体激活EnterView
            {
                BoxCollider box = this.gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {
                    box.enabled = true;

                }
            }
            this.skillQuality.enabled = true;
            this.skillName.enabled = true;

            level.enabled = true;
            star.enabled = true;



            // Setting the "not yet read" marker drops the skill's cached level, so the read below
            // works it out again from its card's base star and current level.
            this.skill.level = GameTools.NODEFINEINT;

            this.level.text = this.skill.level.ToString();

            this.cardId = skill.cardId;

            // A skill id missing from ClientSkillData hides the slot like an empty one and returns
            // before any texture or name is loaded.
            if (!ClientSkillData.Instance.dic.ContainsKey(this.skill.skillid))
            {
                this.skillId = string.Empty;
                this.icon.enabled = false;

                BoxCollider box = this.gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {
                    box.enabled = false;
                }
                this.skillQuality.enabled = false;
                this.skillName.enabled = false;

                level.enabled = false;
                star.enabled = false;

                if (this.eff != null)
                {
                    this.eff.SetActive(false);
                }
                return;
            }

            // Same width rule as AddSkill: 60 units for each quality step.
            this.star.gameObject.transform.localScale = new Vector3(60 * ((int)skill.quality), 60, 1);

            //技能名称文字
            this.skillName.text = this.skill.name;
            // The name colour, the icon texture and the quality sprite are all keyed off this
            // skill's own data.
            this.skillName.color = GameTools.GetSkillColor(skill.quality);
            this.icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(this.skill.icon);
            //技能品质
            this.skillQuality.spriteName = "Q_" + ((int)this.skill.quality).ToString();

            //lock
            if (lockIcon != null)
            {
                
                    // Same lock rules as AddSkill, but stageFix and fix are null-checked here
                    // because Init may run on slots without them.
                    if (skill.beLock)
                    {

                        icon.color = new Color(1f, 1f, 1f, 0.5f);
                        //shader默认1 1 1 0 不对需求处理 只好使用这种方式来设置 

                        if (skill.CanUnLock)
                        {
                            unlockBtn.enabled = true;
                            lockIcon.enabled = false;
                            if (stageFix != null)
                            {
                                stageFix.enabled = false;
                            }
                            if (fix != null)
                            {
                                fix.enabled = false;
                            }
                        }
                        else
                        {
                            lockIcon.enabled = true;
                            unlockBtn.enabled = false;
                            if (stageFix != null)
                            {
                                stageFix.enabled = false;
                            }
                            if (fix != null)
                            {
                                fix.enabled = false;
                            }
                        }
                        // Returning here skips turning on eff below, so a locked skill's effect
                        // object keeps the state it already had.
                        return;
                    }
                    else
                    {
                        lockIcon.enabled = false;
                        unlockBtn.enabled = false;
                        icon.color = new Color(1f,1f,1f,1f);
                    }
              
            }

            // In Init the effect is turned on only for unlocked skills, after the lock check.
            if (eff != null)
            {
                eff.SetActive(true);
            }

            // Same stage gate as AddSkill: a stage shortfall shows stageFix and ends the refresh.
            if (stageFix != null)
            {
                this.stageFix.enabled = false;
                if (fix != null)
                {
                    fix.enabled = false;
                }
                if(!skill.StageEnough)
                {
                    stageFix.enabled = true;
                    return;
                }
            }
                // Same bonus rule as AddSkill: index 0, a known card, and a type match on the
                // card's skill or its second skill.
                if (fix != null)
                {
                    fix.enabled = false;
                    //用来显示骑兵类型技能加成
                    if (skill.index == 0 && skill.cardId != null && !skill.cardId.Equals(string.Empty))
                    {
                        if(GameCards.Instance.dic.ContainsKey(skill.cardId))
                        {
                            GameCardCtrl tempCon = GameCards.Instance.dic[skill.cardId];
                        
                        if (tempCon.skill != null)
                        {
                            if (tempCon.skill.type.Equals(skill.type))
                            {
                                fix.enabled = true;
                            }
                        }
                        if (tempCon.skills.Length > 1 && tempCon.skills[1] != null)
                        {
                            if (tempCon.skills[1].type.Equals(skill.type))
                            {
                                fix.enabled = true;
                            }
                        }
                            
                        }
                        
                    }
                }
            
        }
    }
}
