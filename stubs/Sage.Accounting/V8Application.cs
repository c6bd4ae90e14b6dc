// Stand-in for the Sage 200 SDK (Sage.Accounting), as version 8 logs on: with a user name and
// password, checked against the users of the company root (the file "users": one "name=password"
// line per user, as the accounts program's system administration keeps them).
using System;
using System.IO;
using System.Linq;

namespace Sage.Accounting
{
	public partial class Application
	{
		/// <summary>Logs on as the given user; an unknown user or a wrong password is refused.</summary>
		public void Connect(string userName, string password)
		{
			string file = Path.Combine(CompanyRoot, "users");
			bool known = File.Exists(file) && File.ReadAllLines(file)
				.Select(l => l.Split(new[] { '=' }, 2))
				.Any(p => p.Length == 2 && string.Equals(p[0].Trim(), userName, StringComparison.OrdinalIgnoreCase) && p[1] == (password ?? string.Empty));
			if (!known)
				throw new UnauthorizedAccessException($"Logon failed: the user name or password of '{userName}' is not valid.");
			Connect();
		}
	}
}
