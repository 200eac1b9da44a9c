// Stands in for the game's server: its requests for stages, quests and daily tasks.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] StageJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
