using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Quaberia.Core.Helpers
{
	/// <summary>
	/// Finds the program a file extension opens with.
	/// </summary>
	public static class ProcessHelper
	{
		/// <summary>
		/// What AssocQueryString returns about an extension.
		/// </summary>
		public enum AssocStr
		{
			Executable = 2
		}

		[DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
		private static extern uint AssocQueryString(int flags, AssocStr str, string assoc, string extra, StringBuilder result, ref uint length);

		/// <summary>
		/// On Windows the program registered for the extension; elsewhere xdg-open, which hands a
		/// file to the desktop's default program for its type. Null when none is found.
		/// </summary>
		public static string FileExtensionInfo(AssocStr assocStr, string extension)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				uint length = 0;
				AssocQueryString(0, assocStr, extension, null, null, ref length);
				if (length == 0)
				{
					return null;
				}
				var result = new StringBuilder((int)length);
				return AssocQueryString(0, assocStr, extension, null, result, ref length) == 0 ? result.ToString() : null;
			}

			foreach (string folder in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
			{
				string program = Path.Combine(folder, "xdg-open");
				if (File.Exists(program))
				{
					return program;
				}
			}
			return null;
		}
	}
}
