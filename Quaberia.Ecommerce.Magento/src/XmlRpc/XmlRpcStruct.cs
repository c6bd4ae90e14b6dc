using System;
using System.Collections;

namespace Quaberia.Ecommerce.Magento.XmlRpc
{
	/// <summary>
	/// An XML-RPC struct: named members, each sent as a member of the struct value.
	/// </summary>
	[Serializable]
	public class XmlRpcStruct : Hashtable
	{
		public void Add(string key, object value)
		{
			base.Add(key, value);
		}

		public bool ContainsKey(string key)
		{
			return base.ContainsKey(key);
		}
	}

	/// <summary>
	/// A fault answered by the server, with its code and text.
	/// </summary>
	public class XmlRpcFaultException : Exception
	{
		public int FaultCode { get; private set; }

		public string FaultString { get; private set; }

		public XmlRpcFaultException(int faultCode, string faultString)
			: base(faultString)
		{
			FaultCode = faultCode;
			FaultString = faultString;
		}
	}

	/// <summary>
	/// Names the XML-RPC method that a proxy interface method calls.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class XmlRpcMethodAttribute : Attribute
	{
		public string Method { get; private set; }

		public XmlRpcMethodAttribute(string method)
		{
			Method = method;
		}
	}
}
