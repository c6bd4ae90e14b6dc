// Stand-in for the Sage 200 SDK (Sage.ObjectStore): column details and the progress of long
// operations.
using System;

namespace Sage.ObjectStore.Builder
{
	public partial class Field
	{
		public AllowOverwriteType AllowOverwrite => AllowOverwriteType.Always;
		/// <summary>The key column is not written by callers.</summary>
		public bool IsReadOnly => string.Equals(Name, Owner.KeyColumn, StringComparison.OrdinalIgnoreCase);
	}
}

namespace Sage.ObjectStore
{
	public partial class Field
	{
		public PersistentObject Owner => _owner;
	}

	/// <summary>A class's relation to its parent table (the column holding the parent's key).</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public partial class ParentRelationshipAttribute : Attribute
	{
		public ParentRelationshipAttribute(string parentTable, string childKey) { ParentTable = parentTable; ChildKey = childKey; }
		public string ParentTable { get; private set; }
		public string ChildKey { get; private set; }
	}

	public partial class ProgressInfo
	{
		public bool IsFinished { get; set; }
		public Exception Exception { get; set; }
		public Exception GetException() => Exception;
	}

	public partial interface IProgressManager
	{
		ProgressInfo GetProgress();
	}
}

namespace Sage.ObjectStore
{
	using System.Linq;
	using Sage.Common.Data;

	public partial class PersistentObject
	{
		/// <summary>The one record of a settings table (ledger or module settings); written with defaults when the company has none yet.</summary>
		public static T Single<T>() where T : PersistentObject, new()
		{
			CompanyStore store = CompanyStore.Active;
			string table = TableOf(typeof(T));
			StoreRow row = store.Table(table).FirstOrDefault();
			T obj = new T();
			if (row == null)
			{
				obj.Update();
				return obj;
			}
			obj.Attach(store, row);
			return obj;
		}

		/// <summary>
		/// The record a factory fetches: by key when given a key or number, else the first whose
		/// code, reference, symbol or name column equals the text; null when there is none.
		/// </summary>
		public static T FetchBy<T>(object key) where T : PersistentObject, new()
		{
			if (key == null) return null;
			if (key is PersistentObject p) key = p.KeyValue;
			if (key is DbKey k) key = k.Value;
			if (key is KeyField kf) key = kf.Value;
			CompanyStore store = CompanyStore.Active;
			string table = TableOf(typeof(T));
			StoreRow row;
			if (key is long || key is int || key is short)
			{
				long id = System.Convert.ToInt64(key);
				row = store.Table(table).FirstOrDefault(r => Query.Equal(Query.Value(r, table + "ID"), id));
			}
			else
			{
				string text = System.Convert.ToString(key);
				string[] columns = { "Code", "Reference", "Symbol", "Name", "AccountNumber" };
				row = store.Table(table).FirstOrDefault(r => columns.Any(c => r.ContainsKey(c) && string.Equals(System.Convert.ToString(r[c]), text, StringComparison.OrdinalIgnoreCase)));
			}
			if (row == null) return null;
			T obj = new T();
			obj.Attach(store, row);
			return obj;
		}
	}
}

namespace Sage.ObjectStore
{
	public partial class PersistentObject
	{
		/// <summary>The records of a child table that hold this record's key.</summary>
		protected C Children<C>() where C : PersistentObjectCollection, new()
		{
			C children = new C();
			children.Owner = this;
			return children;
		}
	}

	public abstract partial class PersistentObjectCollection
	{
		/// <summary>Reads the records the given query accepts.</summary>
		public void Find(Query query)
		{
			Query.Copy(query);
			Query.Find();
		}
	}
}

namespace Sage.ObjectStore
{
	using System.Collections.Generic;

	public partial class PersistentObject
	{
		private Dictionary<string, PersistentObject> _owned;

		/// <summary>
		/// A part of this record kept in a row of its own (its address, account or credit details):
		/// read through the key column "<name>ID", or made new; written with this record.
		/// </summary>
		protected T Owned<T>(string name) where T : PersistentObject, new()
		{
			if (_owned == null) _owned = new Dictionary<string, PersistentObject>();
			PersistentObject part;
			if (!_owned.TryGetValue(name, out part))
			{
				part = Get<long>(name + "ID") != 0 ? Fetch<T>(Store, Get<long>(name + "ID")) : null;
				part = part ?? new T();
				_owned[name] = part;
			}
			return (T)part;
		}

		/// <summary>A part of this record that is kept in this record's own row (its account details): reads and writes this row.</summary>
		protected T Part<T>() where T : PersistentObject, new() { T part = new T(); part.Attach(Store, Row); return part; }

		protected void SetOwned(string name, PersistentObject part)
		{
			if (_owned == null) _owned = new Dictionary<string, PersistentObject>();
			_owned[name] = part;
		}

		/// <summary>Writes the parts read or made through Owned and keeps their keys.</summary>
		protected void SaveOwned()
		{
			if (_owned == null) return;
			foreach (KeyValuePair<string, PersistentObject> part in _owned)
			{
				if (part.Value == null) continue;
				part.Value.Update();
				Row[part.Key + "ID"] = part.Value.KeyValue;
			}
		}
	}
}
