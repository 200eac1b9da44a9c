// Stands in for the game's server: its requests for friends, mail and chat.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] SocialJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
