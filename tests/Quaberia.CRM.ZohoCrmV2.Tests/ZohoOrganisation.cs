using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.CRM.ZohoCrmV2.Objects;
using Quaberia.Tests.Shared;
using ZohoCrmV2Api;

namespace Quaberia.CRM.ZohoCrmV2.Tests
{
	/// <summary>
	/// The Zoho CRM stand-in as https://www.zohoapis.com and https://accounts.zoho.com (/etc/hosts
	/// names for 127.0.0.1), started with the app's client and the refresh token of a sign-in, and
	/// the working directory with its database and truth store as the program's startup makes them.
	/// </summary>
	public static class ZohoOrganisation
	{
		static ZohoCrmV2StandIn _organisation;

		public static ZohoCrmV2StandIn Start()
		{
			if (_organisation == null)
			{
				WorkflowHost.InitDatabases(truth: true);
				_organisation = new ZohoCrmV2StandIn("1000.CLIENT", "client-secret", "1000.refresh-org-1");
			}
			_organisation.Reset();
			return _organisation;
		}

		/// <summary>A connection saved as a finished sign-in leaves it: the refresh token and, when given, an access token.</summary>
		public static ZohoCrmV2Connection SignedIn(string refreshToken, string accessToken = null)
		{
			var connection = new ZohoCrmV2Connection { ClientId = "1000.CLIENT", ClientSecret = "client-secret", RefreshToken = refreshToken, AccessToken = accessToken, Title = "Zoho " + Guid.NewGuid().ToString("N").Substring(0, 6) };
			using (var service = new ConnectionService())
			{
				service.SaveConnection(connection);
			}
			return connection;
		}

		public static QuaberiaObject NewFile(string task, string name, string content = null)
		{
			var path = Path.Combine(WorkflowHost.NewFolder(task), name);
			if (content != null)
			{
				File.WriteAllText(path, content);
			}
			return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
		}

		/// <summary>The records of a records file the task wrote.</summary>
		public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements("Record").ToArray();

		/// <summary>The value element of a record's field.</summary>
		public static XElement Field(this XElement record, string name) => record.Elements().FirstOrDefault(e => (string)e.Attribute("Name") == name);
	}
}
