// Stands in for the game's server: its requests for catching pets and exploring.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] CatchJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
