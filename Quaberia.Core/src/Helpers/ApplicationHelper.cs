/*
 * Checks whether an application of a given major version is installed by scanning installer
 * component values in the 64-bit local machine registry that name existing files, then comparing
 * the file name, ignoring case, and the file major version.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

using Microsoft.Win32;

namespace Quaberia.Core.Helpers
{
	public static class ApplicationHelper
	{
		public static bool IsApplicationInstalled(string target, int majorVersion)
		{
			bool isInstalled = false;
			// Matches an optional drive letter followed by one or more slash or backslash segments
			// of word characters and dots, e.g. C:\Apps\tool.exe.
			string host = @"((?:[a-zA-Z]\:){0,1}(?:[\\\/][\w.]+){1,})";
			Regex regex = new Regex(host);
			string registryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Components";

			using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
			using (RegistryKey rk = hklm.OpenSubKey(registryKey, false))
			{
#pragma warning disable CA1416 // Validate platform compatibility
				foreach (string keyName in rk.GetSubKeyNames())
				{
					using (RegistryKey key = rk.OpenSubKey(keyName))
					{
						if (key != null && key.ValueCount > 0)
						{
							// Any exception while reading a key's values, such as a null value,
							// skips the rest of that key.
							try
							{
								foreach (var value in key.GetValueNames())
								{
									string keyValue = key.GetValue(value).ToString();

									if (!String.IsNullOrEmpty(keyValue))
									{
										bool isMatch = regex.IsMatch(keyValue);
										bool isFound = File.Exists(keyValue);

										if (isMatch && isFound)
										{
											// COOL! You found an _existing_ file path/value in the registry

											if (target.ToLower() == Path.GetFileName(keyValue).ToLower())
											{
												FileVersionInfo version = FileVersionInfo.GetVersionInfo(keyValue);

												if (majorVersion == version.FileMajorPart)
												{
													isInstalled = true;
													// Ends only the value loop; later keys are still
													// scanned, but the result stays true.
													break;
												}
											}
										}
									}
								}
							}
							catch
							{ }
						}
					}
				}
#pragma warning restore CA1416 // Validate platform compatibility
			}

			return isInstalled;
		}
	}
}
