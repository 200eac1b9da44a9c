/*
 * Prepares the members of a catch battle. Each non-null ghost has its abilities sorted into slots,
 * its shell scaled by 2 and its death shown as a catch. Its name is also stored in
 * StageData.CatchPetName, so with several members only the last one's name remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatchFormation : HxSingleton<CatchFormation>  //陣型管理、陣型buff規則
{
    public void StartFormat(List<Ghost> Member)
    {
        for(int i = 0; i < Member.Count; i++)
        {
            if (Member[i] != null)
            {
                AbilityModePVP(Member[i]);
                Member[i].SHELL.ChangeScale(2);
                HxSingleton<StageData>.Ins.CatchPetName = Member[i].Name;
                Member[i].SHELL.DeadShow = Monster.DEADSHOW.CATCH;
            }
        }
    }
    /// <summary>
    /// SC.isActive picks the slot: 1 appends to AutoAbility, while 3 and 4 set the primary and
    /// secondary passive, with a later match overwriting an earlier one. Other values are ignored.
    /// </summary>
    void AbilityModePVP(Ghost ghost)
    {
        for (int i = 0; i < ghost.ABILITY.TotalAbility.Count; i++)
        {
            skDt abilitydata = ghost.ABILITY.TotalAbility[i];
            if (abilitydata != null)
            {
                if (abilitydata.SC.isActive == 1)
                {
                    ghost.ABILITY.AutoAbility.Add(abilitydata);
                }
                if (abilitydata.SC.isActive == 3)
                {
                    ghost.ABILITY.PrimaryPassiveAbility = abilitydata;
                }
                if (abilitydata.SC.isActive == 4)
                {
                    ghost.ABILITY.SecondaryPassiveAbility = abilitydata;
                }
            }

        }
    }
}
