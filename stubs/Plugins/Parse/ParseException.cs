// Stand-in for the Parse SDK's ParseException: the error a refused Parse call faults its task with.
using System;

namespace Parse
{
	public class ParseException : Exception
	{
		public enum ErrorCode
		{
			ObjectNotFound = 101,
			UsernameMissing = 200,
			PasswordMissing = 201,
			UsernameTaken = 202,
			InvalidLinkedSession = 251
		}

		public ParseException(ErrorCode code, string message) : base(message)
		{
			Code = code;
		}

		public ErrorCode Code { get; private set; }
	}
}
