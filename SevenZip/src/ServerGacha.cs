/*
 * Keeps the player's gacha cooldown records and first-drop flags in one lazily created singleton,
 * sends pet and skill gacha requests through ServerHelper and applies each reply. InitData must
 * run first, since it sets the array that both lookups and the pet handler read. Every handler
 * returns silently when errorMsg is nonzero. Otherwise it deserializes res.value, pushes gems and
 * gold to ServerPlayer, updates local counters or flags and raises its event for listeners.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class ServerGacha
{
    private static ServerGacha instance;

    public Dictionary<string, ServerCDCtrl> datas;

    /// <summary>
    /// Shared by GetGachaCtrl and GetExploreCtrl, so gacha and explore cooldown entries sit in one
    /// array keyed by the int type.
    /// </summary>
    public ServerCDCtrl[] petGachaDatas;

    /// <summary>
    /// Copied from the player feed in InitData; the handlers only ever set them to true, when the
    /// reply's first argument names a first drop.
    /// </summary>
    public bool wasSetting10Li;
    public bool wasSetting100Li;
    public bool wasSettingWanLi;
    public bool wasSettingNormalSkill;
    public bool wasSetting100LiFree;
    public int leftSkillGachaCount;
    public bool wasSettingFirstPetTen;

    public delegate void ServerPetGachaOkCallBack(GachaType type, GachaFeedBack feed);

    public delegate void ServerPetTenGachaOkCallBack(GachaTenFeedBack feed);

    public delegate void ServerGachaSkillTenOkCallBack(List<string> ids);

    public delegate void ServerGachaSkillOkCallBack(string skillId);

    public event ServerPetGachaOkCallBack serverPetGachaOkCallBack;

    public event ServerPetTenGachaOkCallBack serverPetTenGachaOkCallBack;

    public event ServerGachaSkillTenOkCallBack serverGachaSkillTenOkCallBack;

    public event ServerGachaSkillOkCallBack serverGachaSkillOkCallBack;

    private ServerGacha()
    {
    }

    public static ServerGacha Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerGacha();
                
            }
            return instance;
        }
    }

    public void InitData(ServerPlayerDataFeedBack playerFeed)
    {
        petGachaDatas = playerFeed.cdList;

        wasSetting10Li = playerFeed.wasSetting10Li;
        wasSetting100Li = playerFeed.wasSetting100Li;
        wasSettingWanLi = playerFeed.wasSettingWanLi;
        wasSettingNormalSkill = playerFeed.wasSettingNormalSkill;
        wasSetting100LiFree = playerFeed.wasSettingFree100Li;
        leftSkillGachaCount = playerFeed.skillLeftCounter;
        wasSettingFirstPetTen = playerFeed.firstTenDrop;
    }

    /// <summary>
    /// Linear scan that returns the first entry whose type equals the enum's int value, or null if
    /// none matches. GetExploreCtrl runs the same scan, so a GachaType and an ExploreCdType with
    /// equal values find the same entry.
    /// </summary>
    public ServerCDCtrl GetGachaCtrl(GachaType _type)
    {
        for (int i = 0; i < petGachaDatas.Length; i++)
        {
            if (petGachaDatas[i].type == (int)_type)
            {
                return petGachaDatas[i];
            }
        }
        return null;
    }

    public ServerCDCtrl GetExploreCtrl(ExploreCdType _type)
    {
        for (int i = 0; i < petGachaDatas.Length; i++)
        {
            if (petGachaDatas[i].type == (int)_type)
            {
                return petGachaDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// TEN goes to its own request and handler; every other type is passed through and answered by
    /// GachaHandler.
    /// </summary>
    public void GachaPet(GachaType type)
    {
        if (type == GachaType.TEN)
        {
            ServerHelper.Instance.GachaPetTen(GachaTenHandler);
        }
        else
        {
            ServerHelper.Instance.GachaPet(type, GachaHandler);
        }
    }

    public void GachaHandler(Response res)
    {
        GameErrorType errorType = res.errorMsg;
        if (errorType != 0)
        {
            return;
        }
        GachaFeedBack feed = JsonUtil.DeserializeObject<GachaFeedBack>(res.value);
        // The reply arguments are read as a tag string at index 0 and the GachaType int at index
        // 1.
        string _t = res.args[0].ToString();
        GachaType _type = (GachaType)((int)res.args[1]);
        // Count and cooldown are replaced with the server's values rather than adjusted locally;
        // cooldown writes through to cd.
        GetGachaCtrl(_type).count = feed.count;
        GetGachaCtrl(_type).cooldown = feed.seconds;
        ServerPlayer.Instance.UpdatePlayer(feed.gems, feed.gold);
        if (_t.Equals("firstdrop"))
        {
            // Only NORMAL, GOOD and GREAT have a flag here; any other type tagged firstdrop
            // changes no flag.
            switch (_type)
            {
                case GachaType.NORMAL:
                    wasSetting10Li = true;
                    break;
                case GachaType.GOOD:
                    wasSetting100Li = true;
                    break;
                case GachaType.GREAT:
                    wasSettingWanLi = true;
                    break;
            }
        }
        else if (_t.Equals("firstdropfree"))
        {
            wasSetting100LiFree = true;
        }
        // Raised after all state is updated, so listeners read the new counts and flags.
        if (serverPetGachaOkCallBack != null)
        {
            serverPetGachaOkCallBack(_type, feed);
        }
    }

    public void GachaTenHandler(Response res)
    {
        GameErrorType errorType = res.errorMsg;
        if (errorType != 0)
        {
            return;
        }
        GachaTenFeedBack feed = JsonUtil.DeserializeObject<GachaTenFeedBack>(res.value);
        ServerPlayer.Instance.UpdatePlayer(feed.gems, feed.gold);
        // Set on every successful reply this handler receives.
        wasSettingFirstPetTen = true;
        if (serverPetTenGachaOkCallBack != null)
        {
            serverPetTenGachaOkCallBack(feed);
        }
    }

    public void GachaSkillTenTimes()
    {
        ServerHelper.Instance.GachaSkillTenTimes(GachaSkillTenTimesCallBack);
    }

    public void GachaSkillTenTimesCallBack(Response res)
    {
        GameErrorType errorType = res.errorMsg;
        if (errorType != 0)
        {
            return;
        }
        GachaSkillTenFeedBack feed = JsonUtil.DeserializeObject<GachaSkillTenFeedBack>(res.value);
        // Drops go through ServerDrops and then GameDrop before currency is updated and listeners
        // get the instance ids.
        List<GameDropCtrl> drop = ServerDrops.Instance.CheckDrop(feed.drop);
        GameDrop.Instance.CheckDrop(drop);
        ServerPlayer.Instance.UpdatePlayer(feed.gems, feed.gold);
        List<string> lists = new List<string>();
        foreach (DropCtrl item in feed.drop)
        {
            lists.Add(item.insId);
        }
        if (serverGachaSkillTenOkCallBack != null)
        {
            serverGachaSkillTenOkCallBack(lists);
        }
        // Achievement progress is reported only for a positive repeatCount.
        if (feed.repeatCount > 0)
        {
            ServerQuest.Instance.AchieveUpDate(AchieveType.GachaSkill, feed.repeatCount);
        }
    }

    public void GachaSkill(int type)
    {
        ServerHelper.Instance.GachaSkillOnce(type, GachaSkillCallBack);
    }

    public void GachaSkillCallBack(Response res)
    {
        GameErrorType _e = res.errorMsg;
        if (_e != 0)
        {
            return;
        }
        GachaSkillFeedBack feed = JsonUtil.DeserializeObject<GachaSkillFeedBack>(res.value);
        // The single drop is wrapped in a list to reuse the same CheckDrop path as the ten-pull
        // reply.
        List<DropCtrl> list = new List<DropCtrl>();
        list.Add(feed.drop);
        List<GameDropCtrl> drop = ServerDrops.Instance.CheckDrop(list);
        GameDrop.Instance.CheckDrop(drop);
        ServerPlayer.Instance.UpdatePlayer(feed.gems, feed.gold);
        leftSkillGachaCount = feed.skillLeftCounter;
        DropCtrl data = feed.drop;
        if (serverGachaSkillOkCallBack != null)
        {
            serverGachaSkillOkCallBack(data.insId);
        }
        // The tag is checked after the event fires, so listeners still see wasSettingNormalSkill
        // as it was before this reply.
        string t = res.args[0].ToString();
        if (t.Equals("firstnormaldrop"))
        {
            wasSettingNormalSkill = true;
        }
        if (feed.repeatCount > 0)
        {
            ServerQuest.Instance.AchieveUpDate(AchieveType.GachaSkill, feed.repeatCount);
        }
    }
}
