/*
 * Holds a Guid reference to a connection of type T and resolves it through an IConnectionService
 * on demand. The parameterless and service constructors start from the stored default for T if one
 * exists. When no Id is set, resolution falls back to the active workflow's primary, then
 * secondary, context connection.
 */
using System;
using Quaberia.Api.Client;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Connections
{
	public class ConnectionPointer<T> where T : Connection
	{
		public Guid Id { get; set; }

		/// <summary>
		/// Guid.Empty means no connection chosen; a pointer built when no default exists stays
		/// unset.
		/// </summary>
		public bool IsConnectionSet { get { return !Id.Equals(Guid.Empty); } }

		/// <summary>
		/// Opens its own ConnectionService only for the default lookup and disposes it at once.
		/// </summary>
		public ConnectionPointer()
		{
			using (var rbs = new ConnectionService())
			{
				SetToDefaultConneciton(rbs);
			}
		}

		public ConnectionPointer(IConnectionService connectionService)
		{
			SetToDefaultConneciton(connectionService);
		}

		public ConnectionPointer(Guid id)
		{
			Id = id;
		}

		public ConnectionPointer(T connection)
		{
			Id = connection.Id;
		}

		public T GetConnection(IConnectionService connectionService)
		{
			T connection = null;
			if (IsConnectionSet)
			{
				var result = connectionService.GetConnection(Id);
				// A stored connection of another type yields null rather than an exception.
				if (result is T)
				{ 
					connection = result as T;
				}
			}
			else
			{
				// The primary context connection wins when both match T.
				if (RunTime.ActiveWorkflow?.PrimaryContextConnection is T primaryWorkflow)
				{
					connection = primaryWorkflow;
				}
				else if (RunTime.ActiveWorkflow?.SecondaryContextConnection is T secondaryWorkflow)
				{
					connection = secondaryWorkflow;
				}
			}

			return connection;
		}

		private void SetToDefaultConneciton(IConnectionService connectionService)
		{
			Guid? connectionId = connectionService.GetDefaultConnectionId<T>();
			if (connectionId != null)
			{
				Id = (Guid)connectionId;
			}
		}

		/// <summary>
		/// Returns an empty string when unset, unresolved or of another type. It opens a fresh
		/// ConnectionService on every call and does not use the workflow fallback.
		/// </summary>
		public override string ToString()
		{
			string result = string.Empty;
			if (IsConnectionSet)
			{
				using (var connectionService = new ConnectionService())
				{
					var c = GetConnection(connectionService);
					if (c != null)
					{
						result = c.Title;
					}
				}
			}
			return result;
		}
	}
}
