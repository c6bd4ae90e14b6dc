/*
 * Provides one shared, typed view over settings persisted in a SQLite file, split into an
 * application scope and a per-user scope. The private constructor opens the storage provider and
 * hands it to a SettingsManager. When the settings file was just created, it copies values from
 * the older .NET application settings. Every property reads through the manager with a fallback
 * default and writes straight back. A few properties keep the last value written in memory, and
 * changes to database settings raise a restart flag.
 */
using System;
using System.Reflection;
using Quaberia.Core.Database;
using Quaberia.Settings;
using Quaberia.Settings.Objects;
using Quaberia.Settings.StorageProviders;

namespace Quaberia.Core
{
	public class Settings : IDisposable
	{
		/// <summary>
		/// Lazy&lt;T&gt; with its default thread-safety mode runs the constructor at most once, on
		/// the first read of Instance, so the storage file is opened once per process.
		/// </summary>
		private static readonly Lazy<Settings> lazyInstantiate = new Lazy<Settings>(() => new Settings());

		/// <summary>
		/// These caches are filled only by the matching setters; until a setter runs, each getter
		/// goes to the settings manager on every read.
		/// </summary>
		private string _cachedDefaultEncoding;
		private string _cachedRestUserAgent;
		private bool? _cachedDisableUILogging;

		private SettingsManager _settingsManager;
		private SQLiteSettingStorageProvider _storageProvider;
		/// <summary>
		/// Both scopes are readonly references, but the user scope's Value is changed later by
		/// SwitchUser, so user-scope properties follow whichever user is active.
		/// </summary>
		private readonly Scope _appScope;
		private readonly Scope _userScope;

		public static Settings Instance { get { return lazyInstantiate.Value; } }

		/// <summary>
		/// The order matters: the scopes and storage must exist before the manager is built, and
		/// the manager must exist before MigrateSettings, because migration writes through the
		/// property setters.
		/// </summary>
		private Settings()
		{
			// Create application scope with its name and value
			_appScope = new Scope("Application", "Quaberia");
			// Create user scope with its name and value
			_userScope = new Scope("User", RunTime.UserManager?.ActiveUser?.Username);

			// prepare the storage provider
			_storageProvider = new SQLiteSettingStorageProvider(RunTime.SettingsDbFile);
			// Initialize reports whether the database file was newly created; only in that case is
			// there nothing stored yet to be overwritten by migrated values.
			var (justCreatedFile, version) = _storageProvider.Initialize();

			// prepare the settings manager
			_settingsManager = new SettingsManager(_storageProvider);

			// try to migrate old settings
			if (justCreatedFile) MigrateSettings();

			// Migration goes through the database setters, which raise RestartRequired whenever a
			// value is Updated; clearing it here keeps first-run migration from asking for a
			// restart.
			RestartRequired = false;
			
			// The running assembly's version is written on every construction, so the stored value
			// shows the last version that opened this settings file.
			_settingsManager.SetSettingValue("QuaberiaVersion", _appScope, Assembly.GetExecutingAssembly().GetName().Version.ToString());
		}

		/// <summary>
		/// Only the two database type and two connection string setters set this flag, and nothing
		/// in this class clears it after construction.
		/// </summary>
		public bool RestartRequired { get; private set; }    // Quaberia restart required
		
		#region Application scope
		public string DataPath
		{
			get { return _settingsManager.GetSettingValue("DataPath", _appScope, string.Empty); }
			set { _settingsManager.SetSettingValue("DataPath", _appScope, value); }
		}

		public DatabaseTypeEnum QuaberiaDatabaseType
		{
			// The stored integer goes through GetDatabaseType, so a value that is not a defined
			// enum member reads back as SqlCe instead of an undefined enum value.
			get { return GetDatabaseType(_settingsManager.GetSettingValue("QuaberiaDatabaseType", _appScope, 0)); }
			set
			{
				var result = _settingsManager.SetSettingValue("QuaberiaDatabaseType", _appScope, (int)value);
				// The restart flag is raised only when the manager reports Updated, so writing a
				// value that produces any other result leaves it unchanged.
				if (result == SetSettingResultEnum.Updated) RestartRequired = true;
			}
		}

		public string QuaberiaDatabaseConnectionString
		{
			get { return _settingsManager.GetSettingValue("QuaberiaDatabaseConnectionString", _appScope, string.Empty); }
			set
			{
				var result = _settingsManager.SetSettingValue("QuaberiaDatabaseConnectionString", _appScope, value);
				if (result == SetSettingResultEnum.Updated) RestartRequired = true;
			}
		}

		public DatabaseTypeEnum LogDatabaseType
		{
			get { return GetDatabaseType(_settingsManager.GetSettingValue("LogDatabaseType", _appScope, 0)); }
			set
			{
				var result = _settingsManager.SetSettingValue("LogDatabaseType", _appScope, (int)value);
				if (result == SetSettingResultEnum.Updated) RestartRequired = true;
			}
		}

		public string LogDatabaseConnectionString
		{
			get { return _settingsManager.GetSettingValue("LogDatabaseConnectionString", _appScope, string.Empty); }
			set
			{
				var result = _settingsManager.SetSettingValue("LogDatabaseConnectionString", _appScope, value);
				if (result == SetSettingResultEnum.Updated) RestartRequired = true;
			}
		}

		public bool LogDebugMessages
		{
			get { return _settingsManager.GetSettingValue("LogDebugMessages", _appScope, true); }
			set { _settingsManager.SetSettingValue("LogDebugMessages", _appScope, value); }
		}

		public bool UseSsl3
		{
			get { return _settingsManager.GetSettingValue("UseSsl3", _appScope, true); }
			set { _settingsManager.SetSettingValue("UseSsl3", _appScope, value); }
		}

		public bool UseTls1
		{
			get { return _settingsManager.GetSettingValue("UseTls1", _appScope, true); }
			set { _settingsManager.SetSettingValue("UseTls1", _appScope, value); }
		}

		public bool UseTls1_1
		{
			get { return _settingsManager.GetSettingValue("UseTls1_1", _appScope, true); }
			set { _settingsManager.SetSettingValue("UseTls1_1", _appScope, value); }
		}

		public bool UseTls1_2
		{
			get { return _settingsManager.GetSettingValue("UseTls1_2", _appScope, true); }
			set { _settingsManager.SetSettingValue("UseTls1_2", _appScope, value); }
		}

		public bool UseTls1_3
		{
			get { return _settingsManager.GetSettingValue("UseTls1_3", _appScope, true); }
			set { _settingsManager.SetSettingValue("UseTls1_3", _appScope, value); }
		}

		public bool SendConnectionFailureNotifications
		{
			get { return _settingsManager.GetSettingValue("SendConnectionFailureNotifications", _appScope, true); }
			set { _settingsManager.SetSettingValue("SendConnectionFailureNotifications", _appScope, value); }
		}

		public Guid SmtpConnectionId
		{
			get { return _settingsManager.GetSettingValue("SmtpConnectionId", _appScope, Guid.Empty); }
			set { _settingsManager.SetSettingValue("SmtpConnectionId", _appScope, value); }
		}

		public string SmtpSendFromAddress
		{
			get { return _settingsManager.GetSettingValue("SmtpSendFromAddress", _appScope, string.Empty); }
			set { _settingsManager.SetSettingValue("SmtpSendFromAddress", _appScope, value); }
		}

		/// <summary>
		/// After a set, reads return the cached value without going to storage; before any set, the
		/// getter falls back to "Unicode (UTF-8)" when nothing is stored.
		/// </summary>
		public string DefaultEncoding
		{
			get { return _cachedDefaultEncoding ?? _settingsManager.GetSettingValue("DefaultEncoding", _appScope, "Unicode (UTF-8)"); }
			set { _settingsManager.SetSettingValue("DefaultEncoding", _appScope, value); _cachedDefaultEncoding = value; }
		}

		public int RepositoryEnabled
		{
			get { return _settingsManager.GetSettingValue("RepositoryEnabled", _appScope, 0); }
			set { _settingsManager.SetSettingValue("RepositoryEnabled", _appScope, value); }
		}

		public string RestUserAgent
		{
			get { return _cachedRestUserAgent ?? _settingsManager.GetSettingValue("RestUserAgent", _appScope, string.Empty); }
			set { _settingsManager.SetSettingValue("RestUserAgent", _appScope, value); _cachedRestUserAgent = value; }
		}
		#endregion

		#region User scope
		/// <summary>
		/// User-scope settings are stored under the current value of _userScope, so the same key
		/// holds separate values for each username.
		/// </summary>
		public bool ShowDefaultWelcomePage
		{
			get { return _settingsManager.GetSettingValue("ShowDefaultWelcomePage", _userScope, true); }
			set { _settingsManager.SetSettingValue("ShowDefaultWelcomePage", _userScope, value); }
		}

		public bool UseSystemDefaultFileEditor
		{
			get { return _settingsManager.GetSettingValue("UseSystemDefaultFileEditor", _userScope, false); }
			set { _settingsManager.SetSettingValue("UseSystemDefaultFileEditor", _userScope, value); }
		}

		public string SupportTicketEmailAddress
		{
			get { return _settingsManager.GetSettingValue("SupportTicketEmailAddress", _userScope, string.Empty); }
			set { _settingsManager.SetSettingValue("SupportTicketEmailAddress", _userScope, value); }
		}

		public bool DisableXsltBuilder
		{
			get { return _settingsManager.GetSettingValue("DisableXsltBuilder", _userScope, false); }
			set { _settingsManager.SetSettingValue("DisableXsltBuilder", _userScope, value); }
		}

		public bool DoubleClickToRunWorkflow
		{
			get { return _settingsManager.GetSettingValue("DoubleClickToRunWorkflow", _userScope, false); }
			set { _settingsManager.SetSettingValue("DoubleClickToRunWorkflow", _userScope, value); }
		}

		public bool DisableUILogging
		{
			get { return _cachedDisableUILogging ?? _settingsManager.GetSettingValue("DisableUILogging", _userScope, false); }
			set { _settingsManager.SetSettingValue("DisableUILogging", _userScope, value); _cachedDisableUILogging = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// This runs only from the constructor, for a freshly created settings file. It copies
		/// every old value through the public setters, so the database and restart rules above
		/// apply to each write.
		/// </summary>
		private void MigrateSettings()
		{
			var oldSettings = Properties.Settings.Default;

			// ApplicationSettingsBase.Upgrade pulls values from the previous application version's
			// settings. The flag is then cleared and saved so the upgrade is done only once.
			if (oldSettings.SettingsUpgradeRequired)
			{
				oldSettings.Upgrade();
				oldSettings.SettingsUpgradeRequired = false;
				oldSettings.Save();
			}

			// application scope
			DataPath = oldSettings.DataPath;
			// The old settings hold database types as integers; the cast does not validate them,
			// but reads later pass through GetDatabaseType.
			QuaberiaDatabaseType = (DatabaseTypeEnum)oldSettings.QuaberiaDatabaseType;
			QuaberiaDatabaseConnectionString = oldSettings.QuaberiaDatabaseConnectionString;
			LogDatabaseType = (DatabaseTypeEnum)oldSettings.LogDatabaseType;
			LogDatabaseConnectionString = oldSettings.LogDatabaseConnectionString;
			LogDebugMessages = oldSettings.LogDebugMessages;
			UseSsl3 = oldSettings.UseSsl3;
			UseTls1 = oldSettings.UseTls1;
			UseTls1_1 = oldSettings.UseTls11;
			UseTls1_2 = oldSettings.UseTls12;
			UseTls1_3 = oldSettings.UseTls13;
			SendConnectionFailureNotifications = oldSettings.SendConnectionFailureNotificatons;
			SmtpConnectionId = oldSettings.SmtpConnectionId;
			SmtpSendFromAddress = oldSettings.SmtpSendFromAddress;
			DefaultEncoding = oldSettings.DefaultEncoding;
			RepositoryEnabled = oldSettings.RepositoryEnabled;
			RestUserAgent = oldSettings.RestUserAgent;

			// user scope
			ShowDefaultWelcomePage = oldSettings.DefaultWelcomePage;
			UseSystemDefaultFileEditor = oldSettings.DefaultEditor;
			SupportTicketEmailAddress = oldSettings.SupportTicketEmailAddress;
			DisableXsltBuilder = oldSettings.DisableXsltBuilder;
			// These two have no older counterpart, so they are written with explicit false values
			// instead of being copied.
			DoubleClickToRunWorkflow = false;
			DisableUILogging = false;
		}

		/// <summary>
		/// Only the scope value changes. Values already held in the DisableUILogging cache stay as
		/// they are until the next set.
		/// </summary>
		public void SwitchUser()
		{
			_userScope.Value = RunTime.UserManager?.ActiveUser?.Username;
		}
		#endregion

		/// <summary>
		/// Example: a stored value that is not defined in DatabaseTypeEnum fails Enum.IsDefined and
		/// yields DatabaseTypeEnum.SqlCe, while a defined value is cast back unchanged.
		/// </summary>
		private static DatabaseTypeEnum GetDatabaseType(int databaseTypeInt)
		{
			if (Enum.IsDefined(typeof(DatabaseTypeEnum), databaseTypeInt))
			{
				return (DatabaseTypeEnum)databaseTypeInt;
			}

			// default database type.
			return DatabaseTypeEnum.SqlCe;
		}

		#region DisposeMethods
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The storage provider is the only resource released here, and the null-conditional call
		/// allows this to run even if the provider was never assigned.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			_storageProvider?.Dispose();
		}
		#endregion
	}
}
