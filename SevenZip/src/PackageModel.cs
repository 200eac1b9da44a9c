/*
 * Turns a server reply into a Response. A reply whose first 20 characters contain "error" is cut
 * into error, msg and tag fields at fixed offsets; any other reply becomes the value with
 * NO_ERROR. Error codes other than four tolerated ones go to ErrorProcess.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PackageModel
{
	public static Response GetResponse(string _text, byte[] _bytes)
	{

		try {
						Response res = new Response();
						res.bytes = _bytes;
						string str = string.Empty;
						
						if (_text.Length > 20) {
								str = _text.Substring (0, 20);
						} else {
								str = _text;
						}
	
						if (str.Contains ("error")) {
								// Done before the indexes are taken, so offsets are measured on
								// the replaced text.
								_text = ReplaceNullToKong (_text);
								int errorMsgIndex = _text.IndexOf ("error");
								int msgIndex = _text.IndexOf ("msg");
								int tagIndex = _text.LastIndexOf ("tag");
								// For {"error":5,"msg":"x","tag":3} the indexes are 2, 12 and 22,
								// so error is 5, msg is "x" with its quotes kept, and tag is 3.
								string errorStr = _text.Substring (errorMsgIndex + 7, msgIndex - errorMsgIndex - 9);
								string msgStr = _text.Substring (msgIndex + 5, tagIndex - msgIndex - 7);
								string tagStr = _text.Substring (tagIndex + 5, _text.Length - tagIndex - 6);
				
				
								res.value = msgStr;
								int errorInt = int.Parse (errorStr);     
				
				
								res.errorMsg = (GameErrorType)errorInt;				
				
								if (res.errorMsg != GameErrorType.NO_ERROR && res.errorMsg!=GameErrorType.REPEAT_MSG&& res.errorMsg!=GameErrorType.RANK_NEED_RESET && res.errorMsg!=GameErrorType.ARENA_SCORE_NOT_GENERATED_WARN) {
										// SESSION_INVALID is not reported while
										// AfGooglePlayManager.payfun is set.
										if (res.errorMsg == GameErrorType.SESSION_INVALID && AfGooglePlayManager.payfun) {

										} else {
												ErrorProcess.Instance.CheckError (res.errorMsg);
										}
								}
								res.tag = int.Parse (tagStr);     
						} else {						
								res.errorMsg = GameErrorType.NO_ERROR;
								res.value = _text;
						}						
				
						return res;
				} catch (System.Exception) {
			Response res = new Response();
			res.errorMsg = GameErrorType.NO_ERROR;
			res.value = _text;
			return res;
				}
		
	}


	public static string ReplaceNullToKong(string str)
	{
		return str.Replace ("null", "''");
	}

	
}
public class Head
{
	public string name;
	public string err_msg;
	public string version;
}
public class Response
{
	public Head head;
	public Texture texture;
	public byte[] bytes;
	public string value;
	public GameErrorType errorMsg;
	public List<object> args;
	public int tag;
}
