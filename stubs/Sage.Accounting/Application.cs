// Stand-in for the Sage 200 SDK (Sage.Accounting): the accounts program's session. The companies
// are the folders under the company root (SAGE200_COMPANIES, else
// <common application data>/Sage/Sage200/Companies); each holds that company's store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class Application : IDisposable
	{
		private Company _activeCompany;

		public static string CompanyRoot
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("SAGE200_COMPANIES");
				if (string.IsNullOrEmpty(root))
					root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "Sage200", "Companies");
				return root;
			}
		}

		public bool Connected { get; private set; }

		/// <summary>Logs on as the current user.</summary>
		public void Connect()
		{
			Connected = true;
		}

		public void Disconnect()
		{
			Connected = false;
			ActiveCompany = null;
		}

		public void Dispose()
		{
			Disconnect();
		}

		/// <summary>The companies of the company root, one per folder.</summary>
		public Companies Companies
		{
			get
			{
				Companies list = new Companies();
				if (Directory.Exists(CompanyRoot))
					foreach (string dir in Directory.GetDirectories(CompanyRoot).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
						list.Add(new Company(Path.GetFileName(dir), dir));
				return list;
			}
		}

		/// <summary>The company the business objects now work on.</summary>
		public Company ActiveCompany
		{
			get { return _activeCompany; }
			set
			{
				if (value != null)
				{
					if (!Connected && !SAAConnected)
						throw new InvalidOperationException("The application is not connected.");
					value.CheckPassword();
					CompanyStore.Current = CompanyStore.Open(value.Folder);
				}
				else if (_activeCompany != null)
				{
					CompanyStore.Current = null;
				}
				_activeCompany = value;
			}
		}

		/// <summary>Set when the client API logged on for the application.</summary>
		public static bool SAAConnected { get; set; }

		private static void CreateClientInitiators()
		{
		}

		/// <summary>The warnings that are allowed (not raised) for an object.</summary>
		public static AllowableWarnings AllowableWarnings { get; } = new AllowableWarnings();
	}

	public partial class AllowableWarnings
	{
		private readonly List<KeyValuePair<object, Type>> _allowed = new List<KeyValuePair<object, Type>>();

		public void Add(object owner, Type warning) { _allowed.Add(new KeyValuePair<object, Type>(owner, warning)); }

		public void Delete(object owner, Type warning) { _allowed.RemoveAll(p => ReferenceEquals(p.Key, owner) && p.Value == warning); }

		public bool IsAllowed(object owner, Type warning) => _allowed.Any(p => ReferenceEquals(p.Key, owner) && p.Value == warning);
	}

	public partial class Companies : IEnumerable<Company>
	{
		private readonly List<Company> _list = new List<Company>();
		public void Add(Company c) => _list.Add(c);
		public int Count => _list.Count;
		public Company this[int i] => _list[i];
		public IEnumerator<Company> GetEnumerator() => _list.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();
	}

	/// <summary>A company: its name and folder. A company whose folder holds a "password" file asks for that password.</summary>
	public partial class Company
	{
		public Company(string name, string folder) { Name = name; Folder = folder; }

		public string Name { get; private set; }
		public string Folder { get; private set; }
		public string Password { get; set; }

		internal void CheckPassword()
		{
			string file = Path.Combine(Folder, "password");
			if (File.Exists(file) && File.ReadAllText(file).Trim() != (Password ?? string.Empty))
				throw new UnauthorizedAccessException($"The password of company '{Name}' is not valid.");
		}

		/// <summary>
		/// The company database's connection string: the company's store folder, or, where SAGE200_SQLSERVER names the
		/// address of a SQL Server (the stand-in, stubs/Sage200SqlServer), that server with the company folder as its database.
		/// </summary>
		public string ConnectionString()
		{
			string server = Environment.GetEnvironmentVariable("SAGE200_SQLSERVER");
			if (string.IsNullOrEmpty(server))
				return "Data Source=" + Folder;
			return "Data Source=" + server + ";Initial Catalog=" + Path.GetFileName(Folder) + ";Integrated Security=False;User ID=Sage200;Password=;Pooling=false";
		}
	}
}
