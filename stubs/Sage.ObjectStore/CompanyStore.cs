// Stand-in for the Sage 200 SDK (Sage.ObjectStore): the company's data, kept as one XML file
// (company.xml) in the company's folder: a table per record type, a row per record, each value
// with its type. What is written is saved at once and read back from there. A new company holds
// its trader transaction types (SYSTraderTranType), as every Sage 200 company does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sage.ObjectStore
{
	/// <summary>A row of a table: its column values by name (case-insensitive).</summary>
	public class StoreRow : Dictionary<string, object>
	{
		public StoreRow() : base(StringComparer.OrdinalIgnoreCase) { }
		public StoreRow(IDictionary<string, object> values) : base(values, StringComparer.OrdinalIgnoreCase) { }
	}

	/// <summary>The store of one company (folder), shared by every object read from it.</summary>
	public partial class CompanyStore
	{
		private readonly Dictionary<string, List<StoreRow>> _tables = new Dictionary<string, List<StoreRow>>(StringComparer.OrdinalIgnoreCase);
		private static readonly Dictionary<string, CompanyStore> _open = new Dictionary<string, CompanyStore>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The store that the objects created now work on (the active company's).</summary>
		public static CompanyStore Current { get; set; }

		public static CompanyStore Active
		{
			get
			{
				if (Current == null)
					throw new InvalidOperationException("No Sage 200 company is active.");
				return Current;
			}
		}

		public string Folder { get; private set; }
		public string FilePath => Path.Combine(Folder, "company.xml");

		private CompanyStore(string folder)
		{
			Folder = folder;
			Load();
		}

		public static CompanyStore Open(string folder)
		{
			lock (_open)
			{
				CompanyStore store;
				string full = Path.GetFullPath(folder);
				if (!_open.TryGetValue(full, out store) || store.IsStale())
				{
					store = new CompanyStore(full);
					_open[full] = store;
				}
				return store;
			}
		}

		private DateTime _loadedWrite;

		private bool IsStale() => File.Exists(FilePath) && File.GetLastWriteTimeUtc(FilePath) != _loadedWrite;

		public List<StoreRow> Table(string name)
		{
			List<StoreRow> rows;
			if (!_tables.TryGetValue(name, out rows))
			{
				rows = new List<StoreRow>();
				_tables[name] = rows;
			}
			return rows;
		}

		public bool HasTable(string name) => _tables.ContainsKey(name);

		public IEnumerable<string> TableNames => _tables.Keys;

		/// <summary>The next key of a table: one more than the highest held.</summary>
		public long NextKey(string table)
		{
			string keyColumn = table + "ID";
			long max = 0;
			foreach (StoreRow row in Table(table))
			{
				object v;
				if (row.TryGetValue(keyColumn, out v) && v != null)
					max = Math.Max(max, Convert.ToInt64(v));
			}
			return max + 1;
		}

		public StoreRow Insert(string table, StoreRow row)
		{
			string keyColumn = table + "ID";
			object v;
			if (!row.TryGetValue(keyColumn, out v) || v == null || Convert.ToInt64(v) == 0)
				row[keyColumn] = NextKey(table);
			Table(table).Add(row);
			return row;
		}

		#region File

		private void Load()
		{
			_tables.Clear();
			if (!File.Exists(FilePath))
			{
				// Invoices are type 4, as the Sage 200 dashboards' queries read them.
				string[] types = { "Invoice", "Credit Note", "PurchasePaymentSalesReceipt", "PurchaseReceiptSalesPayment" };
				for (int i = 0; i < types.Length; i++)
					Insert("SYSTraderTranType", new StoreRow { ["SYSTraderTranTypeID"] = 4L + i, ["Name"] = types[i] });
				return;
			}
			XDocument doc = XDocument.Load(FilePath);
			foreach (XElement t in doc.Root.Elements("table"))
			{
				List<StoreRow> rows = Table((string)t.Attribute("name"));
				foreach (XElement r in t.Elements("row"))
				{
					StoreRow row = new StoreRow();
					foreach (XElement f in r.Elements("f"))
						row[(string)f.Attribute("n")] = Parse((string)f.Attribute("t"), f.Value);
					rows.Add(row);
				}
			}
			_loadedWrite = File.GetLastWriteTimeUtc(FilePath);
		}

		public void Save()
		{
			Directory.CreateDirectory(Folder);
			XElement root = new XElement("company");
			foreach (KeyValuePair<string, List<StoreRow>> t in _tables)
			{
				XElement table = new XElement("table", new XAttribute("name", t.Key));
				foreach (StoreRow row in t.Value)
				{
					XElement r = new XElement("row");
					foreach (KeyValuePair<string, object> f in row)
					{
						if (f.Value == null) continue;
						r.Add(new XElement("f", new XAttribute("n", f.Key), new XAttribute("t", TypeTag(f.Value)), Format(f.Value)));
					}
					table.Add(r);
				}
				root.Add(table);
			}
			new XDocument(root).Save(FilePath);
			_loadedWrite = File.GetLastWriteTimeUtc(FilePath);
		}

		private static string TypeTag(object v)
		{
			if (v is Enum) return "int";
			switch (Type.GetTypeCode(v.GetType()))
			{
				case TypeCode.Boolean: return "bool";
				case TypeCode.Int16: case TypeCode.Int32: case TypeCode.Int64: case TypeCode.Byte: return "int";
				case TypeCode.Decimal: case TypeCode.Double: case TypeCode.Single: return "dec";
				case TypeCode.DateTime: return "date";
				default: return "str";
			}
		}

		private static string Format(object v)
		{
			if (v is Enum) return Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture);
			if (v is DateTime d) return d.ToString("o", CultureInfo.InvariantCulture);
			if (v is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
			return v.ToString();
		}

		private static object Parse(string tag, string text)
		{
			switch (tag)
			{
				case "bool": return bool.Parse(text);
				case "int": return long.Parse(text, CultureInfo.InvariantCulture);
				case "dec": return decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
				case "date": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
				default: return text;
			}
		}

		#endregion
	}
}
