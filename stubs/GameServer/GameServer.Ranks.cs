// Stands in for the game's server: its requests for the arena ranks.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] RankJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
