/*
 * Fetches remote configuration for a resource through the API client, keeps a local XML copy and
 * turns its encrypted payload into a typed model. The serial number from the license file is given
 * to the client. GetModel reads the local copy, or a blank model when none exists, passes it to
 * the download, saves the result when a different model comes back, then decrypts EncryptedData
 * and deserializes the JSON. Expected failures come back as tuples with a message and exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Api.Client;
using Quaberia.Common.Encryption;
using Quaberia.Common.Model;
using Quaberia.Common.Serialization;
using Newtonsoft.Json;
using Internetware.Licensing;
using Internetware.Licensing.Helpers;
using Internetware.Licensing.Objects;

namespace Quaberia.Core.Helpers
{
	public static class QuaberiaApiClientHelper
	{
		private static string LicenseErrorMsg
		{
			get
			{
				return "Unable to read license from, '" + LicenseFile + "'.";
			}
		}

		private static string LicenseFile
		{
			get
			{
				return Manager.LicenseFile;
			}
		}

		/// <summary>
		/// Builds a new list holding only "smtp" on each read.
		/// </summary>
		private static List<string> RemoteConnections
		{
			get
			{
				return new List<string>
				{
					"smtp"
				};
			}
		}

		/// <summary>
		/// Returns a new indented settings object on each read.
		/// </summary>
		private static XmlWriterSettings XmlWriterSettings
		{
			get
			{
				return new XmlWriterSettings()
				{
					Indent = true
				};
			}
		}

		#region Public Methods

		/// <summary>
		/// Returns true if the save was successful.
		/// </summary>
		public static (bool successful, ConfigurationModel configurationModel, string errorMessage, Exception exception) DownloadConfigurationModel(string resource)
		{
			return DownloadConfigurationModel(resource, configurationModel: null);
		}

		/// <summary>
		/// Returns true if the save was successful.
		/// </summary>
		public static (bool successful, ConfigurationModel configurationModel, string errorMessage, Exception exception) DownloadConfigurationModel(string resource, ConfigurationModel configurationModel)
		{
			var tuple = GetSerialNumber();

			if (tuple.successful)
			{
				var quaberiaApiClient = new QuaberiaApiClient(tuple.serialNumber);

				// With a model the client is given the existing data; without one it is called
				// with the resource alone.
				var tuple2 = (configurationModel != null) ? quaberiaApiClient.Get(resource, configurationModel) : quaberiaApiClient.Get(resource);

				// A failed API call passes the client's message and exception through unchanged.
				if (tuple2.success)
				{
					//only need to overwrite the file if the configuration file is not the file we read from
					if (configurationModel != tuple2.configurationModel)
					{
						//now save the new data returned to disk
						var tuple3 = SaveConfigurationModelToFile(resource, tuple2.configurationModel);

						if (tuple3.successful)
						{
							return (true, tuple2.configurationModel, null, null);
						}
						else
						{
							return (false, null, tuple3.errorMessage, tuple3.exception);
						}
					}
					else
					{
						return (true, configurationModel, null, null);
					}
				}
				else
				{
					return (false, null, tuple2.message, tuple2.exception);
				}
			}
			else
			{
				// License failures get a new exception built from the message, since none was
				// thrown.
				return (false, null, tuple.errorMessage, new Exception(tuple.errorMessage));
			}
		}

		public static (bool successful, TModel model, string errorMessage, Exception exception) GetModel<TModel>(string resource) where TModel : class, new()
		{
			// A missing local file yields a blank model rather than an error.
			var tuple = ReadConfigurationModelFromFile((QuaberiaObject)GetConfigurationFileLocationFromResource(resource));

			if (tuple.successful)
			{
				return GetModel<TModel>(resource, tuple.configurationModel);
			}
			else
			{
				return (false, null, tuple.errorMessage, new Exception(tuple.errorMessage));
			}
		}

		public static (bool successful, TModel model, string errorMessage, Exception exception) GetModel<TModel>(string resource, ConfigurationModel configurationModel) where TModel : class, new()
		{
			var tuple = DownloadConfigurationModel(resource, configurationModel);

			if (tuple.successful)
			{
				// Decrypts the model from the download, which may differ from the one passed in.
				var decryptedData = EncryptionHelper.Decrypt(tuple.configurationModel.EncryptedData);

				var tuple2 = DeserializeJsonToModel<TModel>(decryptedData);

				if (tuple2.successful)
				{
					return (true, tuple2.model, null, null);
				}
				else
				{
					return (false, null, tuple2.errorMessage, tuple2.exception);
				}
			}
			else
			{
				return (false, null, tuple.errorMessage, tuple.exception);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only JsonException becomes a failure tuple; other exceptions propagate.
		/// </summary>
		private static (bool successful, TModel model, string errorMessage, Exception exception) DeserializeJsonToModel<TModel>(string json) where TModel : class, new()
		{
			try
			{
				TModel model = Newtonsoft.Json.JsonConvert.DeserializeObject<TModel>(json);
				return (true, model, null, null);
			}
			catch (JsonException ex)
			{
				// The failing JSON holds decrypted text, so it is kept out of the message that
				// appears wherever this error is shown.
				return (false, null, "There was a problem deserializing the JSON data.", ex);
			}
		}

		private static string GetConfigurationFileLocationFromResource(string resource)
		{
			// Takes the text after the last slash, or the whole resource when there is none, and
			// adds .xml, e.g. api/config/smtp becomes smtp.xml, then passes it through
			// ReplaceInvalidCharactersInFilename with an empty replacement.
			string configurationFilename = resource.Substring(resource.LastIndexOf("/") + 1) + ".xml";
			configurationFilename = configurationFilename.ReplaceInvalidCharactersInFilename(string.Empty);

			// Files live in a Remote Configuration Files folder under the working directory,
			// created on first use.
			string configurationFileFolder = Path.Combine(RunTime.WorkingDirectory, "Remote Configuration Files");

			if (!Directory.Exists(configurationFileFolder))
			{
				Directory.CreateDirectory(configurationFileFolder);
			}

			return Path.Combine(configurationFileFolder, configurationFilename);
		}

		private static (bool successful, string serialNumber, string errorMessage) GetSerialNumber()
		{
			// A missing license or an empty serial number fails with a message naming the license
			// file.
			License license = LicenseHelper.ReadLicense(LicenseFile);

			if (license != null && !string.IsNullOrEmpty(license.SerialNumber))
			{
				return (true, serialNumber: license.SerialNumber, null);
			}
			else
			{
				return (false, null, errorMessage: LicenseErrorMsg);
			}
		}

		/// <summary>
		/// The QuaberiaObject converts to and from a string path; a file that fails to deserialize
		/// returns its exception with a message naming the file.
		/// </summary>
		private static (bool successful, ConfigurationModel configurationModel, string errorMessage, Exception exception) ReadConfigurationModelFromFile(QuaberiaObject inputFile)
		{
			if (File.Exists((string)inputFile))
			{
				try
				{
					ConfigurationModel model = null;

					using (var stream = inputFile.OpenRead())
					{
						model = SerializeStreamHelper.Deserialize<ConfigurationModel>(stream);
					}

					return (true, model, null, null);
				}
				catch (Exception ex)
				{
					return (false, null, string.Format("There was a problem reading the file, '{0}'.", inputFile), ex);
				}
			}
			else
			{
				//if the file does not exist, then we just need to send a blank configurationModel

				return (true, new ConfigurationModel(), null, null);
			}
		}

		/// <summary>
		/// Serializes the whole model as indented XML to the path derived from resource, returning
		/// that path on success.
		/// </summary>
		private static (bool successful, string configurationFile, string errorMessage, Exception exception) SaveConfigurationModelToFile(string resource, ConfigurationModel configurationModel)
		{
			var configurationFile = (QuaberiaObject)GetConfigurationFileLocationFromResource(resource);

			try
			{
				using (var stream = configurationFile.OpenWrite())
				{
					using (var xmlWriter = XmlWriter.Create(stream, XmlWriterSettings))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(ConfigurationModel));

						serializer.Serialize(xmlWriter, configurationModel);
					}
				}

				return (true, (string)configurationFile, null, null);
			}
			catch (Exception ex)
			{
				return (false, null, string.Format("There was a problem saving to the output file, '{0}'.", configurationFile), ex);
			}
		}
		#endregion
	}
}
