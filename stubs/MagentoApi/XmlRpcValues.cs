// Stands in for no library: reads and writes the XML-RPC values of the Magento stand-in (structs as
// dictionaries, arrays as lists, scalars as strings, ints, booleans and doubles).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace MagentoApi
{
    public static class XmlRpcValues
    {
        public static object Read(XElement value)
        {
            var inner = value.Elements().FirstOrDefault();
            if (inner == null) return value.Value;
            switch (inner.Name.LocalName)
            {
                case "int":
                case "i4":
                case "i8": return long.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
                case "boolean": return inner.Value.Trim() == "1";
                case "double": return double.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
                case "nil": return null;
                case "struct":
                    var fields = new Dictionary<string, object>();
                    foreach (var member in inner.Elements("member"))
                        fields[member.Element("name").Value] = Read(member.Element("value"));
                    return fields;
                case "array": return inner.Element("data").Elements("value").Select(Read).ToList();
                default: return inner.Value;
            }
        }

        public static XElement Write(object value)
        {
            object inner;
            if (value == null) inner = new XElement("nil");
            else if (value is string) inner = new XElement("string", value);
            else if (value is bool) inner = new XElement("boolean", (bool)value ? "1" : "0");
            else if (value is int || value is long) inner = new XElement("int", value);
            else if (value is double) inner = new XElement("double", ((double)value).ToString(CultureInfo.InvariantCulture));
            else if (value is IDictionary<string, object>)
                inner = new XElement("struct", ((IDictionary<string, object>)value).Select(f => new XElement("member", new XElement("name", f.Key), Write(f.Value))));
            else if (value is IEnumerable)
                inner = new XElement("array", new XElement("data", ((IEnumerable)value).Cast<object>().Select(Write)));
            else inner = new XElement("string", Convert.ToString(value, CultureInfo.InvariantCulture));
            return new XElement("value", inner);
        }

        public static string Response(object value)
        {
            return "<?xml version=\"1.0\"?>" + new XElement("methodResponse", new XElement("params", new XElement("param", Write(value))));
        }

        public static string Fault(int code, string text)
        {
            return "<?xml version=\"1.0\"?>" + new XElement("methodResponse", new XElement("fault",
                Write(new Dictionary<string, object> { { "faultCode", (long)code }, { "faultString", text } })));
        }

        /// <summary>A value as the shop keeps it: scalars as text.</summary>
        public static string Text(object value)
        {
            if (value == null) return null;
            if (value is bool) return (bool)value ? "1" : "0";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>An error the API answers as an XML-RPC fault.</summary>
    public class MagentoFault : Exception
    {
        public int Code { get; }

        public MagentoFault(int code, string message) : base(message)
        {
            Code = code;
        }
    }
}
