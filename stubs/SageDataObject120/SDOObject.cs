// Stands in for the data object classes of the Sage 50 (UK) Data Objects COM library (SageDataObject120):
// each reads and writes the records of one table of the company store through a buffer of field values.
// Record objects (SalesRecord, StockRecord, ...) find by their key field and move between records; data
// objects (SalesData, InvoiceData, ...) read and write by record number and search any field.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SageDataObject120
{
    /// <summary>The table a data object class reads and writes, and the field that identifies a record.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class TableAttribute : Attribute
    {
        public TableAttribute(string table, string key)
        {
            Table = table;
            Key = key;
        }

        public string Table { get; private set; }
        public string Key { get; private set; }
    }

    public abstract class SDOObject
    {
        private static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
        {
            { "ACCOUNT_REF", 8 }, { "STOCK_CODE", 30 }, { "NAME", 60 }, { "DESCRIPTION", 60 }, { "COUNTRY_NAME", 60 },
            { "CUST_ORDER_NUMBER", 60 }, { "ORDER_NUMBER", 7 }, { "REFERENCE", 30 }, { "DETAILS", 60 }
        };

        private Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private long? _recordNumber;
        private bool _editing;
        private List<long> _cursor;
        private int _position;

        /// <summary>For the items of a header (Link), the field and value that tie them to it.</summary>
        internal string ParentField { get; set; }
        internal object ParentValue { get; set; }

        internal WorkSpace Workspace { get; private set; }

        internal Store Store
        {
            get { return Workspace.Store; }
        }

        internal string Table
        {
            get { return ((TableAttribute)Attribute.GetCustomAttribute(GetType(), typeof(TableAttribute))).Table; }
        }

        internal string Key
        {
            get { return ((TableAttribute)Attribute.GetCustomAttribute(GetType(), typeof(TableAttribute))).Key; }
        }

        internal virtual void Bind(WorkSpace workspace)
        {
            Workspace = workspace;
        }

        internal void Error(string text)
        {
            Workspace.Engine.LastError.Text = text;
        }

        public Fields Fields
        {
            get { return new Fields(this); }
        }

        internal static int FieldLength(string name)
        {
            int length;
            return Lengths.TryGetValue(name, out length) ? length : 255;
        }

        internal object Get(string name)
        {
            object value;
            return _values.TryGetValue(name, out value) ? value : null;
        }

        internal void Set(string name, object value)
        {
            _values[name] = value is string && ((string)value).Length > FieldLength(name) ? ((string)value).Substring(0, FieldLength(name)) : value;
        }

        internal IEnumerable<string> FieldNames()
        {
            return Store.Columns(Table).Where(c => c != "RECORD_NUMBER").Select(FieldOf).Union(_values.Keys, StringComparer.OrdinalIgnoreCase);
        }

        internal IDictionary<string, object> Values
        {
            get { return _values; }
        }

        /// <summary>The record numbers in scope: the whole table, or the items of the linked header.</summary>
        private List<long> Scope()
        {
            var rows = ParentField == null ? Store.Select(Table) : Store.Select(Table, ParentField + " = @p0", ParentValue);
            return rows.Select(r => Convert.ToInt64(r["RECORD_NUMBER"])).ToList();
        }

        private bool Load(long recordNumber)
        {
            var row = Store.Select(Table, "RECORD_NUMBER = @p0", recordNumber).FirstOrDefault();
            if (row == null)
            {
                return false;
            }
            row.Remove("RECORD_NUMBER");
            _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in row)
            {
                string field = FieldOf(pair.Key);
                _values[field] = FromStore(field, pair.Value);
            }
            _recordNumber = recordNumber;
            return true;
        }

        private static bool Matches(object stored, object wanted, bool partial)
        {
            string a = Convert.ToString(stored, CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
            string b = Convert.ToString(wanted, CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
            return partial ? a.StartsWith(b, StringComparison.OrdinalIgnoreCase) : string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        #region Records

        /// <summary>Finds the record whose key field holds the value set in the key field.</summary>
        public bool Find(bool partial = false)
        {
            object wanted = Get(Key);
            foreach (var row in Store.Select(Table))
            {
                object stored;
                if (row.TryGetValue(ColumnOf(Key), out stored) && Matches(FromStore(Key, stored), wanted, partial))
                {
                    return Load(Convert.ToInt64(row["RECORD_NUMBER"]));
                }
            }
            return false;
        }

        public bool AddNew()
        {
            _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            _recordNumber = null;
            _editing = true;
            if (ParentField != null)
            {
                _values[ParentField] = ParentValue;
            }
            return true;
        }

        public bool Edit()
        {
            if (_recordNumber == null)
            {
                Error("There is no current record to edit.");
                return false;
            }
            _editing = true;
            return true;
        }

        /// <summary>Saves the record being added or edited, stamped with its create and modify dates.</summary>
        public virtual bool Update()
        {
            if (!_editing)
            {
                Error("The record is not in add or edit mode.");
                return false;
            }
            string message = Validate();
            if (message != null)
            {
                Error(message);
                return false;
            }
            DateTime now = DateTime.Now;
            if (_recordNumber == null)
            {
                _values["RECORD_CREATE_DATE"] = now;
            }
            _values["RECORD_MODIFY_DATE"] = now;
            _recordNumber = Store.Write(Table, _recordNumber, _values.ToDictionary(v => ColumnOf(v.Key), v => ToStore(v.Key, v.Value), StringComparer.OrdinalIgnoreCase));
            _editing = false;
            return true;
        }

        /// <summary>The column of the company's data that holds a field, where Sage names them differently.</summary>
        internal virtual string ColumnOf(string field)
        {
            return field;
        }

        internal virtual string FieldOf(string column)
        {
            return column;
        }

        /// <summary>A field value as the company's data holds it (see AuditType).</summary>
        internal virtual object ToStore(string field, object value)
        {
            return value;
        }

        internal virtual object FromStore(string field, object value)
        {
            return value;
        }

        /// <summary>Why the record cannot be saved, or null.</summary>
        protected virtual string Validate()
        {
            return null;
        }

        public bool MoveFirst()
        {
            _cursor = Scope();
            _position = 0;
            return _cursor.Count > 0 && Load(_cursor[0]);
        }

        public bool MoveNext()
        {
            if (_cursor == null || _position + 1 >= _cursor.Count)
            {
                _position = _cursor == null ? 0 : _cursor.Count;
                return false;
            }
            return Load(_cursor[++_position]);
        }

        public bool MoveLast()
        {
            _cursor = Scope();
            _position = _cursor.Count - 1;
            return _cursor.Count > 0 && Load(_cursor[_position]);
        }

        public bool IsEOF
        {
            get { return _cursor == null || _position >= _cursor.Count; }
        }

        public int Count
        {
            get { return Scope().Count; }
        }

        public bool Delete()
        {
            if (_recordNumber == null)
            {
                return false;
            }
            Store.Delete(Table, _recordNumber.Value);
            _recordNumber = null;
            return true;
        }

        #endregion

        /// <summary>Opening and closing files is for the real data files; the store is always open.</summary>
        public bool Open(OpenMode mode)
        {
            return true;
        }

        public void Close()
        {
        }

        /// <summary>Drops the changes of the record being added or edited.</summary>
        public void CancelUpdate()
        {
            _editing = false;
            if (_recordNumber != null)
            {
                Load(_recordNumber.Value);
            }
        }

        /// <summary>Moves to the record at this position (from 1) in the table.</summary>
        public bool Move(int position)
        {
            _cursor = Scope();
            _position = position - 1;
            return _position >= 0 && _position < _cursor.Count && Load(_cursor[_position]);
        }

        #region Data objects

        public int RecordNumber
        {
            get { return (int)(_recordNumber ?? 0); }
        }

        public bool Read(int recordNumber)
        {
            return Load(recordNumber);
        }

        public bool Write(int recordNumber)
        {
            _recordNumber = recordNumber;
            _editing = true;
            return Update();
        }

        public bool FindFirst(object field, object value)
        {
            _cursor = Scope();
            _position = -1;
            return FindNext(field, value);
        }

        public bool FindNext(object field, object value)
        {
            if (_cursor == null)
            {
                return FindFirst(field, value);
            }
            while (++_position < _cursor.Count)
            {
                if (Load(_cursor[_position]) && Matches(Get(field.ToString()), value, false))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
