/*
 * Holds the player's infection stats, copied from the server bean. Energy regenerates once per
 * clock hour up to GameInfect.EnergyMaxCount, measured from energyTime. The gem cost of a prestige
 * reset depends on resets done and the VIP allowance.
 */
using System;

public class GameInfectBean
{
    public int infectLevel;
    public int energy;
    public int energyCount;
    public int prestige;
    public int beatScore;
    public int beatRank;
    public int progressRate;
    public int resetPrestigeCount;
    public int prestigeIdx;
    public int prestigeRank;
    public int meritCount;
    /// <summary>
    /// Base time for regeneration. It is set only while energy is below the cap, either at Init or
    /// on a spend.
    /// </summary>
    private DateTime energyTime;
    private bool isFullEnergy;

    public void Init(ServerInfectBean bean)
    {
        infectLevel = bean.infectLevel;
        energy = bean.energy;
        energyCount = bean.energyCount;
        prestige = bean.prestige;
        beatScore = bean.beatScore;
        progressRate = bean.progressRate;
        resetPrestigeCount = bean.resetPrestigeCount;
        prestigeIdx = bean.prestigeIdx;
        // At or above the cap, energyTime is not set here. RefreshEnergyTime does nothing until
        // CutEnergy sets it.
        if (energy < GameInfect.EnergyMaxCount)
        {
            energyTime = GameActivities.Instance.nowTime;
        }
    }

    /// <summary>
    /// Adds one energy per clock hour boundary crossed (dates included), capped at 12. Example: 13:10
    /// to 14:50 adds 1.
    /// </summary>
    public void RefreshEnergyTime()
    {
        DateTime obj = GameActivities.Instance.nowTime;
        int hoursPassed = (int)(new DateTime(obj.Year, obj.Month, obj.Day, obj.Hour, 0, 0) - new DateTime(energyTime.Year, energyTime.Month, energyTime.Day, energyTime.Hour, 0, 0)).TotalHours;
        if (hoursPassed > 0 && energy < GameInfect.EnergyMaxCount)
        {
            energy += hoursPassed;
            if (energy >= GameInfect.EnergyMaxCount)
            {
                energy = GameInfect.EnergyMaxCount;
            }
            // The stamp becomes the current time and comparisons truncate to the hour. For
            // example, energyTime 13:10 and now 15:05 add 2 and store 15:05.
            energyTime = obj;
        }
    }

    /// <summary>
    /// Time until two seconds past the next hour, so a refresh at that moment falls in the new
    /// hour. At 13:59:50 the target is 14:00:02, which gives 12 seconds.
    /// </summary>
    public TimeSpan GetNextHour()
    {
        DateTime obj = GameActivities.Instance.nowTime;
        DateTime dt = new DateTime(obj.Year, obj.Month, obj.Day, obj.Hour, 0, 2).AddHours(1);
        return dt.Subtract(obj);
    }

    /// <summary>
    /// Energy is clamped at 0. Each spend that leaves energy below the cap restarts the
    /// regeneration stamp at now.
    /// </summary>
    public void CutEnergy(int cutCount)
    {
        energy -= cutCount;
        if (energy < 0)
        {
            energy = 0;
        }
        if (energy < GameInfect.EnergyMaxCount)
        {
            energyTime = GameActivities.Instance.nowTime;
        }
    }

    /// <summary>
    /// Cost for the next reset, looked up by resets done so far. Returns 0 once resetPrestigeCount
    /// reaches the VIP level's allowance.
    /// </summary>
    public int GetResetPrestigeUseGems()
    {
        int buyRestInfectPrestigeCount = ClientVipData.Instance.GetBuyRestInfectPrestigeCount(GamePlayer.Instance.data.vipLevel);
        if (resetPrestigeCount < buyRestInfectPrestigeCount)
        {
            return ClientInfectData.Instance.GetRestPrestigeUseGemsCount(resetPrestigeCount);
        }
        return 0;
    }

    /// <summary>
    /// Does not touch energyTime.
    /// </summary>
    public void SetFullEnergy()
    {
        energy = GameInfect.EnergyMaxCount;
    }
}
