// Stands in for the game's server: its requests for the events of the hot-update part.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] ActivityJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
