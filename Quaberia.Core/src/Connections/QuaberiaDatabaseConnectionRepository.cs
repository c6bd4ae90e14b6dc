/*
 * An Entity Framework repository for stored connection records in ConnectionTable. Reads use
 * AsNoTracking, so the records returned are detached, and edits to them reach the database only
 * through UpdateConnection. The insert, delete and update methods only stage changes on the
 * context and call no save themselves.
 */
using System.Linq;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using Quaberia.Core.Database;
using Quaberia.Core.Log;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Connections
{
    public class QuaberiaDatabaseConnectionRepository : BaseDatabaseRepository<QuaberiaDatabase>, IConnectionRepository
    {
        public QuaberiaDatabaseConnectionRepository(QuaberiaDatabase context) 
            : base(context)
        {
        }

        public SerializedConnection GetConnectionById(string id)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.Id == id).FirstOrDefault();
        }

        public SerializedConnection GetConnectionByNameAndType(string name, string type)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.Title == name && con.Type == type).FirstOrDefault();
        }

        /// <summary>
        /// This and the other IEnumerable results are deferred queries that run when enumerated, so
        /// the context must still be alive at that point.
        /// </summary>
        public IEnumerable<SerializedConnection> GetAllConnections()
        {
            return Context.ConnectionTable.AsNoTracking().Select(con => con);
        }

        public IEnumerable<SerializedConnection> GetConnectionsByType(IEnumerable<string> types)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => types.Contains(con.Type));
        }

        public IEnumerable<SerializedConnection> GetConnectionsByName(string name)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.Title == name);
        }

        /// <summary>
        /// Returns the first of possibly several default records for the type, or null if there are
        /// none; GetDefaultConnections returns all of them.
        /// </summary>
        public SerializedConnection GetDefaultConnection(string type)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.Type == type && con.IsDefault == true).FirstOrDefault();
        }

        public IEnumerable<SerializedConnection> GetDefaultConnections(string type)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.IsDefault == true && con.Type == type);
        }

        public IEnumerable<string> GetConnectionIdsByType(string type)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.Type == type).Select(con => con.Id);
        }

        public void InsertConnection(SerializedConnection connection)
        {
            Context.ConnectionTable.Add(connection);
        }

        /// <summary>
        /// Looks the record up by Id with tracking, so Remove acts on an entity attached to this
        /// context. An unknown Id does nothing.
        /// </summary>
        public void DeleteConnection(SerializedConnection connection)
        {
            var foundConnection = Context.ConnectionTable.FirstOrDefault(o => o.Id == connection.Id);
            if (foundConnection != null)
            {
                Context.ConnectionTable.Remove(foundConnection);
            }
        }

        public void UpdateConnection(SerializedConnection connection)
        {
            // AddOrUpdate inserts the record or overwrites the stored one that has the same key.
            Context.Set<SerializedConnection>().AddOrUpdate(connection);
        }

        public SerializedConnection GetRemoteConnection(string type)
        {
            return Context.ConnectionTable.AsNoTracking().Where(con => con.IsRemote == true && con.Type == type).FirstOrDefault();
        }
    }
}
