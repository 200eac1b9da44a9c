// Stands in for the game's server: its requests for the shops and draws.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] ShopJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
