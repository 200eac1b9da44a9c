/*
 * A notice content entry whose finalInfo fills the placeholders in info.
 */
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
	/// Replaces every [UrlN] with urls[N] and then every [ArgN] with args[N], e.g. "go [Url0]" with
	/// urls ["x"] gives "go x"; a null list throws.
	/// </summary>
	public string finalInfo
	{
		get
		{
			string result = info;
			for (int i = 0; i < urls.Count; i++)
			{
				string urlTag = "[Url" + i.ToString() + "]";
				result = result.Replace(urlTag, urls[i]);
			}
			for (int j = 0; j < args.Count; j++)
			{
				string argTag = "[Arg" + j.ToString() + "]";
				result = result.Replace(argTag, args[j]);
			}
			return result;
		}
	}
}
