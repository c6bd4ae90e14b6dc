/*
 * Stores and loads connections as XML inside repository records that also carry Id, title, type
 * name, default flag, remote flag and expiry-notification fields. Reads go through Deserialize,
 * which restores IsDefault from the record and lets an older connection upgrade itself and be
 * re-saved. Writes go through SaveConnections, which upserts each item and then calls
 * SubmitChanges once. Saving a connection as default first clears existing defaults of its type.
 * Abstract types are expanded to their cached derived types for default and by-type lookups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Quaberia.Api.Client;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Serializers;

namespace Quaberia.Core.Connections
{
	public class ConnectionService : IConnectionService, IDisposable
	{
		private IConnectionRepository _connectionRepository;
		private IConnectionTypeCache _connectionTypeCache;
		private IPersistentConnectionService _persistentConnectionService;
		/// <summary>
		/// Created only by the parameterless constructor; with the injected constructor it stays
		/// null and Dispose does nothing.
		/// </summary>
		private QuaberiaDatabase _zdb;
		/// <summary>
		/// One serializer for the GenericSerializer&lt;Connection&gt; wrapper, shared by Serialize
		/// and Deserialize.
		/// </summary>
		XmlSerializer _serializer;

		public ConnectionService()
		{
			_zdb = new QuaberiaDatabase();
			_connectionRepository = new QuaberiaDatabaseConnectionRepository(_zdb);
			_connectionTypeCache = ConnectionTypeCache.Instance;
			_persistentConnectionService = PersistentConnectionService.Instance;
			_serializer = new XmlSerializer(typeof(GenericSerializer<Connection>));
		}

		public ConnectionService(IConnectionRepository connectionRepo, IConnectionTypeCache connectionTypeCache, IPersistentConnectionService persistentConnectionService)
		{
			_connectionRepository = connectionRepo;
			_connectionTypeCache = connectionTypeCache;
			_persistentConnectionService = persistentConnectionService;
			_serializer = new XmlSerializer(typeof(GenericSerializer<Connection>));
		}

		private string Serialize(Connection connection)
		{
			// Modifies the caller's object; Deserialize later compares this stamp with the running
			// version.
			connection.SerializedByVersion = RunTime.GetFriendlyVersion();

			var serializedConnection = new GenericSerializer<Connection>(connection);

			var xml = new StringBuilder();
			var xmlWriter = new StringWriter(xml);
			_serializer.Serialize(xmlWriter, serializedConnection);

			return xml.ToString();
		}

		private Connection Deserialize(SerializedConnection serializedConnection)
		{
			Connection connection;
			
			var xmlReader = new StringReader(serializedConnection.Data);
			connection = ((GenericSerializer<Connection>)_serializer.Deserialize(xmlReader)).Data;
			connection.IsDefault = serializedConnection.IsDefault;

			// Records without a stamp count as 2.0.0, so a running version above 2.0.0 calls
			// Upgrade. If it returns true, the connection is saved again and restamped, so such a
			// read also passes the Manage access check.
			Version version;
			if (!string.IsNullOrEmpty(connection.SerializedByVersion))
				version = new Version(connection.SerializedByVersion);
			else
				version = new Version("2.0.0");

			if (version < RunTime.GetVersion())
			{
				if (connection.Upgrade(version))
				{
					SaveConnection(connection);
				}
			}

			return connection;
		}

		public Connection GetConnection(Guid connectionId)
		{
			// A connection held open by the persistent service takes precedence over the stored
			// copy. Returns null if neither source has the Id.
			Connection connection = _persistentConnectionService.GetOpenConnection(connectionId);
			if (connection == null)
			{
				var result = _connectionRepository.GetConnectionById(connectionId.ToString());
				if (result != null)
				{
					connection = Deserialize(result);
				}
			}
			return connection;
		}

		/// <summary>
		/// listMode builds bare instances from the record's type, Id, title and default flag
		/// without parsing the XML, and skips types missing from the cache. In either mode, any
		/// exception for a record drops that record silently.
		/// </summary>
		public List<Connection> GetConnections(bool listMode = false)
		{
			var connections = new List<Connection>();
			foreach (var connection in _connectionRepository.GetAllConnections())
			{
				try {
					if (!listMode)
						connections.Add(Deserialize(connection));
					else
					{
						Type type = _connectionTypeCache.GetTypeByFullName(connection.Type);
						if (type != null)
						{
							var con = ConnectionHelper.CreateInstance(type);
							con.Id = new Guid(connection.Id);
							con.Title = connection.Title;
							con.IsDefault = connection.IsDefault;
							connections.Add(con);
						}
					}
				} catch {}
			}
			return connections;
		}

		public T GetConnectionByNameAndType<T>(string name) where T : Connection
		{
			T connection = null;
			// Passes the exact type name; unlike the by-type and default lookups, an abstract T is
			// not expanded here.
			var result = _connectionRepository.GetConnectionByNameAndType(name, typeof(T).FullName);
			if (result != null)
			{
				connection = (T)(object)Deserialize(result);
			}
			return (T)(object)connection;
		}

		public Connection GetConnectionByNameAndType(string name, Type type)
		{
			Connection connection = null;
			var result = _connectionRepository.GetConnectionByNameAndType(name, type.FullName);
			if (result != null)
			{
				connection = Deserialize(result);
			}
			return connection;
		}

		/// <summary>
		/// An abstract type with no cached derived types returns an empty list without querying.
		/// Unlike GetConnections, listMode here does not check for an unresolved type; any
		/// exception just drops the record.
		/// </summary>
		public List<Connection> GetConnectionsByType(Type connectionType, bool listMode = false)
		{
			var connections = new List<Connection>();
			List<string> typeNamesToSearch = new List<string>();
			if (connectionType.IsAbstract)
			{
				var subconnectionTypes = _connectionTypeCache.GetDerivedConnectionTypes(connectionType);
				foreach (Type type in subconnectionTypes)
				{
					typeNamesToSearch.Add(type.FullName);
				}
			}
			else
			{
				typeNamesToSearch.Add(connectionType.FullName);
			}

			if (typeNamesToSearch.Count > 0)
			{
				foreach (var result in _connectionRepository.GetConnectionsByType(typeNamesToSearch))
				{
					try {
						if (!listMode)
							connections.Add(Deserialize(result));
						else
						{
							var con = ConnectionHelper.CreateInstance(_connectionTypeCache.GetTypeByFullName(result.Type));
							con.Id = new Guid(result.Id);
							con.Title = result.Title;
							con.IsDefault = result.IsDefault;
							connections.Add(con);
						}
					} catch {}
				}
			}
			return connections;
		}

		public List<T> GetConnectionsByType<T>(bool listMode = false) where T : Connection
		{
			return GetConnectionsByType(typeof(T), listMode).Cast<T>().ToList();
		}

		/// <summary>
		/// Uses the exact type name only. Each stored id must parse as a Guid, or new Guid throws
		/// FormatException.
		/// </summary>
		public List<Guid> GetConnectionIdsByType(Type t)
		{
			var connectionIds = new List<Guid>();
			var ids = _connectionRepository.GetConnectionIdsByType(t.FullName);
			foreach (var id in ids)
			{
				connectionIds.Add(new Guid(id));
			}
			return connectionIds;
		}

		/// <summary>
		/// Returns null when neither T nor any concrete type derived from it has a default.
		/// </summary>
		public T GetDefaultConnection<T>() where T : Connection
		{
			SerializedConnection result = FindDefaultConnection(typeof(T));
			if (result != null)
			{
				return (T)(object)Deserialize(result);
			}
			else
			{
				return default(T);
			}
		}

		public Guid? GetDefaultConnectionId<T>() where T : Connection
		{
			SerializedConnection result = FindDefaultConnection(typeof(T));
			if (result != null)
			{
				return new Guid(result.Id);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the first default found in the cache's order of derived types, so when several
		/// derived types have defaults, the earliest one wins.
		/// </summary>
		private SerializedConnection FindDefaultConnection(Type t)
		{
			var connectionTypes = GetConcreteTypes(t);

			foreach (var type in connectionTypes)
			{
				var result = _connectionRepository.GetDefaultConnection(type.FullName);
				if (result != null)
				{
					return result;
				}
			}
			return null;
		}


		public bool DefaultConnectionExists(Type type)
		{
			var types = GetConcreteTypes(type);
				
			foreach (var t in types)
			{
				var result = _connectionRepository.GetDefaultConnection(t.FullName);
				if (result != null) { return true; }
			}
			return false;
		}


		/// <summary>
		/// Static, so it always uses ConnectionTypeCache.Instance rather than the cache passed to
		/// the constructor.
		/// </summary>
		private static IEnumerable<Type> GetConcreteTypes(Type connectionType)
		{
			if (connectionType.IsAbstract)
				return ConnectionTypeCache.Instance.GetDerivedConnectionTypes(connectionType);
			else
				return new List<Type> { connectionType };
		}


		/// <summary>
		/// Clears defaults for the exact type name only and submits at once, separately from the
		/// batch that later commits the upserted record.
		/// </summary>
		private void ClearDefaultConnection(Type type)
		{
			foreach (SerializedConnection result in _connectionRepository.GetDefaultConnections(type.FullName))
			{
				result.IsDefault = false;
				_connectionRepository.UpdateConnection(result);
			}
			_connectionRepository.SubmitChanges();
		}

		public bool ConnectionNameExists(string name)
		{
			var connections = _connectionRepository.GetConnectionsByName(name).Count();
			return (connections > 0);
		}

		/// <summary>
		/// Tries "X connection", then "X connection (2)" up to "(98)". For example, if the first
		/// two names exist it returns "X connection (3)". After i reaches 99 the loop stops, so
		/// "(98)" is returned even if it is taken.
		/// </summary>
		public string GetDefaultName(Type connectionType)
		{
			var name = ConnectionHelper.GetConnectionTypeName(connectionType);
			string newName = String.Format("{0} connection", name);
			for (int i = 2; ConnectionNameExists(newName) && i < 99; i++)
			{
				newName = String.Format("{0} connection ({1})", name, i);
			}
			return newName;
		}

		public void SaveConnection(Connection connection)
		{
			var connections = new List<Connection>();
			connections.Add(connection);
			SaveConnections(connections);
		}

		public void SaveConnections(List<Connection> connections)
		{
			foreach (var conn in connections)
			{
				UpsertConnection(conn);
			}
			_connectionRepository.SubmitChanges();
			
		}

		/// <summary>
		/// Requires Manage access on Connections and matches existing records by Id. An update
		/// clears the type's other defaults only when it newly sets the flag.
		/// </summary>
		private void UpsertConnection(Connection connection)
		{
			RunTime.AssertUserAccess("Connections", Authentication.Core.AccessLevel.Manage, "create or update connections");

			var serializedConnection = Serialize(connection);

			var connType = connection.GetType();

			var result = _connectionRepository.GetConnectionById(connection.Id.ToString());

			if (result != null)
			{
				if (connection.IsDefault && !result.IsDefault)
				{
					ClearDefaultConnection(connType);
				}

				// IsRemote is written only on insert; updates leave the stored value unchanged.
				result.Title = connection.Title;
				result.Type = connType.FullName;
				result.IsDefault = connection.IsDefault;
				result.Data = serializedConnection;

				// Notification date is ExpiryDate minus ExpiryNotificationDays, so an expiry on
				// the 30th with 7 days gives the 23rd. The sent flag is reset only when the date
				// was unset or moves later, so moving it earlier keeps a sent notice marked as
				// sent. Without a positive day count, both fields are cleared.
				if (connection is IExpiryNotificationConnection expiryNotificationConnection && expiryNotificationConnection.ExpiryNotificationDays > 0)
				{
					var expiryDate = expiryNotificationConnection.ExpiryDate;
					var notificationDate = expiryDate.AddDays(expiryNotificationConnection.ExpiryNotificationDays * -1);
					if (result.ExpiryNotificationDate != notificationDate)
					{
						if (result.ExpiryNotificationDate == null || notificationDate > result.ExpiryNotificationDate.Value)
						{
							result.ExpiryNotificationSent = false;
						}
						result.ExpiryNotificationDate = notificationDate;
					}
				}
				else
				{
					result.ExpiryNotificationSent = false;
					result.ExpiryNotificationDate = null;
				}

				_connectionRepository.UpdateConnection(result);
			}
			else
			{
				// A new default clears existing ones even though this record is not in the
				// repository yet.
				if (connection.IsDefault)
				{
					ClearDefaultConnection(connType);
				}

				result = new SerializedConnection()
				{
					Id = connection.Id.ToString(),
					Title = connection.Title,
					Type = connType.FullName,
					IsDefault = connection.IsDefault,
					Data = serializedConnection,
					ExpiryNotificationSent = false,
					IsRemote = connection.IsRemote
				};

				if (connection is IExpiryNotificationConnection expiryNotificationConnection && expiryNotificationConnection.ExpiryNotificationDays > 0)
				{
					result.ExpiryNotificationDate = expiryNotificationConnection.ExpiryDate.AddDays(expiryNotificationConnection.ExpiryNotificationDays * -1);
				}
				else
				{
					result.ExpiryNotificationDate = null;
				}

				_connectionRepository.InsertConnection(result);
			}
		}

		/// <summary>
		/// Deserializes every stored connection, which can trigger upgrades, and compares with
		/// Equals. A stored match is returned instead of saving.
		/// </summary>
		public Connection SaveConnectionAvoidingDuplicates(Connection connection)
		{
			var connections = GetConnections();
			var index = connections.FindIndex(con => con.Equals(connection));
			if (index >= 0)
			{
				return connections[index];
			}
			else
			{
				SaveConnection(connection);
				return connection;
			}
		}

		public void DeleteConnection(Guid id)
		{
			var ids = new Guid[1] { id };
			DeleteConnections(ids);
		}

		/// <summary>
		/// Ids without a record are skipped; all deletes are committed by one SubmitChanges.
		/// </summary>
		public void DeleteConnections(Guid[] ids)
		{
			RunTime.AssertUserAccess("Connections", Authentication.Core.AccessLevel.Manage, "delete connections");

			foreach (var id in ids)
			{
				var result = _connectionRepository.GetConnectionById(id.ToString());
				if (result != null)
				{
					_connectionRepository.DeleteConnection(result);
				}
			}
			_connectionRepository.SubmitChanges();
		}

		public void Import(string file)
		{
			RunTime.AssertUserAccess("Connections", Authentication.Core.AccessLevel.Manage, "import connections");
			// Any failure while reading the file or saving is wrapped with the original as
			// InnerException, including the access check inside SaveConnections. The check above
			// the try is not wrapped.
			try
			{
				List<Connection> connections = SerializeHelper.Deserialize<ConnectionList>(file).Connections;
				SaveConnections(connections);
			}
			catch(Exception ex)
			{
				throw new Exception("Unable to import connections from the file.", ex);
			}
		}

		public void Export(Guid[] ids, string file)
		{
			RunTime.AssertUserAccess("Connections", Authentication.Core.AccessLevel.Manage, "export connections");
			List<Connection> connections = new List<Connection>();
			// Ids that don't resolve are left out, and connections held by the persistent service
			// are exported in their in-memory state.
			foreach (var id in ids)
			{
				var connection = GetConnection(id);
				if (connection != null)
				{
					connections.Add(connection);
				}
			}
			var list = new ConnectionList();
			list.Connections = connections;

			SerializeHelper.Serialize<ConnectionList>(file,list);
		}

		/// <summary>
		/// Returns true if the name is unchanged, and false if the Id is unknown or the name is
		/// used by any connection of any type.
		/// </summary>
		public bool RenameConnection(Guid id, string name)
		{
			RunTime.AssertUserAccess("Connections", Authentication.Core.AccessLevel.Manage, "rename connections");
			var connection = GetConnection(id);
			if (connection != null)
			{
				if (connection.Title == name)
				{
					return true;
				}

				if (!ConnectionNameExists(name))
				{
					connection.Title = name;
					SaveConnection(connection);
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Picks records whose notification date has passed and that are not yet marked sent, then
		/// keeps those not yet expired. For example, a date of the 23rd for expiry on the 30th is
		/// returned from the 23rd until the 30th. Marking is left to MarkExpiryNotificationAsSent.
		/// </summary>
		public List<IExpiryNotificationConnection> GetExpiringConnectionsToNotify()
		{
			var results = new List<IExpiryNotificationConnection>();
			var connectionTypes = ConnectionTypeCache.Instance.GetDerivedConnectionTypes(typeof(IExpiryNotificationConnection)).Select(t => t.FullName);
			var connSerlResults = _connectionRepository.GetConnectionsByType(connectionTypes);
			foreach (var connSerlResult in connSerlResults)
			{
				if (connSerlResult.ExpiryNotificationDate != null && DateTime.Now >= connSerlResult.ExpiryNotificationDate && connSerlResult.ExpiryNotificationSent == false)
				{
					var connection = (IExpiryNotificationConnection)Deserialize(connSerlResult);
					if (connection.ExpiryDate > DateTime.Now)
					{
						results.Add(connection);
					}
				}
			}
			return results;
		}

		public void MarkExpiryNotificationAsSent(IExpiryNotificationConnection connection)
		{
			// Casts back to Connection for the Id, so the argument must be a Connection subclass.
			// An already-sent record causes no write.
			var dbMatch = _connectionRepository.GetConnectionById(((Connection)connection).Id.ToString());
			if (dbMatch != null && !dbMatch.ExpiryNotificationSent)
			{
				dbMatch.ExpiryNotificationSent = true;
				_connectionRepository.UpdateConnection(dbMatch);
				_connectionRepository.SubmitChanges();
			}
		}

		public void Dispose()
		{
			if (_zdb != null)
			{
				_zdb.Dispose();
			}
		}

		/// <summary>
		/// Uses T's exact type name and returns null when no remote record exists.
		/// </summary>
		public T FindRemoteConnection<T>() where T : Connection, new()
		{
			var connectionType = typeof(T);
			var result = _connectionRepository.GetRemoteConnection(connectionType.FullName);
			if (result != null)
			{
				return (T)(object)Deserialize(result);
			}
			else
			{
				return null;
			}
		}

		internal Connection FindRemoteConnection(string typeName)
		{
			var result = _connectionRepository.GetRemoteConnection(typeName);
			if (result != null)
			{
				return Deserialize(result);
			}
			else
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Root object for Import and Export; each list item is written as a "Connection" element
	/// through the GenericSerializer&lt;Connection&gt; wrapper.
	/// </summary>
	public class ConnectionList
	{
		[XmlArrayItem("Connection", typeof(GenericSerializer<Connection>))]
		public List<Connection> Connections { get; set; }
	}

}
