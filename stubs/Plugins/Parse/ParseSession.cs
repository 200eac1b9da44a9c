// Stand-in for the Parse SDK's ParseSession: the signed-in user's session.
using System.Threading.Tasks;

namespace Parse
{
	public class ParseSession
	{
		public string SessionToken { get; private set; }

		/// <summary>
		/// The current user's session; null when no one is signed in.
		/// </summary>
		public static Task<ParseSession> GetCurrentSessionAsync()
		{
			ParseUser user = ParseUser.CurrentUser;
			if (user == null)
			{
				return Task.FromResult<ParseSession>(null);
			}
			return Task.FromResult(new ParseSession { SessionToken = user.SessionToken });
		}
	}
}
