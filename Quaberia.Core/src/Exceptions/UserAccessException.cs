/*
 * An exception that records which access right a user lacked, the access level that right required
 * and the level the user actually had, all set once by the constructor.
 */
using System;
using Quaberia.Authentication.Core;

namespace Quaberia.Core.Exceptions
{
	public class UserAccessException : ApplicationException
	{
		public string AccessRight { get; private set; }

		public AccessLevel RequiredAccessLevel { get; private set; }

		public AccessLevel ActualAccessLevel { get; private set; }

		public UserAccessException(string message, string accessRight, AccessLevel requiredAccessLevel, AccessLevel actualAccessLevel) : base(message)
		{
			AccessRight = accessRight;
			RequiredAccessLevel = requiredAccessLevel;
			ActualAccessLevel = actualAccessLevel;
		}
	}
}
