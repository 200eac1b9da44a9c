// Stand-in for the Parse SDK's ParseUser: the account store, kept in memory as the Parse server would keep it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseUser
	{
		static readonly object sync = new object();
		// the stand-in server's user table, by user name
		static readonly Dictionary<string, ParseUser> users = new Dictionary<string, ParseUser>();
		static ParseUser currentUser;

		string facebookId;

		public string Username { get; set; }

		public string Password { get; set; }

		public string Email { get; set; }

		public string ObjectId { get; private set; }

		public string SessionToken { get; private set; }

		public static ParseUser CurrentUser
		{
			get { lock (sync) { return currentUser; } }
		}

		/// <summary>
		/// Creates the account and signs it in; a taken or empty name, or an empty password, is refused.
		/// </summary>
		public Task SignUpAsync()
		{
			lock (sync)
			{
				if (string.IsNullOrEmpty(Username))
				{
					return Task.FromException(new ParseException(ParseException.ErrorCode.UsernameMissing, "Cannot sign up user with an empty name."));
				}
				if (string.IsNullOrEmpty(Password))
				{
					return Task.FromException(new ParseException(ParseException.ErrorCode.PasswordMissing, "Cannot sign up user with an empty password."));
				}
				if (users.ContainsKey(Username))
				{
					return Task.FromException(new ParseException(ParseException.ErrorCode.UsernameTaken, "Account already exists for this username."));
				}
				ObjectId = NewId();
				users.Add(Username, new ParseUser { Username = Username, Password = Password, Email = Email, ObjectId = ObjectId });
				SessionToken = "r:" + Guid.NewGuid().ToString("N");
				currentUser = this;
				return Task.CompletedTask;
			}
		}

		/// <summary>
		/// Signs in with name and password; an unknown name or a wrong password is refused.
		/// </summary>
		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			lock (sync)
			{
				ParseUser stored;
				if (username == null || !users.TryGetValue(username, out stored) || stored.Password != password)
				{
					return Task.FromException<ParseUser>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "invalid login parameters"));
				}
				return Task.FromResult(SignIn(stored));
			}
		}

		public static void LogOut()
		{
			lock (sync)
			{
				currentUser = null;
			}
		}

		/// <summary>
		/// Signs in the account linked to a Facebook user, creating it on first use.
		/// </summary>
		internal static ParseUser LogInLinked(string facebookId)
		{
			lock (sync)
			{
				foreach (ParseUser user in users.Values)
				{
					if (user.facebookId == facebookId)
					{
						return SignIn(user);
					}
				}
				ParseUser created = new ParseUser { ObjectId = NewId(), facebookId = facebookId };
				created.Username = created.ObjectId;
				users.Add(created.Username, created);
				return SignIn(created);
			}
		}

		static ParseUser SignIn(ParseUser stored)
		{
			currentUser = new ParseUser
			{
				Username = stored.Username,
				Email = stored.Email,
				ObjectId = stored.ObjectId,
				SessionToken = "r:" + Guid.NewGuid().ToString("N")
			};
			return currentUser;
		}

		static string NewId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 10);
		}
	}
}
