/*
 * Tracks whether the share reward and the five-star rating reward have been claimed, and supplies
 * the store link to share. InitData seeds both flags. GetShareAward and GetFiveStarAward send a
 * request through ServerHelper. Their handlers pass the returned drops through ServerDrops and
 * GameDrop, set the claimed flag, and raise the event with the display list from
 * GameTools.GetShowList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ServerFacebookShare
{
    public delegate void GetShareAwardOKCallBack(List<GetItemCtrl> ctrl);
    public event GetShareAwardOKCallBack getShareAwardOKCallBack;

    public delegate void GetFiveStarAwardOKCallBack(List<GetItemCtrl> ctrl);
    public event GetFiveStarAwardOKCallBack getFiveStarAwardOKCallBack;
    //分享URL安卓
    //新版
    public const string AndroidUrl = "https://play.google.com/store/apps/details?id=com.game.pocketbattle";
    //IOSUrl
    public const string IOSUrl = "https://itunes.apple.com/us/app/pocket-saga-3d-mmo-games/id992047778";

    private static ServerFacebookShare instance;

    public static ServerFacebookShare Instance {
        get {
            if (instance == null) {
                instance = new ServerFacebookShare();
            }

            return instance;
        }
    }

    private bool isGetShareAward;
    private bool isGetFiveStarAward;

    public bool wasShare;
    ServerFacebookShare()
    {
    }
    //分享领取状态
    public bool ShareState {
        get {
            return isGetShareAward;
        }
    }

    //5星领取状态
    public bool FiveStarState {
        get {
            return isGetFiveStarAward;
        }
    }

    //分享URL
    public string APPURL
    {
        // Android gets the SDK update URL through getStr, which can be null. iPhone and every
        // other platform get IOSUrl.
        get {
            if (Application.platform == RuntimePlatform.Android)
            {
                return getStr();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return IOSUrl;
            }
            return IOSUrl;
        }
    }
    /// <summary>
    /// Appends a reviews fragment to the SDK's update URL; a null URL gives null instead of a bare
    /// fragment.
    /// </summary>
    public String getStr()
    {
        String str = SDKManager.ins.getversionUpdateURL();
        if (str != null)
        {
            return str + "#details-reviews";
        }
        else
        {
            return null;
        }
    }
    public void InitData(bool share, bool fiveStar) {
        isGetShareAward = share;
        isGetFiveStarAward = fiveStar;
    }

    //领取分享奖励
    public void GetShareAward() {
        ServerHelper.Instance.GetShareAward(GetShareAwardHanlder);
    }

    /// <summary>
    /// The claimed flag is set after the drops are applied and before listeners run, so a listener
    /// reading ShareState already sees true.
    /// </summary>
    private void GetShareAwardHanlder(Response res) {
        List<DropCtrl> Drop = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> list = ServerDrops.Instance.CheckDrop(Drop);
        GameDrop.Instance.CheckDrop(list);
        isGetShareAward = true;
        if (getShareAwardOKCallBack != null) {
            getShareAwardOKCallBack(GameTools.GetShowList(list));
        }
    }

    //领取五星好评
    public void GetFiveStarAward() {
        ServerHelper.Instance.GetFiveStarAward(GetFiveStarAwardHanlder);
    }

    /// <summary>
    /// Same flow as the share handler; FiveStarState is set before the event is raised.
    /// </summary>
    private void GetFiveStarAwardHanlder(Response res) {
        List<DropCtrl> Drop = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> list = ServerDrops.Instance.CheckDrop(Drop);
        GameDrop.Instance.CheckDrop(list);
        isGetFiveStarAward = true;
        if (getFiveStarAwardOKCallBack != null) {
            getFiveStarAwardOKCallBack(GameTools.GetShowList(list));
        }
    }
}
