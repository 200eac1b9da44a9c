/*
 * Polls the server's notify endpoint and puts the returned message into the player info board
 * label. Update sends a request when the timer passes allTime and no request is pending, then
 * waits for the reply on later frames. A clean reply is parsed as JSON with "msg" and "error"
 * fields.
 */
using UnityEngine;
using LitJson;
using System;


public class GameUpBoard : MonoBehaviour
{
    float allTime;
    float nowTime;
    bool check=false; 
    WWW www;

    public static string boardInfo;
	void Start ()
    {
	}
	
	void Update ()
    {
        nowTime += Time.deltaTime;
        // allTime is not set here, so it stays 0 and a new request goes out on the first frame
        // with none pending.
        if (nowTime >= allTime && !check)
        {
            SendGetUpBoard();
            nowTime = 0;
        }

        if(check)
        {
            // Only a completed request without an error takes this branch
            // and its text goes to the JSON parser.
            if(www.isDone && string.IsNullOrEmpty(www.error))
            {
                check = false; 
                JsonData jsonGet = JsonMapper.ToObject(www.text);
                string MsgValue = WWW.UnEscapeURL(JsonMapper.ToJson(jsonGet["msg"]));
                // The error field is parsed as an integer and cast to GameErrorType; only NO_ERROR
                // updates the label.
                int errorValue = int.Parse(JsonMapper.ToJson(jsonGet["error"]));
                GameErrorType type = (GameErrorType)errorValue;
                if (type==GameErrorType.NO_ERROR)
                {
                    if(MsgValue.Equals(string.Empty))
                    {

                    }
                    GameUI_Ctrl_PlayerInfo.Ins.upBoardInfo.text = MsgValue; 
                }
            }
            else if(www.error!=null)
            {
                // A failed request clears the flag so the next poll can start.
                check = false; 
            }
        }
	}

    void SendGetUpBoard()
    {
        check = true;
        string strUrl = NetBase.LogicUrl + "/heart/notify";
        www = new WWW(strUrl, null, NetBase.hash);
    }
}
