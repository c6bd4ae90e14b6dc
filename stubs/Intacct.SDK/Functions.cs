// Stands in for the Sage Intacct SDK's functions: each writes itself as one <function> element of
// the XML API (create, update, read, readByQuery, lookup, query) with the fields its caller set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.Common.NewQuery.QuerySelect;
using Intacct.SDK.Functions;
using Intacct.SDK.Xml;

namespace Intacct.SDK.Functions
{
    public interface IFunction
    {
        string ControlId { get; set; }

        void WriteXml(ref IaXmlWriter xml);
    }

    public abstract class AbstractFunction : IFunction
    {
        public string ControlId { get; set; }

        protected AbstractFunction(string controlId = null)
        {
            ControlId = string.IsNullOrEmpty(controlId) ? Guid.NewGuid().ToString() : controlId;
        }

        /// <summary>The element inside &lt;function&gt;, e.g. &lt;create&gt;&lt;CUSTOMER&gt;...</summary>
        internal abstract XElement Body();

        public void WriteXml(ref IaXmlWriter xml)
        {
            xml.WriteElement(new XElement("function", new XAttribute("controlid", ControlId), Body()));
        }
    }

    /// <summary>The path of the element a property is sent as, e.g. DISPLAYCONTACT/MAILADDRESS/CITY.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class FieldAttribute : Attribute
    {
        public string Path { get; }

        public FieldAttribute(string path)
        {
            Path = path;
        }
    }

    /// <summary>A record to create or update: its set fields, custom fields and lines, as elements.</summary>
    public abstract class AbstractRecordFunction : AbstractFunction
    {
        public Dictionary<string, object> CustomFields { get; } = new Dictionary<string, object>();

        protected AbstractRecordFunction(string controlId = null) : base(controlId)
        {
        }

        internal abstract string ObjectName { get; }

        /// <summary>create or update.</summary>
        internal abstract string Verb { get; }

        internal override XElement Body() => new XElement(Verb, Fields.Write(new XElement(ObjectName), this));
    }

    internal static class Fields
    {
        /// <summary>Adds each field that was set, in the order declared, then the custom fields.</summary>
        public static XElement Write(XElement record, object source)
        {
            foreach (var property in source.GetType().GetProperties().OrderBy(p => p.DeclaringType == source.GetType() ? 0 : 1))
            {
                var path = property.GetCustomAttribute<FieldAttribute>()?.Path;
                var value = property.GetValue(source);
                if (path == null || value == null) continue;
                if (value is IEnumerable list && !(value is string))
                {
                    var items = list.Cast<object>().ToList();
                    if (items.Count == 0) continue;
                    var container = Element(record, path.Substring(0, path.LastIndexOf('/')));
                    foreach (var item in items)
                    {
                        container.Add(Write(new XElement(path.Substring(path.LastIndexOf('/') + 1)), item));
                    }
                    continue;
                }
                Element(record, path).Value = Format(value, path);
            }
            if (source is AbstractRecordFunction function)
            {
                foreach (var field in function.CustomFields) record.Add(new XElement(field.Key, (object)field.Value?.ToString()));
            }
            if (source is ILineFunction line)
            {
                foreach (var field in line.CustomFields) record.Add(new XElement(field.Key, (object)field.Value?.ToString()));
            }
            return record;
        }

        private static XElement Element(XElement parent, string path)
        {
            foreach (var name in path.Split('/'))
            {
                var child = parent.Element(name);
                if (child == null) parent.Add(child = new XElement(name));
                parent = child;
            }
            return parent;
        }

        private static string Format(object value, string path)
        {
            switch (value)
            {
                case bool b when path == "STATUS": return b ? "active" : "inactive";
                case bool b: return b ? "true" : "false";
                case DateTime d: return d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }

    /// <summary>A transaction line, sent inside its transaction.</summary>
    internal interface ILineFunction
    {
        Dictionary<string, object> CustomFields { get; }
    }

    public abstract class AbstractLine : ILineFunction
    {
        public Dictionary<string, object> CustomFields { get; } = new Dictionary<string, object>();
    }
}

namespace Intacct.SDK.Functions.Common
{
    public class ReadByQuery : AbstractFunction
    {
        public string ObjectName { get; set; }
        public List<string> Fields { get; set; } = new List<string>();
        public string Query { get; set; }
        public int PageSize { get; set; } = 1000;

        public ReadByQuery(string controlId = null) : base(controlId)
        {
        }

        internal override XElement Body() => new XElement("readByQuery",
            new XElement("object", ObjectName),
            new XElement("fields", Fields.Count == 0 ? "*" : string.Join(",", Fields)),
            new XElement("query", Query ?? ""),
            new XElement("pagesize", PageSize));
    }

    public class Read : AbstractFunction
    {
        public string ObjectName { get; set; }
        public List<int> Keys { get; set; } = new List<int>();
        public List<string> Fields { get; set; } = new List<string>();

        public Read(string controlId = null) : base(controlId)
        {
        }

        internal override XElement Body() => new XElement("read",
            new XElement("object", ObjectName),
            new XElement("keys", string.Join(",", Keys)),
            new XElement("fields", Fields.Count == 0 ? "*" : string.Join(",", Fields)));
    }

    public class Lookup : AbstractFunction
    {
        public string Object { get; set; }

        public Lookup(string controlId = null) : base(controlId)
        {
        }

        internal override XElement Body() => new XElement("lookup", new XElement("object", Object));
    }
}

namespace Intacct.SDK.Functions.Common.NewQuery
{
    public class QueryFunction : AbstractFunction
    {
        public string FromObject { get; set; }
        public ISelect[] SelectFields { get; set; }
        public IFilter Filter { get; set; }
        public int? PageSize { get; set; }
        public int? Offset { get; set; }

        public QueryFunction(string controlId = null) : base(controlId)
        {
        }

        internal override XElement Body()
        {
            var query = new XElement("query",
                new XElement("object", FromObject),
                new XElement("select", (SelectFields ?? new ISelect[0]).Select(s => new XElement("field", s.Field))));
            if (Filter != null) query.Add(new XElement("filter", Filter.ToXElement()));
            if (PageSize != null) query.Add(new XElement("pagesize", PageSize));
            if (Offset != null) query.Add(new XElement("offset", Offset));
            return query;
        }
    }
}

namespace Intacct.SDK.Functions.Common.NewQuery.QuerySelect
{
    public interface ISelect
    {
        string Field { get; }
    }

    public class SelectBuilder
    {
        private readonly List<ISelect> _fields = new List<ISelect>();

        private class FieldSelect : ISelect
        {
            public string Field { get; set; }
        }

        public SelectBuilder Fields(params string[] fields)
        {
            _fields.AddRange(fields.Select(f => new FieldSelect { Field = f }));
            return this;
        }

        public ISelect[] GetFields() => _fields.ToArray();
    }
}

namespace Intacct.SDK.Functions.Common.NewQuery.QueryFilter
{
    public interface IFilter
    {
        void WriteXml(ref IaXmlWriter xml);
    }

    /// <summary>A test of one field: equalto, lessthan, between, in, like, isnull, ...</summary>
    public class Filter : IFilter
    {
        private readonly string _field;
        private string _operator;
        private List<string> _values = new List<string>();

        public Filter(string field)
        {
            _field = field;
        }

        private IFilter Set(string name, params string[] values)
        {
            _operator = name;
            _values = values.ToList();
            return this;
        }

        public IFilter SetEqualTo(string value) => Set("equalto", value);
        public IFilter SetNotEqualTo(string value) => Set("notequalto", value);
        public IFilter SetLessThan(string value) => Set("lessthan", value);
        public IFilter SetLessThanOrEqualTo(string value) => Set("lessthanorequalto", value);
        public IFilter SetGreaterThan(string value) => Set("greaterthan", value);
        public IFilter SetGreaterThanOrEqualTo(string value) => Set("greaterthanorequalto", value);
        public IFilter SetBetween(List<string> values) => Set("between", values.ToArray());
        public IFilter SetIn(List<string> values) => Set("in", values.ToArray());
        public IFilter SetNotIn(List<string> values) => Set("notin", values.ToArray());
        public IFilter SetLike(string value) => Set("like", value);
        public IFilter SetNotLike(string value) => Set("notlike", value);
        public IFilter SetIsNull() => Set("isnull");
        public IFilter SetIsNotNull() => Set("isnotnull");

        public void WriteXml(ref IaXmlWriter xml)
        {
            xml.WriteElement(new XElement(_operator, new XElement("field", _field), _values.Select(v => new XElement("value", v ?? ""))));
        }
    }

    public abstract class AbstractOperator : IFilter
    {
        private readonly List<IFilter> _filters;

        protected AbstractOperator(List<IFilter> filters)
        {
            _filters = filters ?? new List<IFilter>();
        }

        protected abstract string Name { get; }

        public void WriteXml(ref IaXmlWriter xml)
        {
            xml.WriteElement(new XElement(Name, _filters.Where(f => f != null).Select(f => f.ToXElement())));
        }
    }

    public class AndOperator : AbstractOperator
    {
        public AndOperator(List<IFilter> filters) : base(filters)
        {
        }

        protected override string Name => "and";
    }

    public class OrOperator : AbstractOperator
    {
        public OrOperator(List<IFilter> filters) : base(filters)
        {
        }

        protected override string Name => "or";
    }
}

namespace Intacct.SDK.Xml
{
    internal static class XmlWriting
    {
        public static XElement ToXElement(this IFunction function)
        {
            var document = new System.Xml.Linq.XDocument();
            using (var writer = document.CreateWriter())
            {
                var xml = new IaXmlWriter(writer);
                function.WriteXml(ref xml);
            }
            return document.Root;
        }

        public static XElement ToXElement(this IFilter filter)
        {
            var document = new System.Xml.Linq.XDocument();
            using (var writer = document.CreateWriter())
            {
                var xml = new IaXmlWriter(writer);
                filter.WriteXml(ref xml);
            }
            return document.Root;
        }
    }
}
