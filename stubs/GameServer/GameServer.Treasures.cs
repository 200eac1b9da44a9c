// Stands in for the game's server: its requests for the treasure house (slots, codes, looks).
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] TreasureJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
