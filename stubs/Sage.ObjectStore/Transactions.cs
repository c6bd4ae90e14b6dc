// Stand-in for the Sage 200 SDK (Sage.ObjectStore): transactions over the company store (what is
// written inside one is undone when it is left without Commit), update flags and the paged reading
// of large collections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sage.ObjectStore
{
	public partial class PersistentObjectTransaction : IDisposable
	{
		private readonly CompanyStore _store;
		private readonly Dictionary<string, List<StoreRow>> _snapshot;
		private bool _done;

		public PersistentObjectTransaction()
		{
			_store = CompanyStore.Active;
			_snapshot = _store.Snapshot();
		}

		public void Commit()
		{
			_done = true;
			_store.Save();
		}

		public void Rollback()
		{
			if (_done) return;
			_done = true;
			_store.Restore(_snapshot);
		}

		public void Dispose() => Rollback();
	}

	public partial class CompanyStore
	{
		/// <summary>A copy of every table (rows copied, values shared).</summary>
		public Dictionary<string, List<StoreRow>> Snapshot()
		{
			return _tables.ToDictionary(t => t.Key, t => t.Value.Select(r => new StoreRow(r)).ToList(), StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>Puts the tables back as they were in the snapshot (the same row objects keep their identity).</summary>
		public void Restore(Dictionary<string, List<StoreRow>> snapshot)
		{
			foreach (string name in _tables.Keys.ToList())
				if (!snapshot.ContainsKey(name)) _tables[name].Clear();
			foreach (var t in snapshot)
			{
				List<StoreRow> rows = Table(t.Key);
				rows.Clear();
				rows.AddRange(t.Value);
			}
			Save();
		}
	}

	/// <summary>How an object is written.</summary>
	[Flags]
	public enum UpdateFlags { None = 0, Recursive = 1, KeepLocked = 2, NoWarnings = 4, IgnoreWarnings = 8, AllowEmptyStrings = 16, NoUpdateDates = 32, UpdatePrice = 64, AllowWriteToIdField = 128, QuoteToInvoice = 256 }

	public enum AllowPagingType { Disallow, Allow, CreateCount }

	public enum AllowOverwriteType { Never, Always }
}

namespace Sage.Common.EnumerableOperations
{
	using Sage.ObjectStore;

	/// <summary>Reads a collection a page at a time (in key order, after the last key read) and hands each record on.</summary>
	public partial class LargeDataSetEnumerableOperation
	{
		private PersistentObjectCollection _collection;
		private Filter _keyFilter;
		private Func<object, object> _getKey;
		private int _pageSize;
		private Func<object, object> _process;

		public bool Cancel { get; set; }

		public static LargeDataSetEnumerableOperation Op(PersistentObjectCollection collection, Filter keyFilter, Func<object, object> getKey, int pageSize, Func<object, object> process)
		{
			return new LargeDataSetEnumerableOperation { _collection = collection, _keyFilter = keyFilter, _getKey = getKey, _pageSize = pageSize <= 0 ? 1000 : pageSize, _process = process };
		}

		public void Evaluate()
		{
			if (!_collection.Query.Filters.Contains(_keyFilter))
				_collection.Query.Filters.Add(_keyFilter);
			_collection.Query.Sorts.Clear();
			_collection.Query.Sorts.Add(new Sort(_keyFilter.Column));
			int max = _collection.Query.Max;
			_collection.Query.Max = _pageSize;
			try
			{
				while (!Cancel)
				{
					_collection.Find();
					List<object> page = _collection.Cast<object>().ToList();
					foreach (object item in page)
					{
						if (Cancel) break;
						_process(item);
					}
					if (page.Count < _pageSize) break;
					_keyFilter.Value = _getKey(page[page.Count - 1]);
				}
			}
			finally
			{
				_collection.Query.Max = max;
			}
		}
	}
}
