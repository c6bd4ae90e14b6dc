// Stand-in for the Sage 200 SDK (Sage.ObjectStore): a record of the company store. Each business
// object is a row of its table (TableName); its properties read and write the row's columns, and
// Update/Delete write the change to the store.
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;

namespace Sage.ObjectStore
{
	public partial interface IPersistentObject
	{
		KeyField PrimaryKey { get; }
		Fields Fields { get; }
		PersistentObjectAttribute MetaData { get; }
		bool Update();
		bool Delete();
	}

	public partial interface IMetaDataObject
	{
		Fields Fields { get; }
	}

	/// <summary>Names the table of a business object class (else the class name less "Persistent").</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public partial class PersistentObjectAttribute : Attribute
	{
		public PersistentObjectAttribute(string tableName) { TableName = tableName; }
		public string TableName { get; private set; }
	}

	[Serializable]
	public abstract partial class PersistentObject : IPersistentObject, IMetaDataObject
	{
		private StoreRow _row;
		private bool _isNew = true;
		private CompanyStore _store;

		protected PersistentObject()
		{
			_row = new StoreRow();
		}

		/// <summary>The table the class's records are kept in.</summary>
		public static string TableOf(Type type)
		{
			PersistentObjectAttribute attr = (PersistentObjectAttribute)Attribute.GetCustomAttribute(type, typeof(PersistentObjectAttribute), true);
			if (attr != null)
				return attr.TableName;
			// A business class shares the table of the Persistent... class it derives from.
			for (Type t = type; t != null && t != typeof(PersistentObject); t = t.BaseType)
				if (t.Name.StartsWith("Persistent"))
					return t.Name.Substring("Persistent".Length);
			return type.Name;
		}

		public virtual string TableName => TableOf(GetType());

		public PersistentObjectAttribute MetaData => new PersistentObjectAttribute(TableName);

		public string KeyColumn => TableName + "ID";

		public CompanyStore Store => _store ?? (_store = CompanyStore.Active);

		public StoreRow Row => _row;

		public bool IsNew => _isNew;

		/// <summary>Binds the object to a row already in the store.</summary>
		public void Attach(CompanyStore store, StoreRow row)
		{
			_store = store;
			_row = row;
			_isNew = false;
		}

		/// <summary>The key column: its value is the record's key (0 until the record is written).</summary>
		public virtual KeyField PrimaryKey => new KeyField(this, KeyColumn);

		public long KeyValue
		{
			get { object v; return _row.TryGetValue(KeyColumn, out v) && v != null ? Convert.ToInt64(v) : 0; }
		}

		#region Columns

		public object GetValue(string column)
		{
			object v;
			return _row.TryGetValue(column, out v) ? v : null;
		}

		protected T Get<T>(string column)
		{
			object v = GetValue(column);
			return ConvertTo<T>(v);
		}

		public static T ConvertTo<T>(object v)
		{
			if (v == null)
			{
				if (typeof(T) == typeof(string)) return (T)(object)string.Empty;
				if (typeof(T) == typeof(DbKey)) return (T)(object)DbKey.Null;
				return default(T);
			}
			if (v is T t) return t;
			// A row version (OpLock) is kept as a number and read as its eight bytes, most significant first.
			if (typeof(T) == typeof(byte[]) && v is long version) { byte[] bytes = BitConverter.GetBytes(version); if (BitConverter.IsLittleEndian) Array.Reverse(bytes); return (T)(object)bytes; }
			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			if (target == typeof(DbKey)) return (T)(object)new DbKey(Convert.ToInt64(v));
			if (target.IsEnum) return (T)Enum.ToObject(target, Convert.ToInt64(v));
			if (typeof(PersistentObject).IsAssignableFrom(target)) return default(T);
			return (T)Convert.ChangeType(v, target, System.Globalization.CultureInfo.InvariantCulture);
		}

		protected void Set(string column, object value)
		{
			if (value is DbKey k) value = k.Value;
			else if (value is Enum) value = Convert.ToInt64(value);
			else if (value is int || value is short) value = Convert.ToInt64(value);
			else if (value is double || value is float) value = Convert.ToDecimal(value);
			_row[column] = value;
		}

		/// <summary>Reads a referenced record (the column holds its key).</summary>
		protected T GetRef<T>(string column) where T : PersistentObject, new()
		{
			long key = Get<long>(column);
			if (key == 0) return null;
			return Fetch<T>(Store, key);
		}

		protected void SetRef(string column, PersistentObject value)
		{
			_row[column] = value == null ? (object)null : value.PrimaryKey.Value;
		}

		/// <summary>Reads the record of the given key, or null.</summary>
		public static T Fetch<T>(CompanyStore store, long key) where T : PersistentObject, new()
		{
			string table = TableOf(typeof(T));
			StoreRow row = store.Table(table).FirstOrDefault(r => r.ContainsKey(table + "ID") && Convert.ToInt64(r[table + "ID"]) == key);
			if (row == null) return null;
			T obj = new T();
			obj.Attach(store, row);
			return obj;
		}

		public static T Fetch<T>(long key) where T : PersistentObject, new() => Fetch<T>(CompanyStore.Active, key);

		#endregion

		#region Writing

		/// <summary>Checks the record before it is written, as the accounts program does; throws when it is not valid.</summary>
		protected virtual void Validate() { }

		/// <summary>Called after the record is written (e.g. to write its lines).</summary>
		protected virtual void OnSaved() { }

		public virtual bool Update(UpdateFlags flags) => Update();

		public virtual bool Update()
		{
			Validate();
			if (_isNew)
			{
				_store = Store;
				Store.Insert(TableName, _row);
				_isNew = false;
			}
			SaveOwned();
			OnSaved();
			Store.Save();
			return true;
		}

		public virtual bool Insert() => Update();

		public virtual bool Delete()
		{
			if (!_isNew)
			{
				Store.Table(TableName).Remove(_row);
				Store.Save();
			}
			return true;
		}

		public virtual void Read() { }

		public virtual void Refresh() { }

		public virtual bool Exists => !_isNew;

		#endregion

		public override bool Equals(object obj) => obj is PersistentObject p && p.GetType() == GetType() ? (ReferenceEquals(p._row, _row) || (!_isNew && p.KeyValue == KeyValue)) : false;
		public override int GetHashCode() => _isNew ? _row.GetHashCode() : KeyValue.GetHashCode();
	}
}
