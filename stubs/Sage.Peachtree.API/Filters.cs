// Stands in for the Sage 50 US SDK's filter expressions (Sage.Peachtree.API.Collections.Generic): a tree of comparisons of a
// record's properties ("Customer.Name") with constants, which EntityList.Load applies to the records.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using Sage.Peachtree.API;

namespace Sage.Peachtree.API.Collections.Generic
{
    public abstract class FilterExpression
    {
        internal abstract object Value(Entity entity);

        internal bool Matches(Entity entity)
        {
            return Convert.ToBoolean(Value(entity));
        }

        public static PropertyFilterExpression Property(string path) { return new PropertyFilterExpression(path); }
        public static ConstantFilterExpression Constant(object value) { return new ConstantFilterExpression(value); }
        public static ConstantFilterExpression Constant(Type type, object value) { return new ConstantFilterExpression(value == null ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture)); }
        public static ConstantFilterExpression StringConstant(string value) { return new ConstantFilterExpression(value); }

        public static FilterExpression Equal(FilterExpression left, FilterExpression right) { return new Comparison(left, right, c => c == 0); }
        public static FilterExpression NotEqual(FilterExpression left, FilterExpression right) { return new Comparison(left, right, c => c != 0); }
        public static FilterExpression GreaterThan(FilterExpression left, FilterExpression right) { return new Comparison(left, right, c => c > 0); }
        public static FilterExpression GreaterThanOrEqual(FilterExpression left, FilterExpression right) { return new Comparison(left, right, c => c >= 0); }
        public static FilterExpression LessThan(FilterExpression left, FilterExpression right) { return new Comparison(left, right, c => c < 0); }
        public static FilterExpression LessThanOrEqual(FilterExpression left, FilterExpression right) { return new Comparison(left, right, c => c <= 0); }
        public static FilterExpression Contains(FilterExpression left, FilterExpression right) { return new Text(left, right, (a, b) => a.IndexOf(b, StringComparison.OrdinalIgnoreCase) >= 0); }
        public static FilterExpression BeginsWith(FilterExpression left, FilterExpression right) { return new Text(left, right, (a, b) => a.StartsWith(b, StringComparison.OrdinalIgnoreCase)); }
        public static FilterExpression EndsWith(FilterExpression left, FilterExpression right) { return new Text(left, right, (a, b) => a.EndsWith(b, StringComparison.OrdinalIgnoreCase)); }
        public static FilterExpression AndAlso(FilterExpression left, FilterExpression right) { return new Logical(left, right, true); }
        public static FilterExpression OrElse(FilterExpression left, FilterExpression right) { return new Logical(left, right, false); }

        private class Comparison : FilterExpression
        {
            private readonly FilterExpression _left, _right;
            private readonly Func<int, bool> _test;

            public Comparison(FilterExpression left, FilterExpression right, Func<int, bool> test)
            {
                _left = left;
                _right = right;
                _test = test;
            }

            internal override object Value(Entity entity)
            {
                return _test(Compare(_left.Value(entity), _right.Value(entity)));
            }

            private static int Compare(object a, object b)
            {
                if (a is EntityReference) a = ((EntityReference)a).Guid;
                if (b is EntityReference) b = ((EntityReference)b).Guid;
                if (a == null || b == null) return a == null && b == null ? 0 : a == null ? -1 : 1;
                if (a.GetType() != b.GetType())
                {
                    try
                    {
                        b = a is Guid ? Guid.Parse(b.ToString()) : a.GetType().IsEnum ? Enum.Parse(a.GetType(), b.ToString()) : Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
                    }
                }
                if (a is string) return string.Compare((string)a, (string)b, StringComparison.OrdinalIgnoreCase);
                return ((IComparable)a).CompareTo(b);
            }
        }

        private class Text : FilterExpression
        {
            private readonly FilterExpression _left, _right;
            private readonly Func<string, string, bool> _test;

            public Text(FilterExpression left, FilterExpression right, Func<string, string, bool> test)
            {
                _left = left;
                _right = right;
                _test = test;
            }

            internal override object Value(Entity entity)
            {
                return _test(Convert.ToString(_left.Value(entity), CultureInfo.InvariantCulture) ?? string.Empty, Convert.ToString(_right.Value(entity), CultureInfo.InvariantCulture) ?? string.Empty);
            }
        }

        private class Logical : FilterExpression
        {
            private readonly FilterExpression _left, _right;
            private readonly bool _and;

            public Logical(FilterExpression left, FilterExpression right, bool and)
            {
                _left = left;
                _right = right;
                _and = and;
            }

            internal override object Value(Entity entity)
            {
                return _and ? _left.Matches(entity) && _right.Matches(entity) : _left.Matches(entity) || _right.Matches(entity);
            }
        }
    }

    /// <summary>A property of the record, named by its path: the record's class, then the property ("Customer.Name").</summary>
    public class PropertyFilterExpression : FilterExpression
    {
        private readonly string[] _path;

        internal PropertyFilterExpression(string path)
        {
            _path = path.Split('.');
        }

        internal override object Value(Entity entity)
        {
            object value = entity;
            for (int i = 1; i < _path.Length && value != null; i++)
            {
                var property = value.GetType().GetProperty(_path[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    throw new Exceptions.PeachtreeException("The property '" + string.Join(".", _path) + "' does not exist.");
                }
                value = property.GetValue(value);
            }
            return value;
        }
    }

    public class ConstantFilterExpression : FilterExpression
    {
        private readonly object _value;

        internal ConstantFilterExpression(object value)
        {
            _value = value;
        }

        internal override object Value(Entity entity)
        {
            return _value;
        }
    }
}
