// Stands in for the game's server: its requests for the cards (pets): team, level, evolution.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] CardJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
