using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>
	/// Base of the records the tasks read and write: the ids kept in the truth table, the errors
	/// met while uploading and extra name/value fields, and the calls to the shop's XML-RPC API
	/// (one session call per resource method).
	/// </summary>
	[Serializable]
	public abstract class BaseObject
	{
		/// <summary>The shop's id of the record, kept in the truth table.</summary>
		[XmlIgnore]
		public virtual string internal_id
		{
			get { return null; }
		}

		public string external_id { get; set; }

		public List<Field> Fields { get; set; }

		public List<Error> Errors { get; set; }

		protected BaseObject()
		{
			Fields = new List<Field>();
			Errors = new List<Error>();
		}

		/// <summary>A proxy whose methods call the API at the URL.</summary>
		protected static T CreateProxy<T>(string apiUrl, bool? keepAlive, string authUser, string authPassword)
		{
			return (T)new XmlRpcProxy(typeof(T), apiUrl, keepAlive, authUser, authPassword).GetTransparentProxy();
		}

		/// <summary>Calls a resource method of the API in the session, with its arguments.</summary>
		protected static T Call<T>(string apiUrl, bool? keepAlive, string authUser, string authPassword, string sessionId, string method, params object[] args)
		{
			return (T)XmlRpcClient.Invoke(apiUrl, keepAlive, authUser, authPassword, "call",
				new object[] { sessionId, method, args ?? new object[0] }, typeof(T));
		}
	}

	[Serializable]
	public class Error
	{
		public string Type { get; set; }

		public string Message { get; set; }

		public Error()
		{
		}

		public Error(string type, string message)
		{
			Type = type;
			Message = message;
		}
	}

	[Serializable]
	public class Field
	{
		public string Name { get; set; }

		public string Value { get; set; }
	}

	/// <summary>The conditions an XML-RPC filter can put on a field.</summary>
	public enum FilterType
	{
		eq,
		neq,
		like,
		nlike,
		@in,
		nin,
		isnull,
		notnull,
		gt,
		lt,
		gteq,
		lteq,
		from,
		to
	}
}
