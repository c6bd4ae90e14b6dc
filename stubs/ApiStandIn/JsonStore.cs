// Stands in for no library: the in-memory records of a web API stand-in, kept as JSON objects in
// named lists, with the ids and timestamps a server gives them.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public class JsonStore
    {
        private readonly Dictionary<string, List<JObject>> _lists = new Dictionary<string, List<JObject>>();
        private long _lastId;

        public JsonStore(long firstId = 1001)
        {
            _lastId = firstId - 1;
        }

        /// <summary>The list of that name, created empty on first use.</summary>
        public List<JObject> this[string name]
        {
            get
            {
                lock (_lists)
                {
                    if (!_lists.TryGetValue(name, out var list)) _lists[name] = list = new List<JObject>();
                    return list;
                }
            }
        }

        /// <summary>Empties every list; ids go on from where they were.</summary>
        public void Clear()
        {
            lock (_lists) _lists.Clear();
        }

        public long NextId() => System.Threading.Interlocked.Increment(ref _lastId);

        /// <summary>The time as the store writes it, e.g. 2024-03-01T10:15:30Z.</summary>
        public static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");

        /// <summary>Adds a record, giving it an id and created/updated times unless it has them.</summary>
        public JObject Add(string name, JObject record)
        {
            if (record["id"] == null) record["id"] = NextId();
            if (record["created_at"] == null) record["created_at"] = Now();
            if (record["updated_at"] == null) record["updated_at"] = record["created_at"];
            this[name].Add(record);
            return record;
        }

        public JObject Find(string name, long id) => this[name].FirstOrDefault(r => (long?)r["id"] == id);

        /// <summary>Sets each property given (except the id) and the updated time.</summary>
        public JObject Update(JObject record, JObject changes)
        {
            foreach (var property in changes.Properties().Where(p => p.Name != "id"))
            {
                record[property.Name] = property.Value.DeepClone();
            }
            record["updated_at"] = Now();
            return record;
        }
    }
}
