// Stands in for the game's server: its requests for guilds.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] GuildJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
