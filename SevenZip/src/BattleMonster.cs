/*
 * Builds the in-battle Ghost records for both parties from the fight data held by the FightData
 * singleton. Player members come from playerFightDatas in CreatePlayerMonster. Enemy members come
 * from one of three sources chosen by SearchEnemy, and each source is taken out of FightData as it
 * is read. Both paths use MakeGhost to pair the source Fighter (Base) with a separate Copy, then
 * load attack and skill data for each ghost. Null fighters become null slots in the member list,
 * so list positions match fighter positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleMonster : HxSingleton<BattleMonster>
{
	public enum PlayerType{ PVP, PVE  };
	int Wave;
    public BattleParty PLAYER = new BattleParty();
	public BattleParty ENEMY = new BattleParty();
	
	public void CreatePlayerMonster(PlayerType type)
	{
		Wave = 0;
		PLAYER.Online();
		// Pet Assamble
		
		FightDataCtrl fdc = HxSingleton<FightData>.Ins.playerFightDatas;
		
		// Without player fight data the method logs and returns, so no player members are added.
		if(fdc == null)
		{
			Debug.LogError("Please : Check Player FightDataCtrl ! ! ");
			return;
		}
		
		for(int i = 0; i < fdc.fighters.Count; ++i)
		{
			Fighter data = fdc.fighters[i];
			if( data != null )
			{
				Ghost newGhost = MakeGhost(data);
				// bouns
    				newGhost.Copy.strength     += fdc.power;
    				// Team bonuses go into Copy only; Base is the Fighter from the server data, which
    				// is left as it was so a later fight from the same data does not add them again.
    				newGhost.Copy.artifice     += fdc.skill;
    				newGhost.Copy.intelligence += fdc.intelligence;
    				
    				// Player ghosts take the player's level and double-attack value; enemy ghosts
    				// get 1 for both.
    				newGhost.MasterLv = GamePlayer.Instance.data.playerLevel;
                newGhost.AttackPower = fdc.doubleAttack;
				
				// Attack data is loaded after the bonuses and levels above are set, so the ghost
				// passed in already carries them.
				newGhost.ABILITY.CloseAttack = HxSingleton<skDtMaker>.Ins.LoadAttackDt(newGhost);
				newGhost.ABILITY.RangeAttack = HxSingleton<skDtMaker>.Ins.LoadAttackDt(newGhost);
				
				if(data.allSkills != null)
                {
                    MakeAbility(newGhost, data.allSkills);
                }
				PLAYER.MEMBER.Add(newGhost);

			}
			else
				PLAYER.MEMBER.Add(null);
		}
	}
	
	/// <summary>
	/// Adds one TotalAbility entry per skill slot and adds null for a null slot, so ability indices
	/// line up with the skill list.
	/// </summary>
	void MakeAbility(Ghost caster, List<GameSkillCtrl> skill)
	{
		for(int i = 0; i < skill.Count; ++i)
		{
			GameSkillCtrl current = skill[i];
			if(current != null)
			{
				caster.ABILITY.TotalAbility.Add(HxSingleton<skDtMaker>.Ins.LoadSkillDt(caster, current));
			}
			else
				caster.ABILITY.TotalAbility.Add(null);
		}
	}

    /// <summary>
    /// Takes the first queued PVE entry off the list, so repeated calls walk the entries in order;
    /// returns false once the list is empty.
    /// </summary>
    public bool CreateEnemyPVEMonster()
    {
        FightDataCtrl fdc = null;
        if (HxSingleton<FightData>.Ins.enemyPVEFightDatas.Count > 0)
        {
            fdc = HxSingleton<FightData>.Ins.enemyPVEFightDatas[0];
            HxSingleton<FightData>.Ins.enemyPVEFightDatas.RemoveAt(0);
            AssambleEnemyMonster(fdc);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tower and PVP data are single entries: the field is nulled after reading, so a second call
    /// returns false until new data is stored.
    /// </summary>
    public bool CreateEnemyTowerMonster()
    {
        FightDataCtrl fdc = null;
        if (HxSingleton<FightData>.Ins.enemyTowerFightDatas != null)
        {
            fdc = HxSingleton<FightData>.Ins.enemyTowerFightDatas;
            HxSingleton<FightData>.Ins.enemyTowerFightDatas = null;
            AssambleEnemyMonster(fdc);
            return true;
        }
        return false;
    }

    public bool CreateEnemyPVPMonster()
    {
        FightDataCtrl fdc = null;
        if (HxSingleton<FightData>.Ins.enemyPVPFightDatas != null)
        {
            fdc = HxSingleton<FightData>.Ins.enemyPVPFightDatas;
            HxSingleton<FightData>.Ins.enemyPVPFightDatas = null;
            AssambleEnemyMonster(fdc);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The Create calls' return values are ignored; the result depends only on whether ENEMY.MEMBER
    /// has any entry afterwards, null slots included. A type with no case builds nothing.
    /// </summary>
    public bool SearchEnemy(PetMaker.TYPE type)
	{
		ENEMY.Online();
		switch(type)
		{
		case PetMaker.TYPE.PVE : CreateEnemyPVEMonster  (); break;
		case PetMaker.TYPE.PVP : CreateEnemyPVPMonster  (); break;
		case PetMaker.TYPE.TOWER : CreateEnemyTowerMonster(); break;
		}
        if (ENEMY.MEMBER.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
	}
	
	/// <summary>
	/// Enemy team bonuses go into the Boune_ fields rather than into Copy as the player's do.
	/// Previous enemy ghosts are deleted first.
	/// </summary>
	public void AssambleEnemyMonster(FightDataCtrl fdc)
	{
		ClearEnemyMonster();
		for(int i = 0; i < fdc.fighters.Count; ++i)
		{
			Fighter data = fdc.fighters[i];
            if (data != null)
            {
                Ghost newGhost = MakeGhost(data);
                newGhost.MasterLv = 1;
                newGhost.AttackPower = 1;
                // bouns
                newGhost.Boune_Power = fdc.power;
                newGhost.Boune_Skill = fdc.skill;
                newGhost.Boune_Intelligence = fdc.intelligence;

                newGhost.ABILITY.CloseAttack = HxSingleton<skDtMaker>.Ins.LoadAttackDt(newGhost);
                newGhost.ABILITY.RangeAttack = HxSingleton<skDtMaker>.Ins.LoadAttackDt(newGhost);
                if (data.allSkills != null)
                {
                    MakeAbility(newGhost, data.allSkills);
                }
                ENEMY.MEMBER.Add(newGhost);
            }
            else
                ENEMY.MEMBER.Add(null);
        }
	}
	
	/// <summary>
	/// Base keeps the passed Fighter itself, while Copy is a new Fighter filled field by field, so
	/// battle changes to Copy leave the source as it was.
	/// </summary>
	public Ghost MakeGhost(Fighter fighter)
	{
		Ghost newGhost    = new Ghost();
		newGhost.Name     = fighter.name;
		newGhost.ModName  = fighter.monsterName;
		newGhost.Base     = fighter;
		newGhost.Copy     = CopyFighter(newGhost.Base);
		return newGhost;
	}
	
	public Fighter CopyFighter(Fighter data)
	{
		Fighter copyData = new Fighter();
		
		copyData.FightPower = data.FightPower;
		copyData.level = data.level;
		// A stored current HP above zero carries over. For example, curHp 0 with hp 500 starts the
		// copy at 500, while curHp 120 starts it at 120. Fields not listed here, such as curHp and
		// allSkills, are not copied.
		copyData.hp = data.curHp > 0 ? data.curHp : data.hp;
		copyData.attack = data.attack;
		copyData.pt = data.pt;
		copyData.initStar = data.initStar;
		copyData.strength = data.strength;
		copyData.intelligence = data.intelligence;
		copyData.artifice = data.artifice;
		copyData.speed = data.speed;
		copyData.mr = data.mr;
		copyData.pr = data.pr;
		copyData.pd = data.pd;
		copyData.md = data.md;
		copyData.pa = data.pa;
		copyData.dodge = data.dodge;
		copyData.hit = data.hit;
		copyData.wreck = data.wreck;
		copyData.block = data.block;
		copyData.critical = data.critical;
		copyData.tenacity = data.tenacity;
		copyData.criticalLevel = data.criticalLevel;
		copyData.tenacityLevel = data.tenacityLevel;
		copyData.blockLevel = data.blockLevel;
		copyData.wreckLevel = data.wreckLevel;
		copyData.dodgeLevel = data.dodgeLevel;
		copyData.hitLevel = data.hitLevel;
		copyData.pe = data.pe;
		copyData.pi = data.pi;
		copyData.nature = data.nature;
		copyData.attackType = data.attackType;
		
		return copyData;
	}
	
	/// <summary>
	/// Calls Delete on each non-null enemy ghost; entries are not removed from the list here.
	/// </summary>
	public void ClearEnemyMonster()
	{
		for(int i = 0; i < ENEMY.MEMBER.Count; ++i)
		{
			if(ENEMY.MEMBER[i] != null)
			{
				ENEMY.MEMBER[i].Delete();
			}
		}
	}
	
	/// <summary>
	/// For player ghosts, the HP bar and shadow on SHELL are switched off before Delete, so each
	/// non-null member needs its SHELL set.
	/// </summary>
	public void ClearPlayerMonster()
	{
		for(int i = 0; i < PLAYER.MEMBER.Count; ++i)
		{
			if(PLAYER.MEMBER[i] != null)
			{
                PLAYER.MEMBER[i].SHELL.hpBar.Offline();
                PLAYER.MEMBER[i].SHELL.SHADOW.SetActive(false);
                PLAYER.MEMBER[i].Delete();
            }
		}
	}
}
