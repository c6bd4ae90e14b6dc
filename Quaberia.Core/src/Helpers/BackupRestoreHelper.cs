/*
 * Creates and restores zip backups of the working directory. Backup writes the selected files with
 * paths relative to that directory, then adds an XML entry recording creation time, executable
 * version and whether the backup is full. CheckBackupFile reads that entry to decide whether a
 * restore should go ahead, and Restore extracts every other file entry back into the working
 * directory, refusing entries that resolve outside it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Quaberia.Core.UI;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Xml.XPath;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
	public class BackupRestoreHelper
	{
		/// <summary>
		/// Restore skips this entry and CheckBackupFile reads only it.
		/// </summary>
		private const string INFO_FILE = "BackupInfo.xml";

		#region Backup

		/// <summary>
		/// Creates or overwrites outputFile and backs up everything through fresh options with All
		/// set.
		/// </summary>
		public static bool Backup(string outputFile, BaseProgressBar progress)
		{
			using (var outputStream = File.Create(outputFile))
			{
				var options = new BackupOptions();
				options.All = true;

				return Backup(outputStream, options, progress);
			}
		}

		/// <summary>
		/// Returns true once every entry is written; exceptions from reading files or writing the
		/// zip propagate rather than returning false.
		/// </summary>
		public static bool Backup(Stream outputStream, BackupOptions options, BaseProgressBar progress)
		{
			ZipOutputStream zipStream = null;
			bool retval = false;

			using (zipStream = new ZipOutputStream(outputStream))
			{
				zipStream.SetLevel(9);

				string workingDirectory = RunTime.WorkingDirectory;
				// Strips the working directory and its separator, e.g. C:\Work has length 7, so
				// offset 8 turns C:\Work\a\b.txt into a\b.txt.
				int folderOffset = workingDirectory.Length + ((workingDirectory.EndsWith("\\")) ? 0 : 1);

				CompressFolder(workingDirectory, zipStream, folderOffset, options, progress);
				AddBackupInfo(zipStream, options);

				// With IsStreamOwner false, Close finishes the zip but leaves outputStream open
				// for the caller to dispose.
				zipStream.IsStreamOwner = false;
				zipStream.Close();

				retval = true;
			}

			return retval;
		}

		/// <summary>
		/// Writes included files of this folder first, then recurses into included subfolders with
		/// the same offset, so entry names stay relative to the top folder.
		/// </summary>
		private static void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset, BackupOptions options, BaseProgressBar progress)
		{
			foreach (string file in Directory.EnumerateFiles(path))
			{
				if (options.ShouldIncludeFile(file))
				{
					progress.SetText("Backing up " + file);

					var fi = new FileInfo(file);

					string entryName = ZipEntry.CleanName(file.Substring(folderOffset));
					ZipEntry zipEntry = new ZipEntry(entryName);
					zipEntry.DateTime = fi.LastWriteTime;
					// With Zip64 off, each entry's size is set from the file length before
					// PutNextEntry writes its header.
					zipStream.UseZip64 = UseZip64.Off;
					zipEntry.Size = fi.Length;
					zipStream.PutNextEntry(zipEntry);

					byte[] buffer = new byte[4096];
					using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						StreamUtils.Copy(fs, zipStream, buffer);
					}

					zipStream.CloseEntry();
				}
			}

			foreach (string childFolder in Directory.GetDirectories(path))
			{
				if (options.ShouldIncludeFolder(childFolder))
				{
					CompressFolder(childFolder, zipStream, folderOffset, options, progress);
				}
			}
		}

		private static void AddBackupInfo(ZipOutputStream zipStream, BackupOptions options)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
				xmlWriterSettings.Indent = true;
				// CloseOutput false keeps the memory stream usable after the writer is disposed,
				// which flushes it before Length is read.
				xmlWriterSettings.CloseOutput = false;
				xmlWriterSettings.Encoding = RunTime.DefaultEncoding;

				using (XmlWriter writer = XmlWriter.Create(ms, xmlWriterSettings))
				{
					writer.WriteStartDocument(true);

					writer.WriteStartElement("BackupInfo");
					writer.WriteElementString("Created", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
					writer.WriteElementString("QuaberiaVersion", FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion);
					writer.WriteElementString("IsFullBackup", options.All.ToString());
					writer.WriteEndElement();

					writer.WriteEndDocument();
				}

				string entryName = ZipEntry.CleanName(INFO_FILE);

				ZipEntry zipEntry = new ZipEntry(entryName);
				zipEntry.DateTime = DateTime.Now;
				zipStream.UseZip64 = UseZip64.Off;
				zipEntry.Size = ms.Length;
				zipStream.PutNextEntry(zipEntry);

				byte[] buffer = new byte[4096];
				// Without rewinding, the copy would start at the end and write an empty entry.
				ms.Position = 0;
				StreamUtils.Copy(ms, zipStream, buffer);

				zipStream.CloseEntry();
			}
		}

		#endregion

		#region Restore

		/// <summary>
		/// Overwrites files from each file entry except the metadata entry, creating folders as
		/// needed. On any error it logs the stack trace, shows a message box and returns false,
		/// leaving files already restored in place.
		/// </summary>
		public static bool Restore(string backupFile, BaseProgressBar progress)
		{
			bool retval = false;
			ZipFile zipFile = null;

			try
			{
				zipFile = new ZipFile(File.OpenRead(backupFile));

				foreach (ZipEntry entry in zipFile)
				{
					if (entry.IsFile && entry.Name != INFO_FILE)
					{
						progress.SetText("Restoring " + entry);

						var inputStream = zipFile.GetInputStream(entry);
						var entryName = entry.Name;

						// Throws for entries such as ..\x.txt that resolve outside the working
						// directory, ending the restore through the catch below.
						string fullFilePath = GetPathInsideFolder(RunTime.WorkingDirectory, entryName);

						string directoryName = Path.GetDirectoryName(fullFilePath);
						if (directoryName.Length > 0)
						{
							Directory.CreateDirectory(directoryName);
						}

						byte[] buffer = new byte[4096];
						using (FileStream fs = File.Create(fullFilePath))
						{
							StreamUtils.Copy(inputStream, fs, buffer);
						}
					}
				}

				retval = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.StackTrace);

				MessageBox.Show("The following error occured: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (zipFile != null)
				{
					// Owning the stream makes Close also close the file opened by File.OpenRead.
					zipFile.IsStreamOwner = true;
					zipFile.Close();
				}
			}

			return retval;
		}

		/// <summary>
		/// Resolves entryName against folder, or the current directory when empty. The added
		/// separator stops C:\Workshop passing the prefix test for C:\Work; C:\Work plus ..\x.txt
		/// gives C:\x.txt, which throws.
		/// </summary>
		private static string GetPathInsideFolder(string folder, string entryName)
		{
			string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}

			string fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
			if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
			{
				throw new Exception(string.Format("The backup entry '{0}' is outside the working directory.", entryName));
			}

			return fullPath;
		}

		/// <summary>
		/// Checks to see if the file path specified is a valid backup file for Quaberia.
		/// </summary>
		/// <param name="backupFile"></param>
		/// <returns>True if its a valid backup file and we should continue on.</returns>
		public static bool CheckBackupFile(string backupFile)
		{
			bool retval = false;

			if (File.Exists(backupFile))
			{
				string backupInfoXml;

				using (var ms = new MemoryStream())
				{
					ZipFile zipFile = new ZipFile(File.OpenRead(backupFile));

					foreach (ZipEntry entry in zipFile)
					{
						if (entry.Name == INFO_FILE)
						{
							byte[] buffer = new byte[4096];

							var inputStream = zipFile.GetInputStream(entry);
							StreamUtils.Copy(inputStream, ms, buffer);
						}
					}

					// With no metadata entry the stream is empty, so the invalid-file message
					// below is shown.
					ms.Position = 0;

					backupInfoXml = new StreamReader(ms).ReadToEnd();

					zipFile.IsStreamOwner = true;
					zipFile.Close();
				}

				if (!String.IsNullOrEmpty(backupInfoXml))
				{
					XPathDocument doc = new XPathDocument(new StringReader(backupInfoXml));

					// If the BackupInfo or QuaberiaVersion node is missing, SelectSingleNode
					// returns null and .Value throws.
					string version = doc.CreateNavigator().SelectSingleNode("./BackupInfo/QuaberiaVersion").Value;

					if (String.IsNullOrEmpty(version))
					{
						MessageBox.Show("The file specified is not a valid Quaberia backup file.");
					}
					else if (version != FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion)
					{
						// A version differing from the running executable's file version returns
						// true only when the user presses OK.
						retval = (MessageBox.Show("The backup file specified was created by a different version of Quaberia, and may not work correctly in this version.\n\nAre you sure you want to continue?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK);
					}
					else
					{
						retval = true;
					}
				}
				else
				{
					MessageBox.Show("The file specified is not a valid Quaberia backup file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show(string.Format("The file '{0}' does not exist.", backupFile), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return retval;
		}

		#endregion
	}
}
