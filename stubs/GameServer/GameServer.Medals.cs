// Stands in for the game's server: its requests for medals and arts.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] MedalJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
