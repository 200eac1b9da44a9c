// Stands in for the game's server: its requests for gifts, jewels and the lucky cat.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] GiftJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
