// Stands in for the game's server: its requests for the tower and elite stages.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] TowerJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
