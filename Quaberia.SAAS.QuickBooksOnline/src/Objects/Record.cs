/*
 * Wraps one entity of type T for XML exchange, together with an external id and a list of errors.
 * The ShouldSerialize methods follow the XmlSerializer naming convention, so ExternalId and Errors
 * are written only when they hold data, and Data is serialized in the Intuit finance namespace.
 */
using Intuit.Ipp.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
	public class Record<T> where T: IntuitEntity, IEntity, new()
	{
		#region Public Members

		public string ExternalId { get; set; }

		public List<Error> Errors { get; set; }

		[XmlElement(Namespace = "http://schema.intuit.com/finance/v3")]
		public T Data { get; set; }

		#endregion

		#region Constructors

		public Record()
		{
			this.Errors = new List<Error>();
		}

		public bool ShouldSerializeExternalId()
		{
			return !string.IsNullOrEmpty(this.ExternalId);
		}

		public bool ShouldSerializeErrors()
		{
			return !this.Errors.IsNullOrEmpty();
		}
		#endregion
	}
}
