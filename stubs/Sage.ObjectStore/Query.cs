// Stand-in for the Sage 200 SDK (Sage.ObjectStore): queries over the company store. A query reads
// its collection's table, joins other tables by column (inner or left, with aliases and join
// filters), keeps the rows its filters accept ("[Table].[Column]" or a column of the main table),
// sorts them and hands the records to its collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sage.Common.Data;

namespace Sage.ObjectStore
{
	[Serializable]
	public partial class Filter
	{
		public Filter() { Operator = FilterOperator.Equal; }
		public Filter(string column, object value) : this(column, FilterOperator.Equal, value) { }
		public Filter(string column, FilterOperator op, object value) { Column = column; Operator = op; Value = value; }

		public string Column { get; set; }
		public FilterOperator Operator { get; set; }
		public object Value { get; set; }
		/// <summary>False when Value names a column to compare with rather than a value.</summary>
		public bool BoundParameter { get; set; } = true;

		/// <summary>A group of filters that stands as one filter.</summary>
		public Filters Group { get; set; }

		internal bool Accepts(Func<string, object> lookup)
		{
			if (Group != null) return Group.Accepts(lookup);
			object v = lookup(Column);
			object other = BoundParameter ? Value : lookup(Convert.ToString(Value));
			if (other is PersistentObject record) other = record.KeyValue;
			else if (other is KeyField key) other = key.Value;
			return Query.Compare(v, Operator, other);
		}
	}

	[Serializable]
	public partial class Filters : List<Filter>
	{
		public LogicalOperator LogicalOperator { get; set; }

		/// <summary>Adds a group of filters as one filter.</summary>
		public void Add(Filters group) => Add(new Filter { Group = group });

		internal bool Accepts(Func<string, object> lookup)
		{
			if (Count == 0) return true;
			return LogicalOperator == LogicalOperator.Or ? this.Any(f => f.Accepts(lookup)) : this.All(f => f.Accepts(lookup));
		}
	}

	[Serializable]
	public partial class JoinKey
	{
		public JoinKey(string leftColumn, string rightColumn) { LeftColumn = leftColumn; RightColumn = rightColumn; }
		public string LeftColumn { get; set; }
		public string RightColumn { get; set; }
	}

	[Serializable]
	public partial class Join
	{
		public Join() { Type = JoinType.Inner; Filters = new Filters(); Keys = new List<JoinKey>(); }
		public Join(string leftTable, string rightTable, string leftColumn, string rightColumn) : this()
		{
			LeftTable = leftTable; RightTable = rightTable;
			Keys.Add(new JoinKey(leftColumn, rightColumn));
		}

		public string LeftTable { get; set; }
		public string RightTable { get; set; }
		public List<JoinKey> Keys { get; private set; }
		public string LeftColumn => Keys.Count > 0 ? Keys[0].LeftColumn : null;
		public string RightColumn => Keys.Count > 0 ? Keys[0].RightColumn : null;
		public string RightTableAlias { get; set; }
		public JoinType Type { get; set; }
		public Filters Filters { get; private set; }

		internal string Alias => string.IsNullOrEmpty(RightTableAlias) ? Query.Unbracket(RightTable) : RightTableAlias;
	}

	[Serializable]
	public partial class Joins : List<Join> { }

	[Serializable]
	public partial class Sort
	{
		public Sort() { }
		public Sort(string column) : this(column, false) { }
		public Sort(string column, bool descending) { Column = column; Descending = descending; }
		public string Column { get; set; }
		public bool Descending { get; set; }
	}

	[Serializable]
	public partial class Sorts : List<Sort> { }

	public partial class Query
	{
		public Query() { Filters = new Filters(); Joins = new Joins(); Sorts = new Sorts(); Columns = new List<string>(); }

		public Query(PersistentObject owner) : this() { Owner = owner; }

		/// <summary>The collection the query fills.</summary>
		internal PersistentObjectCollection Collection { get; set; }

		/// <summary>
		/// The record the query belongs to: a record of another table (a header) limits the query
		/// to that record's rows (those holding its key); a record of the same table only names it.
		/// </summary>
		public PersistentObject Owner { get; set; }

		public int Timeout { get; set; }

		/// <summary>Takes the filters, joins, sorts and owner of another query.</summary>
		public void Copy(Query other)
		{
			Filters.Clear(); Filters.AddRange(other.Filters); Filters.LogicalOperator = other.Filters.LogicalOperator;
			Joins.Clear(); Joins.AddRange(other.Joins);
			Sorts.Clear(); Sorts.AddRange(other.Sorts);
			Owner = other.Owner; Max = other.Max;
		}
		public Filters Filters { get; private set; }
		public Joins Joins { get; private set; }
		public Sorts Sorts { get; private set; }
		public List<string> Columns { get; private set; }
		/// <summary>The most records to read (0: all).</summary>
		public int Max { get; set; }
		public AllowPagingType AllowPaging { get; set; }
		public string FilterText { get; set; }

		public PersistentObjectCollection Find()
		{
			if (Collection == null) throw new InvalidOperationException("The query has no collection.");
			Collection.Load(Run(Collection.Store, Collection.TableName));
			return Collection;
		}

		/// <summary>The rows of the main table that the joins and filters accept, sorted.</summary>
		public List<StoreRow> Run(CompanyStore store, string table)
		{
			List<Dictionary<string, StoreRow>> tuples = store.Table(table)
				.Select(r => new Dictionary<string, StoreRow>(StringComparer.OrdinalIgnoreCase) { { table, r } }).ToList();
			foreach (Join join in Joins)
			{
				string left = Unbracket(join.LeftTable);
				string alias = join.Alias;
				List<StoreRow> right = store.Table(Unbracket(join.RightTable))
					.Where(r => join.Filters.Accepts(c => Lookup(new Dictionary<string, StoreRow>(StringComparer.OrdinalIgnoreCase) { { alias, r } }, alias, c))).ToList();
				List<Dictionary<string, StoreRow>> next = new List<Dictionary<string, StoreRow>>();
				foreach (var tuple in tuples)
				{
					StoreRow l;
					tuple.TryGetValue(left, out l);
					object lv = l == null ? null : Value(l, Unbracket(join.LeftColumn));
					List<StoreRow> matches = join.Type == JoinType.CrossJoin ? right
						: right.Where(r => lv != null && Equal(lv, Value(r, Unbracket(join.RightColumn)))).ToList();
					if (matches.Count == 0 && join.Type != JoinType.Inner && join.Type != JoinType.CrossJoin)
						matches.Add(null);
					foreach (StoreRow m in matches)
					{
						var t = new Dictionary<string, StoreRow>(tuple, StringComparer.OrdinalIgnoreCase);
						t[alias] = m;
						next.Add(t);
					}
				}
				tuples = next;
			}
			if (Owner != null && !Owner.IsNew && !string.Equals(Owner.TableName, table, StringComparison.OrdinalIgnoreCase))
			{
				string ownerKey = Owner.KeyColumn;
				long key = Owner.KeyValue;
				tuples = tuples.Where(t => Equal(Value(t[table], ownerKey), key)).ToList();
			}
			IEnumerable<Dictionary<string, StoreRow>> kept = tuples.Where(t => Filters.Accepts(c => Lookup(t, table, c)) && AcceptsFilterText(t, table));
			List<StoreRow> rows = new List<StoreRow>();
			foreach (var t in kept)
				if (!rows.Contains(t[table])) rows.Add(t[table]);
			IOrderedEnumerable<StoreRow> sorted = null;
			foreach (Sort s in Sorts)
			{
				Func<StoreRow, object> key = r => Value(r, Unbracket(s.Column));
				if (sorted == null) sorted = s.Descending ? rows.OrderByDescending(key, Comparer.Instance) : rows.OrderBy(key, Comparer.Instance);
				else sorted = s.Descending ? sorted.ThenByDescending(key, Comparer.Instance) : sorted.ThenBy(key, Comparer.Instance);
			}
			IEnumerable<StoreRow> result = sorted ?? (IEnumerable<StoreRow>)rows;
			if (Max > 0) result = result.Take(Max);
			return result.ToList();
		}

		#region Helpers

		internal static string Unbracket(string name) => name == null ? null : name.Replace("[", "").Replace("]", "").Trim();

		/// <summary>Tables that the accounts program names otherwise than the store keeps them (tax codes are its SYSTaxRate table).</summary>
		private static readonly Dictionary<string, string> StoredTables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "SYSTaxRate", "TaxCode" } };

		/// <summary>Columns of the posted transactions that the posted entries (PostedSalesAccountEntry, PostedPurchaseAccountEntry) name otherwise.</summary>
		private static readonly Dictionary<string, string> PostedEntryColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "URN", "UniqueReferenceNumber" }, { "InstrumentNo", "TransactionReference" }, { "SecondReferenceNo", "SecondReference" }, { "EntryType", "SYSTraderTranTypeID" } };

		private static object Lookup(Dictionary<string, StoreRow> tuple, string mainTable, string column)
		{
			string c = Unbracket(column);
			int dot = c.LastIndexOf('.');
			string table = dot < 0 ? mainTable : c.Substring(0, dot);
			string col = dot < 0 ? c : c.Substring(dot + 1);
			string stored;
			// The accounts program's name of a table reads the stored table; that name as a column is the table's key.
			if (StoredTables.TryGetValue(table, out stored) && !tuple.ContainsKey(table)) table = stored;
			if (dot < 0 && StoredTables.TryGetValue(col, out stored) && string.Equals(stored, table, StringComparison.OrdinalIgnoreCase)) col = stored + "ID";
			// So is its key column ("SYSTaxRateID" is "TaxCodeID").
			if (dot < 0 && col.EndsWith("ID", StringComparison.OrdinalIgnoreCase) && StoredTables.TryGetValue(col.Substring(0, col.Length - 2), out stored) && string.Equals(stored, table, StringComparison.OrdinalIgnoreCase)) col = stored + "ID";
			if ((string.Equals(table, "SLPostedCustomerTran", StringComparison.OrdinalIgnoreCase) || string.Equals(table, "PLPostedSupplierTran", StringComparison.OrdinalIgnoreCase)) && PostedEntryColumns.TryGetValue(col, out stored)) col = stored;
			StoreRow row;
			return tuple.TryGetValue(table, out row) && row != null ? Value(row, col) : null;
		}

		public static object Value(StoreRow row, string column)
		{
			object v;
			if (row.TryGetValue(column, out v)) return v;
			// A "...DbKey" column is the "...ID" key column.
			if (column.EndsWith("DbKey", StringComparison.OrdinalIgnoreCase) && row.TryGetValue(column.Substring(0, column.Length - 5) + "ID", out v)) return v;
			// A column named after a referenced record holds that record's key ("PriceBand" is "PriceBandID").
			if (row.TryGetValue(column + "ID", out v)) return v;
			// And the key column of a record kept under its own name ("DocumentStatusID" is "DocumentStatus").
			if (column.EndsWith("ID", StringComparison.OrdinalIgnoreCase) && row.TryGetValue(column.Substring(0, column.Length - 2), out v) && v is long) return v;
			return null;
		}

		private class Comparer : IComparer<object>
		{
			public static readonly Comparer Instance = new Comparer();
			public int Compare(object a, object b) => Query.CompareValues(a, b);
		}

		internal static int CompareValues(object a, object b)
		{
			if (a == null && b == null) return 0;
			if (a == null) return -1;
			if (b == null) return 1;
			if (a is DbKey ka) a = ka.Value;
			if (b is DbKey kb) b = kb.Value;
			if (a is Enum) a = Convert.ToInt64(a);
			if (b is Enum) b = Convert.ToInt64(b);
			// A row version (OpLock) given as its eight bytes compares as the number the store keeps.
			if (a is byte[] va) a = RowVersion(va);
			if (b is byte[] vb) b = RowVersion(vb);
			if (IsNumber(a) || IsNumber(b) || a is bool || b is bool)
			{
				decimal da, db;
				if (TryNumber(a, out da) && TryNumber(b, out db)) return da.CompareTo(db);
			}
			if (a is DateTime || b is DateTime)
			{
				DateTime x = Convert.ToDateTime(a, CultureInfo.InvariantCulture), y = Convert.ToDateTime(b, CultureInfo.InvariantCulture);
				return x.CompareTo(y);
			}
			return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
		}

		private static long RowVersion(byte[] bytes)
		{
			long version = 0;
			foreach (byte part in bytes)
				version = (version << 8) | part;
			return version;
		}

		private static bool IsNumber(object o) => o is long || o is int || o is decimal || o is double || o is short || o is float;

		private static bool TryNumber(object o, out decimal d)
		{
			if (o is bool b) { d = b ? 1 : 0; return true; }
			if (IsNumber(o)) { d = Convert.ToDecimal(o); return true; }
			if (o is string s && s.Equals("true", StringComparison.OrdinalIgnoreCase)) { d = 1; return true; }
			if (o is string s2 && s2.Equals("false", StringComparison.OrdinalIgnoreCase)) { d = 0; return true; }
			return decimal.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
		}

		internal static bool Equal(object a, object b) => CompareValues(a, b) == 0;

		internal static bool Compare(object v, FilterOperator op, object value)
		{
			switch (op)
			{
				case FilterOperator.Equal: return Equal(v, value);
				case FilterOperator.NotEqual: return !Equal(v, value);
				case FilterOperator.GreaterThan: return v != null && CompareValues(v, value) > 0;
				case FilterOperator.GreaterThanEquals: return v != null && CompareValues(v, value) >= 0;
				case FilterOperator.LessThan: return v != null && CompareValues(v, value) < 0;
				case FilterOperator.LessThanEquals: return v != null && CompareValues(v, value) <= 0;
				case FilterOperator.IsNull: return v == null;
				case FilterOperator.IsNotNull: return v != null;
				case FilterOperator.In: return value is IEnumerable e && !(value is string) && e.Cast<object>().Any(x => Equal(v, x));
				case FilterOperator.Like:
					string pattern = "^" + System.Text.RegularExpressions.Regex.Escape(Convert.ToString(value)).Replace("%", ".*").Replace("_", ".") + "$";
					return v != null && System.Text.RegularExpressions.Regex.IsMatch(Convert.ToString(v), pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			}
			return false;
		}

		#endregion
	}

	public partial interface IPersistentObjectCollection : IEnumerable
	{
		Query Query { get; set; }
		int Count { get; }
		PersistentObject Owner { get; }
		IPersistentObject First { get; }
		void Find();
	}

	/// <summary>A list of records of one table, filled by its query.</summary>
	[Serializable]
	public abstract partial class PersistentObjectCollection : IPersistentObjectCollection, IDisposable
	{
		private readonly List<PersistentObject> _items = new List<PersistentObject>();
		private bool _loaded;
		private CompanyStore _store;

		private Query _query;

		protected PersistentObjectCollection()
		{
			Query = new Query();
		}

		/// <summary>The class of the records the collection holds.</summary>
		protected abstract Type ItemType { get; }

		public Type ElementType => ItemType;

		public string TableName => PersistentObject.TableOf(ItemType);

		public CompanyStore Store => _store ?? (_store = CompanyStore.Active);

		public Query Query
		{
			get { return _query; }
			set
			{
				_query = value;
				if (value != null) value.Collection = this;
			}
		}

		/// <summary>The record the collection belongs to (see Query.Owner).</summary>
		public PersistentObject Owner
		{
			get { return Query?.Owner; }
			set { Query.Owner = value; }
		}

		public int Timeout { get; set; }

		public Joins Joins => Query.Joins;

		public virtual void Dispose() { }

		internal void Load(List<StoreRow> rows)
		{
			_items.Clear();
			foreach (StoreRow row in rows)
			{
				PersistentObject o = (PersistentObject)Activator.CreateInstance(ItemTypeOf(row));
				o.Attach(Store, row);
				_items.Add(o);
			}
			_loaded = true;
		}

		/// <summary>The class of the record a row holds (the collection's class unless the row says which of its kinds it is).</summary>
		protected virtual Type ItemTypeOf(StoreRow row) => ItemType;

		protected List<PersistentObject> Items
		{
			get
			{
				if (!_loaded) Query.Find();
				return _items;
			}
		}

		public int Count => Items.Count;

		public bool IsEmpty => Count == 0;

		public PersistentObject this[int index] => Items[index];

		public PersistentObject FirstItem => Items.Count > 0 ? Items[0] : null;

		public PersistentObject First => FirstItem;

		IPersistentObject IPersistentObjectCollection.First => FirstItem;

		public PersistentObject AddNew() => AddNewItem();

		public void Find() => Query.Find();

		/// <summary>Reads the records that the one filter accepts (the query's other filters are replaced).</summary>
		public void Find(Filter filter)
		{
			Query.Filters.Clear();
			Query.Filters.Add(filter);
			Query.Find();
		}

		/// <summary>Adds a new record to the collection (written by its Update).</summary>
		public virtual PersistentObject AddNewItem()
		{
			PersistentObject o = (PersistentObject)Activator.CreateInstance(ItemType);
			if (Owner != null && !Owner.IsNew && !string.Equals(Owner.TableName, TableName, StringComparison.OrdinalIgnoreCase))
				o.Row[Owner.KeyColumn] = Owner.KeyValue;
			Items.Add(o);
			return o;
		}

		public void AddItem(PersistentObject o) => Items.Add(o);

		public void RemoveItem(PersistentObject o) => Items.Remove(o);

		public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
	}

	/// <summary>A collection of any record class (made for a class found at run time).</summary>
	public partial class GenericPersistentObjectCollection<T> : PersistentObjectCollection<T> where T : PersistentObject, new() { }

	/// <summary>A typed collection of records.</summary>
	[Serializable]
	public abstract partial class PersistentObjectCollection<T> : PersistentObjectCollection, IEnumerable<T> where T : PersistentObject, new()
	{
		protected override Type ItemType => typeof(T);

		public new T this[int index] => (T)Items[index];

		public new T First => (T)FirstItem;

		public T FirstOrDefault() => First;

		public new T AddNew() => (T)AddNewItem();

		public void Add(T item) => AddItem(item);

		public void Remove(T item) => RemoveItem(item);

		public new IEnumerator<T> GetEnumerator() => Items.Cast<T>().ToList().GetEnumerator();
	}
}
