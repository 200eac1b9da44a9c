/*
 * Runs the English-version login flows (guest, email, Facebook and registration) on top of Parse
 * user accounts and the Facebook SDK. EnLogin reads the login type chosen on the title UI and
 * dispatches to one flow. The email and Facebook flows end in GetSession, which fetches the
 * current Parse session and passes it to the "InitBase" DLL method through MonoManager. Parse task
 * continuations can run on a worker thread, so work that must start a coroutine or touch the UI is
 * queued with RunOnMainThread and drained in Update. The static instance is assigned in Awake, so
 * Instance stays null until this component has awoken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using Parse;
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Text;

/// <summary>
/// 登陆管理
/// </summary>
public class LoginManager : MonoBehaviour
{

    /// <summary>
    /// Returns the field set in Awake; if several LoginManager components exist, the last one to
    /// awake wins.
    /// </summary>
    public static LoginManager Instance
    {
        get
        {
            return ins;
        }
    }

    private bool isClickLoginBtn;
    private static LoginManager ins;
    void Awake()
    {
        ins = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Shared between Parse continuation threads, which enqueue, and Update, which drains; each
    /// access locks on the queue itself.
    /// </summary>
    private readonly Queue<Action> mainThreadActions = new Queue<Action>();

    /// <summary>
    /// Only enqueues. The action runs on a later Update, so it is delayed by at least a frame and
    /// does not run while this component is disabled.
    /// </summary>
    private void RunOnMainThread(Action action)
    {
        lock (mainThreadActions)
        {
            mainThreadActions.Enqueue(action);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Action[] pending;
        // Copies and clears the queue under the lock, then runs the actions outside it. Worker
        // threads are blocked only briefly, and an action that queues another one adds it for the
        // next frame instead of changing the queue mid-iteration.
        lock (mainThreadActions)
        {
            pending = mainThreadActions.ToArray();
            mainThreadActions.Clear();
        }
        foreach (Action action in pending)
        {
            action();
        }
    }

    public void EnLogin()
    {
        isClickLoginBtn = true;
        Debug.Log("EnLogin()" + GameUI_Title.Ins.loginSelect.enLoginType);
        // Regist and RegistPlay share one path. Guest and registration do not show the network UI
        // here; ParseRegistPlay shows it only after validation passes. Any other type does
        // nothing.
        switch (GameUI_Title.Ins.loginSelect.enLoginType)
        {
            case EnLoginType.GuestLogin:
                LoginManager.Instance.LoginEnGuest();
                break;
            case EnLoginType.EmailLogin:
                LoginManager.Instance.LoginEnEmail();
                GameUI_NetingEx.Ins.AppearNetingUI();
                break;
            case EnLoginType.FackbookAutoLogin:
                LoginManager.Instance.LoginEnFB(true);
                GameUI_NetingEx.Ins.AppearNetingUI();
                break;
            case EnLoginType.FacebookLogin:
                LoginManager.Instance.LoginEnFB(false);
                GameUI_NetingEx.Ins.AppearNetingUI();
                break;
            case EnLoginType.FacebookLogout:
                LoginManager.Instance.LogoutEnFB();
                GameUI_NetingEx.Ins.AppearNetingUI();
                break;
            case EnLoginType.Regist:
            case EnLoginType.RegistPlay:
                LoginManager.Instance.ParseRegistPlay();
                break;

        }
    }

    /// <summary>
    /// Set in FBAPICallback to the current Parse user's object id after a Facebook login.
    /// </summary>
    private string parseObjectid = string.Empty;

    public void LoginEnGuest()
    {
        // Calls InitBase's GuestLogin right away, without waiting for the Parse sign-up below.
        MonoManager.Ins.InvokeDllMethod("InitBase", "GuestLogin", true);
        //guest
        Debug.Log("login en version guest");
        // The device id serves as both username and password, so each device maps to one fixed
        // guest account.
        ParseUser user = new ParseUser()
        {
            Username = InitData.Instance.deviceId,
            Password = InitData.Instance.deviceId,
        };
        Task signUpTask = user.SignUpAsync().ContinueWith(t =>
        {
            // The first guest run on a device only sets the IsFirstGuest flag, and each later run
            // shows the reminder to bind. This happens before the task's state is examined.
            if (PlayerPrefs.GetInt("IsFirstGuest", 0) == 0)
            {
                PlayerPrefs.SetInt("IsFirstGuest", 1);
            }
            else
            {
                GameUI_MessageBox.g_messageBox.OpenMessageTipBox("You are a guest,please bind to a registered account.");
            }

            if (t.IsCompleted)
            {
                Debug.Log("LoginEnGuest SignUpAsync was successful.");
                // Logs in with the same device-id credentials; the result is only logged and no
                // session is fetched here.
                ParseUser.LogInAsync(InitData.Instance.deviceId, InitData.Instance.deviceId).ContinueWith(t2 =>
                {
                    if (t2.IsFaulted || t2.IsCanceled)
                    {
                    }
                    else
                    {

                        Debug.Log("LoginEnGuest Login was successful.");
                    }
                });
            }
            else
            {
                // Each inner exception is treated as a ParseException so that its message and code
                // can be logged.
                foreach (var e in t.Exception.InnerExceptions)
                {
                    ParseException error = (ParseException)e;
                    Debug.Log("ParseLogin: error message " + error.Message);
                    Debug.Log("ParseLogin: error code: " + error.Code);
                }
            }

        });

    }

    /// <summary>
    /// Logins the email.
    /// </summary>
    public void LoginEnEmail()
    {
        //email
        Debug.Log("login en version email");
        // AddCheck records progress markers; the start, fault and success entries bracket this
        // attempt under the entered name.
        GameErrorCheck.ins.AddCheck("Google Email Login Start Name = " + GameUI_Title.Ins.loginSelect.nameLabel.text, 0, "Nothing");
        // Credentials come straight from the login labels. On success, GetSession is queued for
        // the main thread because Unity coroutines must be started there.
        Task loginTask = ParseUser.LogInAsync(GameUI_Title.Ins.loginSelect.nameLabel.text, GameUI_Title.Ins.loginSelect.passLabel.text)
               .ContinueWith(t =>
              {
                  if (t.IsFaulted || t.IsCanceled)
                  {
                      GameErrorCheck.ins.AddCheck("Google Email Login Fault Name = " + GameUI_Title.Ins.loginSelect.nameLabel.text, 0, "Nothing");
                      foreach (var e in t.Exception.InnerExceptions)
                      {
                          ParseException error = (ParseException)e;
                          Debug.Log("ParseLogin: error message " + error.Message);
                          Debug.Log("ParseLogin: error code: " + error.Code);
                      }
                      // On failure the spinner is hidden and a centred "Login was failed." confirm
                      // box is shown.
                      GameUI_NetingEx.Ins.HideNetingUI();
                      GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Login was failed.");
                      GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                  }
                  else
                  {
                      GameErrorCheck.ins.AddCheck("Google Email Login Success Name = " + GameUI_Title.Ins.loginSelect.nameLabel.text, 0, "Nothing");
                      Debug.Log("Login was successful.");
                      RunOnMainThread(() => StartCoroutine(GetSession(EnLoginType.EmailLogin)));
                  }
              });
    }

    /// <summary>
    /// Logins the FB.
    /// </summary>
    /// <param name="isAutoLogin">If set to <c>true</c> is auto login.</param>
    public void LoginEnFB(bool isAutoLogin)
    {
        Debug.Log("Login En FB");

        // Both branches behave the same. When already logged in to Facebook, ParseLogin starts
        // directly. Otherwise FB.Login asks for the "email" permission and LoginENFacebookCallBack
        // starts ParseLogin afterwards. isAutoLogin changes only the log text.
        if (isAutoLogin)
        {
            if (FB.IsLoggedIn)
            {
                Debug.Log("Login En FB  FB.IsLoggedIn");
                // Started by string, which lets StartCoroutine find the private ParseLogin by
                // name.
                StartCoroutine("ParseLogin");
            }
            else
            {
                Debug.Log("Login En FB  !FB.IsLoggedIn");
                FB.Login("email", LoginENFacebookCallBack);
            }
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                Debug.Log("Login En FB2  FB.IsLoggedIn");
                StartCoroutine("ParseLogin");
            }
            else
            {
                Debug.Log("Login En FB2  !FB.IsLoggedIn");
                FB.Login("email", LoginENFacebookCallBack);
            }
        }
    }

    public void LogoutEnFB()
    {
        // Logs out only if logged in, then always opens the Facebook login again, so this switches
        // accounts rather than ending the session.
        if (FB.IsLoggedIn)
        {
            FB.Logout();
        }
        FB.Login("email", LoginENFacebookCallBack);
    }

    /// <summary>
    /// The checks run in order: empty email, format, length, then password match. The first that
    /// fails shows a message and returns before the spinner appears. When all pass, the login
    /// labels are filled in and the credentials are saved before sign-up.
    /// </summary>
    public void ParseRegistPlay()
    {
        //email
        string emailname = GameUI_Title.Ins.regist.nameLabel.text;
        string emailpass = GameUI_Title.Ins.regist.passLabel.text;

        if (string.IsNullOrEmpty(emailname))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Please input email.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        else if (!IsValidEmail(emailname))
        {
            GameUI_MessageBox.g_messageBox.OpenMessageTipBox("Please enter a real email address");
            return;
        }
        else if (GetByteLenght(emailname) >= 50)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Please enter the email address within 50 characters.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        else if (emailpass != GameUI_Title.Ins.regist.passAgainLabel.text)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Passwords do not match.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        else
        {
            GameUI_NetingEx.Ins.AppearNetingUI();
            GameUI_Title.Ins.loginSelect.userNameStr = emailname;
            GameUI_Title.Ins.loginSelect.userPasswordStr = emailpass;
            GameUI_Title.Ins.loginSelect.nameLabel.text = emailname;
            GameUI_Title.Ins.loginSelect.passLabel.text = emailpass;

            // The credentials are stored twice, under the EnLoginPrefer member names and under the
            // fixed "EnLoginEmail..." keys.
            PlayerPrefs.SetString(EnLoginPrefer.EnLoginName.ToString(), emailname);
            PlayerPrefs.SetString(EnLoginPrefer.EnLoginPass.ToString(), emailpass);



            PlayerPrefs.SetString("EnLoginEmailName", emailname);
            PlayerPrefs.SetString("EnLoginEmailPass", emailpass);
        }
        // Repeats the password-match test; the validation chain has already returned on a
        // mismatch.
        if (GameUI_Title.Ins.regist.passLabel.text == GameUI_Title.Ins.regist.passAgainLabel.text)
        {
            // The email is also the username, which lets LoginEnRegistPlay log in with the same
            // label text.
            ParseUser user = new ParseUser()
            {
                Username = GameUI_Title.Ins.regist.nameLabel.text,
                Password = GameUI_Title.Ins.regist.passLabel.text,
                Email = GameUI_Title.Ins.regist.nameLabel.text,
            };
            Task signUpTask = user.SignUpAsync().ContinueWith(t =>
            {
                if (!t.IsFaulted && !t.IsCanceled)
                {
                    // On success the UI switch and the login are run on the main thread. On
                    // failure the result is only logged and the spinner hidden, with no message to
                    // the user.
                    RunOnMainThread(() =>
                    {
                        Debug.Log("ParseRegistPlayBtn() SignUp complete");
                        GameUI_Title.Ins.regist.CloseUI(GameUIType.NONE);
                        GameUI_Title.Ins.loginSelect.OpenUI(GameUIType.NONE);
                        LoginEnRegistPlay();
                    });
                }
                else
                {
                    Debug.Log("ParseRegistPlayBtn() SignUp failed");
                    GameUI_NetingEx.Ins.HideNetingUI();
                }
            });
        }
    }

    public void LoginEnRegistPlay()
    {
        Debug.LogError("注册");
        // Reads the registration labels, not the login labels, although ParseRegistPlay has
        // already copied the values into both.
        string nameStr = GameUI_Title.Ins.regist.nameLabel.text;
        string passStr = GameUI_Title.Ins.regist.passLabel.text;

        ParseUser.LogInAsync(nameStr, passStr).ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                Debug.Log("Login was failed.");
                foreach (var e in t.Exception.InnerExceptions)
                {
                    ParseException error = (ParseException)e;
                    Debug.Log("ParseLogin: error message " + error.Message);
                    // Errors are also appended through NetworkGameObject.AddStr, besides the debug
                    // log.
                    NetworkGameObject.AddStr("ParseLogin: error message " + error.Message);
                    NetworkGameObject.AddStr("ParseLogin: error Code " + error.Code);
                }
                GameUI_NetingEx.Ins.HideNetingUI();
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Login was failed.");
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
            else
            {
                Debug.Log("Login was successful.");
                // Same ending as LoginEnEmail: the session is fetched as an EmailLogin.
                RunOnMainThread(() => StartCoroutine(GetSession(EnLoginType.EmailLogin)));
            }
        });
    }

    public void LoginENFacebookCallBack(FBResult result)
    {
        Debug.Log("facebook login call back");
        // Success is judged by FB.IsLoggedIn, not by the result text, and a cancel or failure only
        // hides the spinner.
        if (FB.IsLoggedIn)
        {
            // The profile is built but only user_id is logged; ParseLogin reads FB.UserId and
            // FB.AccessToken directly, and a missing key yields an empty string.
            var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
            Dictionary<string, string> profile = new Dictionary<string, string>();

            profile["user_id"] = getDataValueForKey(dict, "user_id");
            profile["access_token"] = getDataValueForKey(dict, "access_token");
            Debug.Log("----FBLoginCallback------user_id:" + profile["user_id"]);


            StartCoroutine("ParseLogin");
        }
        else
        {
            GameUI_NetingEx.Ins.HideNetingUI();
            Debug.Log("Facebook cancelled login");
        }
    }

    /// <summary>
    /// Polls the Parse Facebook login task once per frame with yield null, so everything after the
    /// loop runs on the main thread without RunOnMainThread. If Facebook is not logged in, the
    /// coroutine ends with no effect.
    /// </summary>
    IEnumerator ParseLogin()
    {
        if (FB.IsLoggedIn)
        {

            Debug.Log("-----------ParseFacebookUtils---FB.UserId:" + FB.UserId + "---------DateTime.Now:" + DateTime.Now);
            var loginTask = ParseFacebookUtils.LogInAsync(FB.UserId,
                                                      FB.AccessToken,
                                                      DateTime.Now);
            while (!loginTask.IsCompleted)
                yield return null;

            if (!loginTask.IsFaulted && !loginTask.IsCanceled)
                Debug.Log("-----------loginTask.Result.ObjectId---" + loginTask.Result.ObjectId + "-...------CurrentUser id----" + ParseUser.CurrentUser.ObjectId);
            // On failure the errors are logged and the spinner hidden, with no message box and no
            // Facebook logout.
            if (loginTask.IsFaulted || loginTask.IsCanceled)
            {
                foreach (var e in loginTask.Exception.InnerExceptions)
                {
                    ParseException error = (ParseException)e;
                    Debug.Log("ParseLogin: error message " + error.Message);
                    Debug.Log("ParseLogin: error code: " + error.Code);
                }
                GameUI_NetingEx.Ins.HideNetingUI();
                foreach (var e in loginTask.Exception.InnerExceptions)
                {
                    ParseException error = (ParseException)e;
                    Debug.Log("ParseLogin: error message " + error.Message);
                    Debug.Log("ParseLogin: error code: " + error.Code);
                }

            }
            else
            {
                Debug.Log("parse fb login success");
                // On success the Graph "/me" profile is requested, and FBAPICallback continues the
                // flow.
                FB.API("/me", HttpMethod.GET, FBAPICallback);
            }
        }
    }

    void FBAPICallback(FBResult result)
    {
        // An error fetching the profile logs out of both Facebook and Parse, so the next attempt
        // starts from a clean state.
        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("FBAPICallback: Error getting user info: + " + result.Error);
            ParseFBLogout();
        }
        else
        {
            Debug.Log("FBAPICallback: success");
            var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
            Dictionary<string, string> profile = new Dictionary<string, string>();

            profile["facebookId"] = getDataValueForKey(dict, "id");
            profile["name"] = getDataValueForKey(dict, "name");

            // EnLoginPrefer.EnLoginName.ToString() also yields "EnLoginName", so this Facebook
            // name overwrites the email saved by ParseRegistPlay.
            PlayerPrefs.SetString("EnLoginName", profile["name"]);
            GameUI_Title.Ins.loginSelect.nameLabel.text = profile["name"];

            Debug.Log("StartCoroutine  GetSession");

            // The object id is recorded before the session coroutine starts; the session itself is
            // fetched as a FacebookLogin.
            parseObjectid = ParseUser.CurrentUser.ObjectId;

            StartCoroutine(GetSession(EnLoginType.FacebookLogin));
        }
    }

    public void LoginEnRegister()
    {
        Debug.Log("Login En Register");
        GameUI_Title.Ins.ClickRegisterBt();
    }


    void ParseFBLogout()
    {
        Debug.Log("ParseFBLogout()");
        FB.Logout();
        Parse.ParseUser.LogOut();
    }

    /// <summary>
    /// Returns the value cast to string, or an empty string when the key is absent; a value stored
    /// under that key that is not a string throws InvalidCastException.
    /// </summary>
    string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object outstr;
        if (dict.TryGetValue(key, out outstr))
        {
            return (string)outstr;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Gets the session.
    /// </summary>
    /// <returns>The session.</returns>
    /// <param name="type">Type.</param>
    public IEnumerator GetSession(EnLoginType type)
    {
        // Polls the session task each frame and hides the spinner once it finishes, whatever the
        // outcome. Reading Result on a faulted task throws AggregateException, which is caught
        // below. Types other than FacebookLogin and EmailLogin do nothing even when a session
        // exists.
        Task<ParseSession> parseSessionTask = ParseSession.GetCurrentSessionAsync();
        Debug.Log("IEnumerator GetSession(EnLoginType type) " + type);

        while (!parseSessionTask.IsCompleted)
            yield return 1;
        GameErrorCheck.ins.AddCheck("Google ParseSession Success", 0, "Nothing");
        GameUI_NetingEx.Ins.HideNetingUI();

        if (parseSessionTask.IsCompleted)
        {
            Debug.Log("parseSessionTask.IsCompleted ");
            try
            {
                var session = parseSessionTask.Result;
                if (session != null)
                {
                    GameErrorCheck.ins.AddCheck("EnLoginType", 0, "EnLoginType = " + type.ToString());
                    if (type == EnLoginType.FacebookLogin)
                    {
                        // The session is wrapped in ParamData typed as ParseSession for InitBase's
                        // FBLogin or EmailLogin; the guest path calls GuestLogin earlier, with no
                        // session.
                        MonoManager.Ins.InvokeDllMethod("InitBase", "FBLogin", true, new ParamData(typeof(ParseSession), session));
                    }
                    else if (type == EnLoginType.EmailLogin)
                    {
                        MonoManager.Ins.InvokeDllMethod("InitBase", "EmailLogin", true, new ParamData(typeof(ParseSession), session));
                    }
                }
                else
                {
                    Debug.Log("session is null");
                    GameErrorCheck.ins.AddCheck("session is null", 0, "Nothing");
                }
            }
            catch (AggregateException e)
            {
                GameErrorCheck.ins.AddCheck("session is null", 0, "e.Message.ToString()" + e.Message.ToString());
                Debug.Log(e.Message.ToString());
            }
        }
    }
    private bool IsValidEmail(string strIn)
    {
        // Return true if strIn is in valid e-mail format.
        return System.Text.RegularExpressions.Regex.IsMatch(strIn,
               @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
    }
    /// <summary>
    /// 取得字串的byte长度
    /// </summary>
    public static int GetByteLenght(string str)
    {
        // Encoding.Unicode is little-endian UTF-16. Each even index counts every 2-byte unit once,
        // and a nonzero high byte adds one more, so code points from U+0100 up count 2. For "a中"
        // the bytes 61 00 2D 4E give 1+0+1+1 = 3, and a surrogate pair counts 4.
        byte[] byteArray = Encoding.Unicode.GetBytes(str);
        int nCode = 0;   //个数 
        for (int i = 0; i < byteArray.GetLength(0); i++)
        {
            if (i % 2 == 0)
                nCode++;             //偶数位置，如0、2、4等，为UCS2编码中两个byte的第一个byte
            else
            {
                if (byteArray[i] > 0)
                    nCode++;         //UCS2编码中两个byte的第二个byte，byteRST[i]>0 意味着这是一个汉字，这样就多一个；为0则说明这是个英文字母，不加。
            }
        }
        return nCode;
    }

}
