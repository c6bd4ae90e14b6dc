/*
 * Reports whether connector files exist in the application directory, optionally with an exact
 * file version as well. The first missing or mismatched file returns false, and empty input
 * returns true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Quaberia.Core.Helpers
{
	public static class ConnectorHelper
	{
		public static bool IsConnectorInstalled(params string[] fileNames)
		{
			foreach (string fileName in fileNames)
			{
				if (!File.Exists(Path.Combine(RunTime.ApplicationDirectory, fileName)))
				{
					return false;
				}
			}
			
			return true;
		}

		public static bool IsConnectorInstalled(Dictionary<string, Version> fileNamesAndVersions)
		{
			foreach (var fileNameAndVersion in fileNamesAndVersions)
			{
				string fileName = fileNameAndVersion.Key;
				Version version = fileNameAndVersion.Value;

				string path = Path.Combine(RunTime.ApplicationDirectory, fileName);
				if (!File.Exists(path))
				{
					return false;
				}

        // Version equality compares all four parts, so an expected 1.0 does not equal a file
        // version of 1.0.0.0. A FileVersion that cannot be parsed makes the constructor throw.
        Version actualVersion = new Version(FileVersionInfo.GetVersionInfo(path).FileVersion);
        if (version != actualVersion)
        {
          return false;
        }
      }

			return true;
		}
	}
}
