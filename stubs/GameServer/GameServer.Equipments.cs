// Stands in for the game's server: its requests for equipment and stones.
using System.Collections.Specialized;

public partial class GameServer
{
	byte[] EquipmentJobs(Account player, string route, NameValueCollection query)
	{
		return null;
	}
}
