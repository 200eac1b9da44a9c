using System;
using System.Collections.Generic;

public class ClientBoardInfoCtrl
{
	public string infoId;

	public string info;

	public string title;

	public List<string> urls;

	public List<string> args;

	/// <summary>
	/// Replaces "[UrlN]" and "[ArgN]" by list position. With urls ["a"], "[Url0]" becomes "a". Urls
	/// are substituted first. Both lists must be non-null.
	/// </summary>
	public string finalInfo
	{
		get
		{
			string text = info;
			for (int i = 0; i < urls.Count; i++)
			{
				string oldValue = "[Url" + i.ToString() + "]";
				text = text.Replace(oldValue, urls[i]);
			}
			for (int j = 0; j < args.Count; j++)
			{
				string oldValue2 = "[Arg" + j.ToString() + "]";
				text = text.Replace(oldValue2, args[j]);
			}
			return text;
		}
	}
}
