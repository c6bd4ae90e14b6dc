using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Magento.XmlRpc
{
	/// <summary>
	/// Calls an XML-RPC method over HTTP POST: writes the methodCall, reads the methodResponse and
	/// turns its value into the type the caller asks for (structs into objects by member name).
	/// </summary>
	public static class XmlRpcClient
	{
		private static readonly string[] SkippedMembers = { "internal_id", "external_id", "Errors", "Fields" };

		public static object Invoke(string url, bool? keepAlive, string authUser, string authPassword, string method, object[] parameters, Type returnType)
		{
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "POST";
			request.ContentType = "text/xml";
			request.KeepAlive = keepAlive ?? true;
			if (!string.IsNullOrEmpty(authUser))
			{
				request.Headers[HttpRequestHeader.Authorization] = "Basic " +
					Convert.ToBase64String(Encoding.UTF8.GetBytes(authUser + ":" + authPassword));
			}
			byte[] body = Encoding.UTF8.GetBytes(WriteCall(method, parameters));
			request.ContentLength = body.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(body, 0, body.Length);
			}
			string answer;
			using (var response = (HttpWebResponse)request.GetResponse())
			using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				answer = reader.ReadToEnd();
			}
			return ChangeType(ReadResponse(answer), returnType);
		}

		public static string WriteCall(string method, object[] parameters)
		{
			var call = new XElement("methodCall", new XElement("methodName", method),
				new XElement("params", (parameters ?? new object[0]).Select(p => new XElement("param", WriteValue(p)))));
			return new XDeclaration("1.0", "utf-8", null) + call.ToString(SaveOptions.DisableFormatting);
		}

		public static XElement WriteValue(object value)
		{
			object inner;
			if (value == null)
				inner = new XElement("nil");
			else if (value is string)
				inner = new XElement("string", value);
			else if (value is bool)
				inner = new XElement("boolean", (bool)value ? "1" : "0");
			else if (value is int || value is short || value is long || value is byte)
				inner = new XElement("int", Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (value is double || value is float || value is decimal)
				inner = new XElement("double", Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (value is DateTime)
				inner = new XElement("dateTime.iso8601", ((DateTime)value).ToString("yyyyMMdd'T'HH:mm:ss", CultureInfo.InvariantCulture));
			else if (value is byte[])
				inner = new XElement("base64", Convert.ToBase64String((byte[])value));
			else if (value is Enum)
				inner = new XElement("string", value.ToString());
			else if (value is IDictionary)
				inner = new XElement("struct", ((IDictionary)value).Keys.Cast<object>()
					.Select(k => Member(k.ToString(), ((IDictionary)value)[k])));
			else if (value is IEnumerable)
				inner = new XElement("array", new XElement("data", ((IEnumerable)value).Cast<object>().Select(WriteValue)));
			else
				inner = new XElement("struct", ObjectMembers(value));
			return new XElement("value", inner);
		}

		private static XElement Member(string name, object value)
		{
			return new XElement("member", new XElement("name", name), WriteValue(value));
		}

		/// <summary>
		/// An object is sent as a struct of its set public properties; the extra name/value fields
		/// of a record are sent as members of their own.
		/// </summary>
		private static IEnumerable<XElement> ObjectMembers(object value)
		{
			var names = new HashSet<string>();
			foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanRead || property.GetIndexParameters().Length > 0 || SkippedMembers.Contains(property.Name)
					|| property.IsDefined(typeof(XmlIgnoreAttribute), true))
					continue;
				object propertyValue = property.GetValue(value, null);
				if (propertyValue == null)
					continue;
				names.Add(property.Name);
				yield return Member(property.Name, propertyValue);
			}
			var record = value as Objects.BaseObject;
			if (record != null && record.Fields != null)
			{
				foreach (var field in record.Fields.Where(f => !string.IsNullOrEmpty(f.Name) && names.Add(f.Name)))
				{
					yield return Member(field.Name, field.Value);
				}
			}
		}

		public static object ReadResponse(string xml)
		{
			XElement response = XElement.Parse(xml);
			XElement fault = response.Element("fault");
			if (fault != null)
			{
				var faultStruct = (XmlRpcStruct)ReadValue(fault.Element("value"));
				throw new XmlRpcFaultException(Convert.ToInt32(faultStruct["faultCode"], CultureInfo.InvariantCulture),
					Convert.ToString(faultStruct["faultString"], CultureInfo.InvariantCulture));
			}
			XElement value = response.Element("params")?.Element("param")?.Element("value");
			return value == null ? null : ReadValue(value);
		}

		public static object ReadValue(XElement value)
		{
			XElement inner = value.Elements().FirstOrDefault();
			if (inner == null)
				return value.Value;
			switch (inner.Name.LocalName)
			{
				case "int":
				case "i4":
					return int.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
				case "i8":
					return long.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
				case "boolean":
					return inner.Value.Trim() == "1";
				case "double":
					return double.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
				case "dateTime.iso8601":
					return DateTime.ParseExact(inner.Value.Trim(), new[] { "yyyyMMdd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
				case "base64":
					return Convert.FromBase64String(inner.Value.Trim());
				case "nil":
					return null;
				case "struct":
					var result = new XmlRpcStruct();
					foreach (XElement member in inner.Elements("member"))
						result[member.Element("name").Value] = ReadValue(member.Element("value"));
					return result;
				case "array":
					return inner.Element("data").Elements("value").Select(ReadValue).ToArray();
				default:
					return inner.Value;
			}
		}

		/// <summary>
		/// Turns a value as read into the asked type: structs fill the properties of the same
		/// name, arrays the elements, and scalars are converted (1/0 for booleans).
		/// </summary>
		public static object ChangeType(object value, Type type)
		{
			if (type == typeof(void))
				return null;
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
				return ChangeType(value, underlying);
			if (type == typeof(string))
			{
				if (value is DateTime)
					return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
				if (value is bool)
					return (bool)value ? "1" : "0";
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (type == typeof(bool))
			{
				string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
				return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
			}
			if (type.IsEnum)
				return Enum.Parse(type, Convert.ToString(value, CultureInfo.InvariantCulture), true);
			if (type.IsPrimitive || type == typeof(decimal))
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			IEnumerable items = value is XmlRpcStruct ? ((XmlRpcStruct)value).Values : value as object[];
			if (type.IsArray && items != null)
			{
				var list = items.Cast<object>().ToList();
				Array array = Array.CreateInstance(type.GetElementType(), list.Count);
				for (int i = 0; i < list.Count; i++)
					array.SetValue(ChangeType(list[i], type.GetElementType()), i);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && items != null)
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in items)
					list.Add(ChangeType(item, type.GetGenericArguments()[0]));
				return list;
			}
			var fields = value as XmlRpcStruct;
			if (fields != null)
			{
				object result = Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in fields)
				{
					PropertyInfo property = type.GetProperty((string)entry.Key, BindingFlags.Public | BindingFlags.Instance);
					if (property != null && property.CanWrite)
						property.SetValue(result, ChangeType(entry.Value, property.PropertyType), null);
				}
				return result;
			}
			throw new InvalidCastException(string.Format("The XML-RPC value '{0}' cannot be read as {1}.", value, type.Name));
		}
	}

	/// <summary>
	/// A proxy for an interface whose methods are XML-RPC methods: each call sends its arguments
	/// as the method's parameters to the URL, under the name its XmlRpcMethod attribute gives.
	/// </summary>
	public class XmlRpcProxy : RealProxy
	{
		private readonly string _url;
		private readonly bool? _keepAlive;
		private readonly string _authUser;
		private readonly string _authPassword;

		public XmlRpcProxy(Type type, string url, bool? keepAlive, string authUser, string authPassword)
			: base(type)
		{
			_url = url;
			_keepAlive = keepAlive;
			_authUser = authUser;
			_authPassword = authPassword;
		}

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			var method = (MethodInfo)call.MethodBase;
			var attribute = (XmlRpcMethodAttribute)Attribute.GetCustomAttribute(method, typeof(XmlRpcMethodAttribute));
			try
			{
				object result = XmlRpcClient.Invoke(_url, _keepAlive, _authUser, _authPassword,
					attribute != null ? attribute.Method : method.Name, call.InArgs, method.ReturnType);
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
			catch (Exception ex)
			{
				return new ReturnMessage(ex, call);
			}
		}
	}
}
