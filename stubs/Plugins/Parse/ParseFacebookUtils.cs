// Stand-in for the Parse SDK's ParseFacebookUtils: signs in the Parse account linked to the signed-in Facebook user.
using System;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseFacebookUtils
	{
		/// <summary>
		/// Refused unless the id and token are those of the Facebook user signed in now.
		/// </summary>
		public static Task<ParseUser> LogInAsync(string userId, string accessToken, DateTime expiration)
		{
			if (!FB.IsLoggedIn || userId != FB.UserId || accessToken != FB.AccessToken)
			{
				return Task.FromException<ParseUser>(new ParseException(ParseException.ErrorCode.InvalidLinkedSession, "Invalid Facebook session."));
			}
			return Task.FromResult(ParseUser.LogInLinked(userId));
		}
	}
}
