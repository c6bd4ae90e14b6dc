using MailKit;
using MimeKit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Quaberia.Common.Encryption;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions
{
	/// <summary>
	/// Extension helpers that resolve a QuaberiaObject to a file path or text, then open, read, write,
	/// encrypt or decrypt it, or parse it into e-mail addresses.
	/// </summary>
	public static class QuaberiaObjectExtensions
	{
		/// <summary>
		/// A PreviousValue counts as set even with no value. A ListValue counts only when it holds
		/// a List of QuaberiaObject or of string, so an empty list still passes.
		/// </summary>
		public static bool IsNotNullOrEmpty(this QuaberiaObject quaberiaObject)
		{
			var result = false;

			// Previous value can always be used
			if (quaberiaObject != null && (quaberiaObject.Type == QuaberiaObjectType.PreviousValue || quaberiaObject.Value != null && quaberiaObject.Value.ToString().Length > 0))
			{
				if (quaberiaObject.Type == QuaberiaObjectType.ListValue)
				{
					if (quaberiaObject.Value is List<QuaberiaObject> || quaberiaObject.Value is List<string>)
					{
						result = true;
					}
				}
				else
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns a readable stream. An existing path opens as a file (decrypted when
		/// UseEncryption is set). Any other text becomes an in-memory stream of the text itself.
		/// The caller owns and must dispose the result.
		/// </summary>
		public static Stream OpenRead(this QuaberiaObject quaberiaObject, string taskSettingName = null)
		{
			var actualQuaberiaObject = GetQuaberiaObjectForReadOrWrite(quaberiaObject);

			Stream result;

			string fileName;
			try
			{
				// The cast computes the value, which is also stored on the original object so
				// ToTaskReturnFile can report what was actually used.
				fileName = quaberiaObject.LastCalculatedValue = (string)actualQuaberiaObject;
			}
			catch (Exception e)
			{
				if (string.IsNullOrEmpty(taskSettingName))
				{
					throw;
				}
				else
				{
					throw new Exception($"Failed to determine the value for the {taskSettingName} setting: {e.Message}", e);
				}
			}

			if (actualQuaberiaObject.Type == QuaberiaObjectType.ListValue)
			{
				if (string.IsNullOrEmpty(taskSettingName))
				{
					throw new Exception("The value specified cannot be a list, a single file is expected");
				}
				else
				{
					throw new Exception($"The {taskSettingName} setting cannot be specified as a list, a single file is expected");
				}
			}
			else if (actualQuaberiaObject.Type != QuaberiaObjectType.FileValue && !File.Exists(fileName))
			{
				if (Directory.Exists(fileName))
				{
					if (string.IsNullOrEmpty(taskSettingName))
					{
						throw new Exception($"The specified path '{fileName}' is a directory. A file is expected.");
					}
					else
					{
						throw new Exception($"The {taskSettingName} setting cannot be specified as a directory. A file is expected.");
					}
				}
				else
				{
					//It's not a file so assume this value should be straight from the QuaberiaObject
					if (RunTime.CanLog)
					{
						if (actualQuaberiaObject.UseEncryption && !string.IsNullOrEmpty(taskSettingName))
						{
							RunTime.ActiveWorkflow.Log.Debug($"Reading encrypted text value from the {taskSettingName} setting");
						}
						else if (actualQuaberiaObject.UseEncryption && string.IsNullOrEmpty(taskSettingName))
						{
							RunTime.ActiveWorkflow.Log.Debug("Reading encrypted text value from Quaberia Object");
						}
						else if (!actualQuaberiaObject.UseEncryption && !string.IsNullOrEmpty(taskSettingName))
						{
							RunTime.ActiveWorkflow.Log.Debug($"Reading text value from the {taskSettingName} setting");
						}
						else
						{
							RunTime.ActiveWorkflow.Log.Debug("Reading text value from Quaberia Object");
						}
					}

					// leaveOpen is true so disposing the writer flushes the text without closing
					// the returned stream. The position is rewound afterwards so the caller reads
					// from the start.
					result = new MemoryStream();
					using (var writer = new StreamWriter(result, RunTime.DefaultEncoding, 1024, true))
					{
						writer.Write(fileName);
					}

					result.Position = 0;
				}
			}
			else
			{
				if (string.IsNullOrEmpty(fileName))
				{
					if (string.IsNullOrEmpty(taskSettingName))
					{
						throw new Exception("A file name must be provided");
					}
					else
					{
						throw new Exception($"A file name must be provided in the {taskSettingName} setting");
					}
				}
				else
				{
					try
					{
						// Relative paths make the Uri constructor throw. That error is wrapped
						// below, so only absolute local paths get through.
						var uri = new Uri(fileName);

						if (!uri.IsFile)
						{
							throw new Exception($"The specified path '{fileName}' is not a valid local file path");
						}

						if ((File.GetAttributes(fileName) & FileAttributes.Directory) == FileAttributes.Directory)
						{
							throw new Exception($"The specified path '{fileName}' is a directory. A file is expected.");
						}

						if (RunTime.CanLog)
						{
							if (string.IsNullOrEmpty(taskSettingName))
							{
								RunTime.ActiveWorkflow.Log.Debug($"Opening file '{fileName}' for reading");
							}
							else
							{
								RunTime.ActiveWorkflow.Log.Debug($"Opening the {taskSettingName} '{fileName}' for reading");
							}
						}

						var fileStream = File.OpenRead(fileName);

						if (actualQuaberiaObject.UseEncryption)
						{
							if (RunTime.CanLog)
							{
								if (string.IsNullOrEmpty(taskSettingName))
								{
									RunTime.ActiveWorkflow.Log.Debug($"Decrypting file '{fileName}'");
								}
								else
								{
									RunTime.ActiveWorkflow.Log.Debug($"Decrypting the {taskSettingName} '{fileName}'");
								}
							}

							// From here the decrypted stream stands in for the file stream. The
							// file stream is never disposed directly in this method.
							result = EncryptionHelper.Decrypt(fileStream, false);
						}
						else
						{
							result = fileStream;
						}
					}
					catch (Exception e)
					{
						if (string.IsNullOrEmpty(taskSettingName))
						{
							throw new Exception($"Failed to open the file for reading: {e.Message}", e);
						}
						else
						{
							throw new Exception($"Failed to open the {taskSettingName} for reading: {e.Message}", e);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Opens a file for writing and truncates or creates it. A timestamp prefix and overwrite
		/// protection are optional. Missing directories are created only on the timestamp or
		/// no-overwrite path.
		/// </summary>
		public static Stream OpenWrite(this QuaberiaObject quaberiaObject, string taskSettingName = null, bool prependTimestamp = false, string timestampFormat = null, bool overwriteFile = true)
		{
			var actualQuaberiaObject = GetQuaberiaObjectForReadOrWrite(quaberiaObject);

			if (actualQuaberiaObject.Type == QuaberiaObjectType.ListValue)
			{
				if (string.IsNullOrEmpty(taskSettingName))
				{
					throw new Exception("The value specified cannot be a list, a single file is expected");
				}
				else
				{
					throw new Exception($"The {taskSettingName} setting cannot be specified as a list, a single file is expected");
				}
			}

			string fileName;
			//If we're overwriting the file (the default) or we're not auto-prepending a timestamp we can use the standard value retrieval method
			if (overwriteFile && !prependTimestamp)
			{
				try
				{
					fileName = (string)actualQuaberiaObject;
				}
				catch (Exception e)
				{
					if (string.IsNullOrEmpty(taskSettingName))
					{
						throw;
					}
					else
					{
						throw new Exception($"Failed to determine the value for the {taskSettingName} setting: {e.Message}", e);
					}
				}
			}
			//Otherwise we should get the raw value to determine the directory to create it, since there may be more to come in the filename depending
			//on what this task contains after we check for an existing file
			else
			{
				try
				{
					// The raw value is taken through GetObjectValue with different flags from the
					// plain cast, so that part of the name can be left unresolved until the
					// file-existence check.
					fileName = actualQuaberiaObject.GetObjectValue(false, true);
				}
				catch (Exception e)
				{
					if (string.IsNullOrEmpty(taskSettingName))
					{
						throw;
					}
					else
					{
						throw new Exception($"Failed to determine the value for the {taskSettingName} setting: {e.Message}", e);
					}
				}

				try
				{
					//Make sure the directory is created as well before attempting to create the file so we don't error immediately
					//if the directory does not exist
					var directory = Path.GetDirectoryName(fileName);
					if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
					{
						Directory.CreateDirectory(directory);
					}
				}
				catch (Exception e)
				{
					if (string.IsNullOrEmpty(taskSettingName))
					{
						throw new Exception($"Failed to check and create the directory for the file '{fileName}': {e.Message}", e);
					}
					else
					{
						throw new Exception($"Failed to check and create the directory for the {taskSettingName}: {e.Message}", e);
					}
				}
			}

			quaberiaObject.LastCalculatedValue = fileName;

			if (string.IsNullOrEmpty(fileName))
			{
				if (string.IsNullOrEmpty(taskSettingName))
				{
					throw new Exception("A file name must be provided");
				}
				else
				{
					throw new Exception($"A file name must be provided in the {taskSettingName} setting");
				}
			}

			try
			{
				// Example: "C:\out\data.csv" with format "yyyyMMdd" becomes
				// "C:\out\20240131_data.csv". The prefix is skipped when the format is empty, even
				// if prependTimestamp is true.
				if (prependTimestamp && !string.IsNullOrEmpty(timestampFormat))
				{
					var file = new FileInfo(fileName);
					quaberiaObject.LastCalculatedValue = fileName = Path.Combine(file.DirectoryName, $"{DateTime.Now.ToString(timestampFormat)}_{file.Name}");
				}

				var uri = new Uri(fileName);

				if (!uri.IsFile)
				{
					throw new Exception($"The specified path '{fileName}' is not a valid local file path");
				}

				if (Directory.Exists(fileName))
				{
					throw new Exception($"The specified path '{fileName}' is a directory. A file is expected.");
				}

				// This check is made only after the timestamp is applied, so a prefixed name is
				// compared, not the original one.
				if (!overwriteFile && File.Exists(fileName))
				{
					throw new Exception($"The file '{fileName}' already exists and the Overwrite File setting is False");
				}

				if (RunTime.CanLog)
				{
					if (string.IsNullOrEmpty(taskSettingName))
					{
						RunTime.ActiveWorkflow.Log.Debug($"Opening file '{fileName}' for writing");
					}
					else
					{
						RunTime.ActiveWorkflow.Log.Debug($"Opening the {taskSettingName} '{fileName}' for writing");
					}
				}

				var result = new FileStream(fileName, FileMode.Create, FileAccess.Write);

				if (actualQuaberiaObject.UseEncryption)
				{
					if (RunTime.CanLog)
					{
						if (string.IsNullOrEmpty(taskSettingName))
						{
							RunTime.ActiveWorkflow.Log.Debug($"Preparing file '{fileName}' for encryption");
						}
						else
						{
							RunTime.ActiveWorkflow.Log.Debug($"Preparing the {taskSettingName} '{fileName}' for encryption");
						}
					}

					// The plain FileStream is handed to Encrypt. Disposal of the returned wrapper
					// is the caller's job.
					return result.Encrypt();
				}
				else
				{
					return result;
				}
			}
			catch (Exception e)
			{
				if (string.IsNullOrEmpty(taskSettingName))
				{
					throw new Exception($"Failed to open the file for writing: {e.Message}", e);
				}
				else
				{
					throw new Exception($"Failed to open the {taskSettingName} for writing: {e.Message}", e);
				}
			}
		}

		/// <summary>
		/// Runs an action that needs a real file path. Literal text, or an encrypted non-text
		/// value, is first written to a temp file, which is always deleted afterwards, even if the
		/// action throws.
		/// </summary>
		public static void CallFileReadFunction(this QuaberiaObject quaberiaObject, Action<string> action)
		{
			var actualQuaberiaObject = GetQuaberiaObjectForReadOrWrite(quaberiaObject);

			var fileName = quaberiaObject.LastCalculatedValue = (string)actualQuaberiaObject;

			// If the value provided is NOT a file or we need to decrypt
			if ((actualQuaberiaObject.Type == QuaberiaObjectType.StaticValue && !File.Exists(fileName)) || (actualQuaberiaObject.Type != QuaberiaObjectType.StaticValue && actualQuaberiaObject.UseEncryption))
			{
				string tempFile = null;

				try
				{
					// Prepare a temp file
					tempFile = Path.GetTempFileName();

					// If not a file, write out the string value
					if (actualQuaberiaObject.Type == QuaberiaObjectType.StaticValue && !File.Exists(fileName))
					{
						File.WriteAllText(tempFile, fileName);
					}
					else
					{
						// We're non-StaticValue Type so we still need encryption
						using (var fileStream = File.OpenRead(fileName))
						{
							using (var decryptedFileStream = fileStream.Decrypt(false))
							{
								using (var tempFileStream = File.Create(tempFile))
								{
									decryptedFileStream.CopyTo(tempFileStream);
								}
							}
						}
					}

					// Call the function on the temp file
					action(tempFile);
				}
				finally
				{
					if (tempFile != null && File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}
				}
			}
			else
			{
				action(fileName);
			}
		}

		/// <summary>
		/// Same as the Action overload, but returns the function's result. The temp file is deleted
		/// before the result reaches the caller.
		/// </summary>
		public static TResult CallFileReadFunction<TResult>(this QuaberiaObject quaberiaObject, Func<string, TResult> function)
		{
			var actualQuaberiaObject = GetQuaberiaObjectForReadOrWrite(quaberiaObject);

			var fileName = quaberiaObject.LastCalculatedValue = (string)actualQuaberiaObject;

			// If the value provided is NOT a file or we need to decrypt
			if ((actualQuaberiaObject.Type == QuaberiaObjectType.StaticValue && !File.Exists(fileName)) || (actualQuaberiaObject.Type != QuaberiaObjectType.StaticValue && actualQuaberiaObject.UseEncryption))
			{
				string tempFile = null;

				try
				{
					// Prepare a temp file
					tempFile = Path.GetTempFileName();

					// If not a file, write out the string value
					if (actualQuaberiaObject.Type == QuaberiaObjectType.StaticValue && !File.Exists(fileName))
					{
						File.WriteAllText(tempFile, fileName);
					}
					else
					{
						// We're non-StaticValue Type so we still need encryption
						using (var fileStream = File.OpenRead(fileName))
						{
							using (var decryptedFileStream = fileStream.Decrypt(false))
							{
								using (var tempFileStream = File.Create(tempFile))
								{
									decryptedFileStream.CopyTo(tempFileStream);
								}
							}
						}
					}

					// Call the function on the temp file and return the result
					return function(tempFile);
				}
				finally
				{
					if (tempFile != null && File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}
				}
			}
			else
			{
				return function(fileName);
			}
		}

		/// <summary>
		/// With encryption on, the action writes plain text to a temp file, which is then encrypted
		/// into the real path. The real file is created or truncated only after the action
		/// succeeds.
		/// </summary>
		public static void CallFileWriteFunction(this QuaberiaObject quaberiaObject, Action<string> action)
		{
			var actualQuaberiaObject = GetQuaberiaObjectForReadOrWrite(quaberiaObject);

			var fileName = quaberiaObject.LastCalculatedValue = (string)actualQuaberiaObject;

			// We don't care whether the actualQuaberiaObject is the actual Type because we will always just write out plain text to a temp file
			if (actualQuaberiaObject.UseEncryption)
			{
				string tempFile = null;

				try
				{
					// Prepare a temp file
					tempFile = Path.GetTempFileName();

					// Call the function on the temp file, which will return the actual resulting string
					action(tempFile);

					// Open the temp file
					using (var tempFileStream = File.OpenRead(tempFile))
					{
						// Open the real file
						using (var fileStream = File.Create(fileName))
						{
							// Encrypt the real file and copy the temp file into it
							using (var encryptedFileStream = fileStream.Encrypt(false))
							{
								tempFileStream.CopyTo(encryptedFileStream);
							}
						}
					}
				}
				finally
				{
					if (tempFile != null && File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}
				}
			}
			else
			{
				action(fileName);
			}
		}

		/// <summary>
		/// Same as the Action overload, but returns the function's result once the encrypted copy
		/// has been written.
		/// </summary>
		public static TResult CallFileWriteFunction<TResult>(this QuaberiaObject quaberiaObject, Func<string, TResult> function)
		{
			var actualQuaberiaObject = GetQuaberiaObjectForReadOrWrite(quaberiaObject);

			var fileName = quaberiaObject.LastCalculatedValue = (string)actualQuaberiaObject;

			// We don't care whether the actualQuaberiaObject is the actual Type because we will always just write out plain text to a temp file
			if (actualQuaberiaObject.UseEncryption)
			{
				string tempFile = null;

				try
				{
					// Prepare a temp file
					tempFile = Path.GetTempFileName();

					// Call the function on the temp file, which will return the actual resulting string
					var result = function(tempFile);

					// Open the temp file
					using (var tempFileStream = File.OpenRead(tempFile))
					{
						// Open the real file
						using (var fileStream = File.Create(fileName))
						{
							// Encrypt the real file and copy the temp file into it
							using (var encryptedFileStream = fileStream.Encrypt(false))
							{
								tempFileStream.CopyTo(encryptedFileStream);
							}
						}
					}

					return result;
				}
				finally
				{
					if (tempFile != null && File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}
				}
			}
			else
			{
				return function(fileName);
			}
		}

		/// <summary>
		/// Resolves the input/output translation. Reading contents is turned off for FileValue so
		/// the path itself is used. This mutates the returned object.
		/// </summary>
		private static QuaberiaObject GetQuaberiaObjectForReadOrWrite(QuaberiaObject quaberiaObject)
		{
			// Before any file opening put the value through the Input/Output translator
			var actualQuaberiaObject = quaberiaObject.GetInputValue();

			// HACK: If we're using a File Value Type we have to tell it not to read the contents of the file it contains,
			// otherwise it will allow opening a file from within a file if the first one contains a file path to another one
			if (actualQuaberiaObject.Type == QuaberiaObjectType.FileValue && actualQuaberiaObject.ReadContentsOfFile)
			{
				actualQuaberiaObject.ReadContentsOfFile = false;
			}
			return actualQuaberiaObject;
		}

		public static QuaberiaObject ToTaskReturnFile(this QuaberiaObject quaberiaObject)
		{
			// Prefers the resolved path from the last open call. Razor processing is kept only
			// when nothing was resolved, since a resolved value has already been rendered.
			return new QuaberiaObject
			{
				Type = QuaberiaObjectType.FileValue,
				Value = string.IsNullOrEmpty(quaberiaObject.LastCalculatedValue) ? quaberiaObject.Value : quaberiaObject.LastCalculatedValue,
				UseEncryption = quaberiaObject.GetUseEncryptionValue(),
				UseRazorEngine = string.IsNullOrEmpty(quaberiaObject.LastCalculatedValue) && quaberiaObject.UseRazorEngine
			};
		}

		/// <summary>
		/// Attempts to encrypt or decrypt the file specified.
		/// </summary>
		/// <param name="quaberiaObject"></param>
		public static void SetFileEncryption(this QuaberiaObject quaberiaObject)
		{
			if (quaberiaObject != null && quaberiaObject.Type == QuaberiaObjectType.FileValue)
			{
				// The mark on disk is compared with the UseEncryption flag. The file is rewritten
				// through a temp copy only when the two differ. A missing file is left alone
				// silently.
				var fileName = (string)quaberiaObject;

				if (File.Exists(fileName))
				{
					string tempFile = null;
					//Check for the encryption mark
					var fileEncrypted = EncryptionHelper.ContainsEncryptionByteMark(fileName);

					try
					{
						if (fileEncrypted && !quaberiaObject.UseEncryption)
						{
							//We must decrypt the file
							tempFile = Path.GetTempFileName();

							using (var originalFileStream = File.OpenRead(fileName))
							{
								using (var decryptedStream = originalFileStream.Decrypt(false))
								{
									using (var tempFileStream = File.OpenWrite(tempFile))
									{
										decryptedStream.CopyTo(tempFileStream);
									}
								}
							}

							File.Copy(tempFile, fileName, true);
							return;
						}
						else if (!fileEncrypted && quaberiaObject.UseEncryption)
						{
							//We must encrypt the file
							tempFile = Path.GetTempFileName();

							using (var originalFileStream = File.OpenRead(fileName))
							{
								using (var tempFileStream = File.OpenWrite(tempFile))
								{
									using (var encryptedStream = tempFileStream.Encrypt(false))
									{
										originalFileStream.CopyTo(encryptedStream);
									}
								}
							}

							File.Copy(tempFile, fileName, true);
						}
					}
					finally
					{
						if (tempFile != null)
						{
							File.Delete(tempFile);
						}
					}
				}
			}
			else
			{
				// Null input also lands here, not only wrong types.
				throw new ArgumentException($"The {nameof(QuaberiaObject)} provided must be of the type '{nameof(QuaberiaObjectType.FileValue)}'");
			}
		}

		public static List<MailboxAddress> ToMailboxAddressList(this QuaberiaObject email, QuaberiaObject input, Interfaces.ILog log)
		{
			return email.ToMailAddressCollection(input, log).ToMailboxAddressList();
		}

		/// <summary>
		/// Accepts a list, a single string, or a path to a file of addresses. A PreviousValue takes
		/// its addresses from input. Invalid entries are logged and skipped.
		/// </summary>
		public static MailAddressCollection ToMailAddressCollection(this QuaberiaObject email, QuaberiaObject input, Interfaces.ILog log)
		{
			var result = new MailAddressCollection();

			if (email != null)
			{
				var emailValue = email.Type == QuaberiaObjectType.PreviousValue ? input : email;

				var emails = new List<string>();

				if (emailValue.Type == QuaberiaObjectType.ListValue)
				{
					emails = (List<string>)emailValue;
				}
				else
				{
					//Determine if this is a file path
					var tempString = (string)emailValue;
					if (File.Exists(tempString))
					{
						tempString = File.ReadAllText(tempString);
					}

					// Get the raw string
					emails.Add(tempString);
				}

				foreach (var rawEmail in emails)
				{
					foreach (var email2 in SplitEmails(rawEmail, new[] { ',', ';', '\n' }, log))
					{
						result.Add(email2);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// splitStart holds the index of the last separator, starting at -1, so the first piece
		/// begins at index 0. Empty pieces between adjacent separators are skipped by TryAddEmail.
		/// </summary>
		private static MailAddressCollection SplitEmails(string emails, char[] splitChars, Interfaces.ILog log)
		{
			var result = new MailAddressCollection();

			var splitStart = -1;

			var insideString = false;

			// Loop through and check if any of the characters in the set are found
			for (var characterIndex = 0; characterIndex < emails.Length; characterIndex++)
			{
				// If we find a quote mark we're inside a string so we might have to ignore valid split characters
				// This is important so we don't split Google Contact emails of the format "FirstName LastName (BusinessName)" <email@email.com>
				// since the user's BusinessName may contain a valid split character 
				if (emails[characterIndex] == '"')
				{
					// Toggle whatever we're inside a string or not
					insideString = !insideString;
				}

				// If we're not inside a string, check to see if we have a valid split character
				if (!insideString && splitChars.Contains(emails[characterIndex]))
				{
					// Example: for "a,b" at index 1, this takes Substring(0, 1) = "a".
					TryAddEmail(result, emails.Substring(splitStart + 1, characterIndex - splitStart - 1), log);
					splitStart = characterIndex;
				}
			}

			// Reached the end so get the rest
			TryAddEmail(result, emails.Substring(splitStart + 1, emails.Length - splitStart - 1), log);

			return result;
		}

		private static void TryAddEmail(MailAddressCollection collection, string email, Interfaces.ILog log)
		{
			if (!string.IsNullOrWhiteSpace(email))
			{
				try
				{
					collection.Add(new MailAddress(email));
				}
				catch (FormatException formatException)
				{
					log.Warning($"Email address '{email}' is not valid so will be ignored. {formatException.Message}");
				}
			}
		}
	}
}
