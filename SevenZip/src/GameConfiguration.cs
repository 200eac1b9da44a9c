/*
 * Keeps one static string-to-string map shared across the whole program.
 */
using System.Collections.Generic;

public class GameConfiguration  {
	public static Dictionary<string, string> configDic = new Dictionary<string, string>();
}
