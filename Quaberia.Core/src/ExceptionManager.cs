/*
 * Records an exception twice: as a text report in the runtime log directory, and as a notice sent
 * to a remote exception service tagged with the license serial number. The report is written in
 * order: a header with the messages, then stack sections for the exception and each inner
 * exception, then a footer with build, user, machine and OS details. Writing and sending each
 * catch errors inside their own try blocks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Quaberia.Core;

namespace Quaberia.Core
{
	public static class ExceptionManager
	{
		public static void Log(Exception ex, string additionalInfo = null)
		{
			WriteException(ex, additionalInfo);

			//upload to codebase HQ
			PostException(ex);
		}

		private static void WriteException(Exception ex, string additionalInfo)
		{
			// The name carries the machine, the user and a timestamp to the second. Two reports in
			// the same second for the same machine and user get the same name, and File.CreateText
			// overwrites the earlier file.
			string fileName = Path.Combine(RunTime.LogDirectory, $"Quaberia.{Environment.MachineName}.{Environment.UserName}.{DateTime.Now:yyyyMMddHHmmss}.txt"); //get output base directory from runtime

			try
			{
				using (StreamWriter sw = File.CreateText(fileName))
				{
					// Only the first inner exception's message goes here. WriteStackTrace walks
					// the whole chain.
					var innerMessage = ex.InnerException != null ? ex.InnerException.Message : "(none)";

					WriteHeader(sw, ex.Message, innerMessage, additionalInfo);
					WriteStackTrace(sw, ex);

					string version = "(unknown)";

					try
					{
						// Reads the file version of the assembly that called WriteException. Any
						// failure leaves "(unknown)".
						AssemblyFileVersionAttribute aInfo = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetCallingAssembly(), typeof(AssemblyFileVersionAttribute));
						if (aInfo != null && aInfo.Version != null)
							version = aInfo.Version.ToString();
					}
					catch { }

					WriteFooter(sw, version);
				}
			}
			catch
			{
				//do nothing
			}
		}

		private static void WriteHeader(StreamWriter sw, string message, string innerMessage, string additionalInfo)
		{
			sw.Write("An unexpected exception occurred.");

			if (!string.IsNullOrEmpty(additionalInfo))
			{
				sw.Write(" ");
				sw.WriteLine(additionalInfo);
			}
			else
			{
				sw.WriteLine();
			}

			sw.WriteLine();
			sw.WriteLine();
			sw.WriteLine("Message:");
			sw.WriteLine();
			sw.WriteLine(message);
			sw.WriteLine();
			sw.WriteLine();
			sw.WriteLine("Inner Message:");
			sw.WriteLine();
			sw.WriteLine(innerMessage);
			sw.WriteLine();
			sw.WriteLine();
		}

		private static void WriteStackTrace(StreamWriter sw, Exception ex)
		{
			sw.WriteLine("Stack:");
			sw.WriteLine();
			sw.WriteLine("Exception type: {0}", ex.GetType().FullName);
			sw.WriteLine();

			sw.WriteLine("Exception message: {0}", ex.Message);
			sw.WriteLine();

			sw.WriteLine(ex.StackTrace);
			sw.WriteLine();

			// Recurses once per inner exception, so an exception with two nested inner exceptions
			// gives three stack sections.
			if (ex.InnerException != null) WriteStackTrace(sw, ex.InnerException);
		}

		private static void WriteFooter(StreamWriter sw, string version)
		{
			sw.WriteLine();
			sw.WriteLine();

			sw.WriteLine("Build: {0}", version);
			sw.WriteLine();

			sw.Write("User: {0}", Environment.UserName);

			// The thread principal's name is appended in parentheses only when it is not empty.
			if (!string.IsNullOrEmpty(Thread.CurrentPrincipal.Identity.Name))
				sw.WriteLine(" ({0}) ", Thread.CurrentPrincipal.Identity.Name);
			else
				sw.WriteLine();

			sw.WriteLine();

			sw.WriteLine("Computer: {0}", Environment.MachineName);
			sw.WriteLine();

			sw.WriteLine("OS: {0} v{1}", Environment.OSVersion.Platform, Environment.OSVersion.Version);
			sw.WriteLine();

			sw.WriteLine("Generated: {0}", DateTime.Now);
			sw.WriteLine();
		}

		private static void PostException(Exception ex)
		{
			bool useSSL = true;
			string host = "exceptions.codebasehq.com";
			string apikey = "YOUR_AIRBRAKE_API_KEY";
			string envName = "Production";

			Airbrake.ExceptionHandler exHandler = new Airbrake.ExceptionHandler(useSSL, host, "/notifier_api/v2/notices", apikey, envName);

			try
			{
				var addInfoList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
				// The serial number goes along as extra data. GetSerial returns an empty string if
				// the license cannot be read.
				addInfoList.Add(new System.Collections.Generic.KeyValuePair<string, string>("Serial Number", GetSerial()));
				exHandler.Send(ex, addInfoList);
			}
			catch
			{
				//ignore this exception since it cannot be logged.
			}
		}
		
		private static string GetSerial()
		{
			string result = string.Empty;

			try
			{
				result = Internetware.Licensing.Helpers.LicenseHelper.ReadLicense(Internetware.Licensing.Manager.LicenseFile).SerialNumber;
			}
			catch { }

			return result;
		}
	}
}
