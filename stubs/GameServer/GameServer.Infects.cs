// Stands in for the game's server: its requests for the infected monsters.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] InfectJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
