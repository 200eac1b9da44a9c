/*
 * Connects the SDKPlatformBase lifecycle to an Android-side SDK. Init, Login, Pay and Logout each
 * forward a named call with arguments through AppContext.Call, and the callbacks run the base
 * handler before touching shared state. A login result is repacked with the device id and the
 * BAIDUDK platform type and sent to SDKServer. Its user id is stored on SDKManager.ins.userInfo,
 * which Pay reads later, so Pay expects an earlier successful login. A logout or a closed page
 * view schedules a new Login 0.1 seconds later through the ReLogin coroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;

public class DuoKuManager : SDKPlatformBase
{
    static AndroidJavaClass mainManagerJc;
    /// <summary>
    /// Creates the Java class wrapper on first access and reuses it afterwards; CallAndroidMethod
    /// goes through AppContext rather than this property.
    /// </summary>
    public static AndroidJavaClass Ins
    {
        get
        {
            if (mainManagerJc == null)
            {
                mainManagerJc = new AndroidJavaClass("com.duoku.platform.demo.activity.UnityEntry");
            }

            return mainManagerJc;
        }
    }

    static AndroidJavaObject actvityJo;


    private string appId = "YOUR_APP_ID";
    private string appKey = "YOUR_APP_KEY";
    private string chanelId = "000013";

    void Awake()
    {

        APPID = appId;
        CHANNELID = chanelId;
    }



    public override void Init(string receiveObjName)
    {
        base.Init(receiveObjName);
        CallAndroidMethod("Init", receiveObjName, appId, appKey);
    }

    public override void InitCallBack(SDKPackage package)
    {
        base.InitCallBack(package);
        SDKManager.ins.ReplyInitCallBack();
    }

    public override void Login()
    {
        base.Login();
        CallAndroidMethod("Login");
    }

    public override void LoginCallBack(SDKPackage package)
    {
        base.LoginCallBack(package);
        Debug.Log("loginCallBack:");
        Debug.Log(package.toMyString());
        SDKPackage pak = new SDKPackage();
        pak.uuId = InitData.Instance.deviceId;
        pak.sessionOrToken = package.sessionOrToken;
        pak.userId = package.userId;
        pak.platformType = ((int)SDKPlatformType.BAIDUDK).ToString();
        SDKServer.Ins.SDKLogin(pak);
        SDKManager.ins.userInfo.userId = package.userId;
    }

    public override void Pay(OrderInfo info)
    {
        base.Pay(info);
        // The amount passes through unchanged with an exchange ratio of 1, and the user id is
        // whatever LoginCallBack last stored.
        Charge(info.money, 1, info.orderTitle, info.orderId, SDKManager.ins.userInfo.userId);
    }

    private void Charge(int amount, int exchangeRatio, string strGamebiName, string strOrderId, string userId)
    {
        CallAndroidMethod("Pay", amount, exchangeRatio, strGamebiName, strOrderId, userId);
    }

    public override void ChargeCallBack(SDKPackage package)
    {
        base.ChargeCallBack(package);
    }

    public override void Logout()
    {
        base.Logout();
        CallAndroidMethod("Logout");
    }

    public override void LogoutCallBack(SDKPackage package)
    {
        base.LogoutCallBack(package);
        SDKManager.ins.isReLogin = true;
        // Stopping by name before starting keeps at most one ReLogin pending; Unity can stop a
        // coroutine by string only when it was started by string.
        StopCoroutine("ReLogin");
        StartCoroutine("ReLogin");
    }

    public override void ShowUserCenter()
    {
        base.ShowUserCenter();
    }

    public override void UserCenterCallBack(SDKPackage package)
    {
        base.UserCenterCallBack(package);
    }

    public override void ClosePageViewCallBack(SDKPackage package)
    {
        base.ClosePageViewCallBack(package);
        StopCoroutine("ReLogin");
        StartCoroutine("ReLogin");
    }

    private IEnumerator ReLogin()
    {
        yield return new WaitForSeconds(0.1f);
        Login();
    }

    static void CallAndroidMethod(string methodName, params object[] args)
    {
        AppContext.Call(methodName, args);
    }

}
