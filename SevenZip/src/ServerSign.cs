/*
 * Tracks whether the player has signed in and the sign-in count, both filled by Init from login
 * data, and sends the sign-in request. SignInHandler either hands the error code to the error
 * listeners or marks the player signed in and passes the converted drops to the success listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerSign
{
    public delegate void ServerSignOverOKCallBack(List<GameDropCtrl> ctrls);
    public event ServerSignOverOKCallBack serverSignOverOKCallBack;
    public delegate void ServerSignErrorCallBack(GameErrorType error);
    public event ServerSignErrorCallBack serverSignErrorCallBack;

    #region single

    private static ServerSign instance;
    public static ServerSign Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerSign();
            }
            return instance;
        }
    }

    private ServerSign()
    {
    }
    #endregion
    
    public bool have_signin;

    /// <summary>
    /// Starts at 1 until Init overwrites it with the count from the feed.
    /// </summary>
    public int signin_index = 1;

    public void Init ( ServerPlayerData_SignFeedBack feed )
    {
        have_signin       = feed.sign;
        signin_index      = feed.count;
    }
    
    public void SignIn ()
    {
        ServerHelper.Instance.Sign(SignInHandler);
    }

    public void SignInHandler(Response res)
    {
        // An error reply goes to the error listeners only. Otherwise the player is set signed-in and
        // the drops are converted and passed to listeners.
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            if (serverSignErrorCallBack != null)
            {
                serverSignErrorCallBack(res.errorMsg);
            }
            return;
        }
        have_signin = true;
        // The reply value is a JSON list of drops; ServerDrops converts them before listeners see
        // them, and have_signin is already true by then.
        List<DropCtrl> tempDropCtrl = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        if (serverSignOverOKCallBack != null)
        {
            serverSignOverOKCallBack(ServerDrops.Instance.CheckDrop(tempDropCtrl));
        }
    }

    public void ContinueAward(int index)
    {
    }

    public void ContinueAwardHandler(Response res)
    {
    }
}
