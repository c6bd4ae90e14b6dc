/*
 * Summarises a user's rights as None, Full or Partial. For example, [Manage, None] gives Partial,
 * and [Manage, Manage] gives Full.
 */
using System;
using System.Linq;

namespace Quaberia.Authentication.Core.Extensions
{
    public static class UserExtensions
    {
        public static string AccessStatus(this User u)
        {
            var total = u.AccessRights.Count;

            // An empty rights list gives a total of 0, which the None count also equals, so it
            // reports None.
            if (u.AccessRights.Count(a => a.Access == AccessLevel.None) == total)
                return "None";
            if (u.AccessRights.Count(a => a.Access == AccessLevel.Manage) == total)
                return "Full";

            return "Partial";
        }
    }
}
