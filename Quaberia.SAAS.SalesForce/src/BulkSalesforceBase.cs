/*
 * Base for bulk tasks that holds the content type, which defaults to XML. It builds a UTF-8
 * WebClient whose Content-Type header follows that setting and which carries the current
 * connection's session id.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Objects;

using System;
using System.ComponentModel;
using System.Net;
using System.Text;

namespace Quaberia.SAAS.SalesForce
{
	[Serializable]
	public abstract class BulkSalesforceBase : SalesforceSoapBase
	{
		#region Properties

		/// <summary>
		/// Gets or sets the content type of the Salesforce data.
		/// </summary>
		/// <value>The content type.</value>
		[Category("Connection Settings")]
		[DisplayName("Content Type")]
		[Description("The content type of the files being sent to Salesforce.")]
		public ContentTypeEnum ContentType { get; set; }

		#endregion Public Properties

		public BulkSalesforceBase()
		{
			Name = "Bulk Salesforce Base";

			ContentType = ContentTypeEnum.XML;
		}

		#region Public Methods

		public WebClient CreateWebClient()
		{
			WebClient webClient = new WebClient();
			webClient.Encoding = Encoding.UTF8;

			// CSV and XML each get a matching UTF-8 Content-Type, and any other value adds no
			// header.
			switch (ContentType)
			{
				case ContentTypeEnum.CSV:
					webClient.Headers.Add("Content-Type", "text/csv; charset=UTF-8");
					break;

				case ContentTypeEnum.XML:
					webClient.Headers.Add("Content-Type", "application/xml; charset=UTF-8");
					break;
			}

			// The session header is only added when a session id exists, so the client should be
			// created after connecting.
			if (!string.IsNullOrEmpty(Connection.SessionId))
				webClient.Headers.Add("X-SFDC-Session", Connection.SessionId);

			return webClient;
		}

		#endregion Public Methods
	}
}
