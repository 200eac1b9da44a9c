// Stands in for the game's server: its requests for skills, chips and melting.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] SkillJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
