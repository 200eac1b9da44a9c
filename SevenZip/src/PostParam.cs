/*
 * Builds a request URL step by step: a constructor picks the base URL from NetBase by server type,
 * then AddPair calls append path segments; data bytes and an argument list travel alongside for
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;




public class PostParam
{
	private byte[] bytes;
	
	private string paramString = string.Empty;



	private List<object> args;
	
	public PostParam(ServerUrlType type)
	{
		switch(type)
		{

		case ServerUrlType.Login:
			paramString += NetBase.BaseUrl;
			break;

		case ServerUrlType.Cnd:
			paramString += NetBase.CDNUrl;
			break;
		case ServerUrlType.Logic:
			paramString += NetBase.LogicUrl;
			break;
		case ServerUrlType.First:
			paramString += NetBase.FirstUrl;
			break;
		case ServerUrlType.Pay:
			// The pay URL is the login base URL with "cardloginserver" swapped for
			// "cardpayserver"; a type not listed leaves the string empty.
			string tempPayUrl = NetBase.BaseUrl.Replace("cardloginserver", "cardpayserver");				
					paramString += tempPayUrl;
			break;

		case ServerUrlType.Chat:
			paramString += NetBase.ChatUrl;
			break;
		}
		args = new List<object>();
	}

	public PostParam()
	{

		paramString += NetBase.BaseUrl;

		args = new List<object>();
	}
	
	
	public void SetData(byte[] _bytes)
	{
		
		bytes = _bytes;
	}
	
	public void AddPair(string val)
	{
		// From base B, AddPair("x") then AddPair(3) give "B/x/3".
		paramString += '/';
		paramString += val;
	}
	public void AddPairNeedCapeURL(string val)
	{
		paramString += '/';
		paramString += WWW.EscapeURL(val);
	}
	public void AddPair(int val)
	{
		AddPair(val.ToString());
	}


	/// <summary>
	/// Appends without the slash separator.
	/// </summary>
	public  void AddPairWithOutGang(string val)
	{
		paramString += val;
		
	}
	
	
	public  void AddArg(object arg)
	{
		args.Add(arg);
	}
	
	public  string GetParamString()
	{
		return paramString;
	}
	
	public byte[] GetBytes()
	{
		return bytes;
	}
	
	public  List<object> GetArgs()
	{
		// Returns the list itself, so changes through it reach this object.
		return args;
	}
}
