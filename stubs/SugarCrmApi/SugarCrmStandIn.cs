// Stands in for a SugarCRM instance's SOAP service (service/v4_1/soap.php), for the operations the
// Sugar CRM connector calls: login (the user's name and the MD5 hash of the password, or the plain
// password where SugarIdentity is on; a wrong login gets no result), seamless_login and logout of
// the sessions it issues, which expire after an idle time; get_module_fields, get_entry_list and
// get_entries_count with their where and order by clauses, get_entry, set_entry (checks each
// module's required fields), set_relationship and get_relationships over the Accounts and Contacts
// modules, and get_available_modules. It keeps the records and relationships in its store and
// answers from them; an unknown session, module or column is answered with a SOAP fault. It reads
// the operations as the client sends them and answers in the same form.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using ApiStandIn;
using Newtonsoft.Json.Linq;

namespace SugarCrmApi
{
    public class SugarCrmStandIn : StandInServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Sugar = "http://www.sugarcrm.com/sugarcrm";

        /// <summary>A module: its table, fields, required fields and link fields (link name, relationship, related module).</summary>
        private class Module
        {
            public string Table;
            public string[] Fields;
            public string[] Required;
            public Dictionary<string, Tuple<string, string>> Links;
        }

        private static readonly Dictionary<string, Module> Modules = new Dictionary<string, Module>
        {
            ["Accounts"] = new Module
            {
                Table = "accounts",
                Fields = new[] { "id", "name", "industry", "phone_office", "billing_address_city", "email1", "account_code_c", "date_entered", "date_modified", "deleted" },
                Required = new[] { "name" },
                Links = new Dictionary<string, Tuple<string, string>> { ["contacts"] = Tuple.Create("accounts_contacts", "Contacts") }
            },
            ["Contacts"] = new Module
            {
                Table = "contacts",
                Fields = new[] { "id", "first_name", "last_name", "email1", "phone_work", "title", "date_entered", "date_modified", "deleted" },
                Required = new[] { "last_name" },
                Links = new Dictionary<string, Tuple<string, string>> { ["accounts"] = Tuple.Create("accounts_contacts", "Accounts") }
            }
        };

        private readonly Dictionary<string, DateTime> _sessions = new Dictionary<string, DateTime>();

        public string UserName { get; }
        public string Password { get; }

        /// <summary>Whether the instance signs in through SugarIdentity, which takes the plain password.</summary>
        public bool SugarIdentity { get; }

        /// <summary>How long a session stays valid after its last use.</summary>
        public TimeSpan SessionLifetime { get; set; } = TimeSpan.FromMinutes(30);

        public SugarCrmStandIn(string userName, string password, bool sugarIdentity = false)
        {
            UserName = userName;
            Password = password;
            SugarIdentity = sugarIdentity;
            Route("POST", "/service/v4_1/soap.php", Operation);
            Start();
        }

        /// <summary>The URL of the instance as the connection takes it, without a trailing slash.</summary>
        public string InstanceUrl => Url.TrimEnd('/');

        /// <summary>Empties the modules, forgets the sessions and the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (_sessions) _sessions.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Lets every session issued so far expire, as idle sessions do.</summary>
        public void ExpireSessions()
        {
            lock (_sessions)
            {
                foreach (var session in _sessions.Keys.ToList()) _sessions[session] = DateTime.MinValue;
            }
        }

        /// <summary>Adds a record to a module, as if a user had entered it.</summary>
        public JObject Add(string module, object fields)
        {
            var record = JObject.FromObject(fields);
            record["id"] = record["id"] ?? Guid.NewGuid().ToString();
            record["deleted"] = record["deleted"] ?? "0";
            record["date_entered"] = record["date_modified"] = JsonStore.Now();
            Store[module].Add(record);
            return record;
        }

        /// <summary>The records of a module related through the link field to the record of that id.</summary>
        public IEnumerable<JObject> Related(string module, string id, string link)
        {
            var relationship = Modules[module].Links[link];
            var side = module == "Accounts" ? "account_id" : "contact_id";
            var other = module == "Accounts" ? "contact_id" : "account_id";
            return Store[relationship.Item1].Where(r => (string)r[side] == id).Select(r => Find(relationship.Item2, (string)r[other])).Where(r => r != null);
        }

        public JObject Find(string module, string id) => Store[module].FirstOrDefault(r => (string)r["id"] == id);

        private StandInResponse Operation(StandInRequest request)
        {
            XElement call;
            try
            {
                call = XDocument.Parse(request.Text).Root.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
            }
            catch (Exception)
            {
                return Fault("Client", "The request is not a SOAP message.");
            }
            var name = call.Name.LocalName;
            try
            {
                var result = Answer(name, call);
                return Envelope(new XElement(Sugar + (name + "Response"), result));
            }
            catch (SoapFault fault)
            {
                return Fault(fault.Code, fault.Message);
            }
            catch (FormatException ex)
            {
                return Fault("Server", ex.Message);
            }
        }

        private object Answer(string operation, XElement call)
        {
            switch (operation)
            {
                case "login":
                    return Login(call.Elements().First(e => e.Name.LocalName == "user_auth"));
                case "seamless_login":
                    return Return(SessionIsValid(Value(call, "session")) ? 1 : 0);
                case "logout":
                    lock (_sessions) _sessions.Remove(Value(call, "session"));
                    return null;
            }
            CheckSession(Value(call, "session"));
            switch (operation)
            {
                case "get_available_modules":
                    return Return(E("modules", Modules.Keys.Select(m => E("module_list_entry", E("module_key", m)))));
                case "get_module_fields":
                    return ModuleFields(Value(call, "module_name"), Values(call, "fields"));
                case "get_entry_list":
                    return EntryList(call);
                case "get_entries_count":
                    return Return(E("result_count", Select(Value(call, "module_name"), Value(call, "query"), Value(call, "deleted") == "1").Count()));
                case "get_entry":
                    return Entry(Value(call, "module_name"), Value(call, "id"), Values(call, "select_fields"));
                case "set_entry":
                    return SetEntry(Value(call, "module_name"), call);
                case "set_relationship":
                    return SetRelationship(Value(call, "module_name"), Value(call, "module_id"), Value(call, "link_field_name"), Values(call, "related_ids"), Value(call, "delete") == "1");
                case "get_relationships":
                    return Relationships(call);
                default:
                    throw new SoapFault("Client", $"The operation '{operation}' is not served.");
            }
        }

        private XElement Login(XElement userAuth)
        {
            var password = SugarIdentity ? Password : Md5(Password);
            if (Value(userAuth, "user_name") != UserName || Value(userAuth, "password") != password)
            {
                // A refused login answers without a result.
                return null;
            }
            var session = Guid.NewGuid().ToString("N");
            lock (_sessions) _sessions[session] = DateTime.UtcNow.Add(SessionLifetime);
            Store.Add("logins", new JObject { ["session"] = session, ["user_name"] = UserName });
            return Return(E("id", session), E("module_name", "Users"), NameValues(new Dictionary<string, string> { ["user_id"] = "1", ["user_name"] = UserName }));
        }

        private bool SessionIsValid(string session)
        {
            lock (_sessions)
            {
                if (session == null || !_sessions.TryGetValue(session, out var expires) || expires < DateTime.UtcNow) return false;
                _sessions[session] = DateTime.UtcNow.Add(SessionLifetime);
                return true;
            }
        }

        private void CheckSession(string session)
        {
            if (!SessionIsValid(session)) throw new SoapFault("Client", "Invalid Session ID");
        }

        private static Module ModuleOf(string name)
        {
            if (name == null || !Modules.TryGetValue(name, out var module)) throw new SoapFault("Client", $"Module Does Not Exist: {name}");
            return module;
        }

        private XElement ModuleFields(string name, string[] fields)
        {
            var module = ModuleOf(name);
            return Return(E("module_name", name), E("table_name", module.Table),
                E("module_fields", module.Fields.Where(f => fields.Length == 0 || fields.Contains(f)).Select(f => E("field", E("name", f)))),
                E("link_fields", module.Links.Where(l => fields.Length == 0 || fields.Contains(l.Key)).Select(l => E("link_field", E("name", l.Key), E("module", l.Value.Item2)))));
        }

        /// <summary>The field a column of a clause names: name, or table.name for the module's own table.</summary>
        private static string Column(Module module, string column)
        {
            var parts = column.Split('.');
            var field = parts[parts.Length - 1];
            if (parts.Length > 2 || parts.Length == 2 && parts[0] != module.Table || !module.Fields.Contains(field))
            {
                throw new FormatException($"Unknown column '{column}' in 'where clause'");
            }
            return field;
        }

        private IEnumerable<JObject> Select(string name, string query, bool deleted, IEnumerable<JObject> records = null)
        {
            var module = ModuleOf(name);
            var where = SqlWhere.Parse(query, c => Column(module, c));
            return (records ?? Store[name]).Where(r => (deleted || (string)r["deleted"] != "1") && where(f => (string)r[f])).ToList();
        }

        private XElement EntryList(XElement call)
        {
            var name = Value(call, "module_name");
            var module = ModuleOf(name);
            var matching = Select(name, Value(call, "query"), Value(call, "deleted") == "1");
            var ordered = SqlWhere.Order(matching, Value(call, "order_by"), (c, r) => (string)r[Column(module, c)]).ToList();
            var offset = int.Parse(Value(call, "offset") ?? "0");
            var max = int.Parse(Value(call, "max_results") ?? "0");
            var page = ordered.Skip(offset).Take(max > 0 ? max : ordered.Count).ToList();
            var fields = Values(call, "select_fields");
            return Return(E("result_count", page.Count), E("total_count", ordered.Count), E("next_offset", offset + page.Count),
                E("entry_list", page.Select(r => EntryValue(name, r, fields))));
        }

        private XElement Entry(string name, string id, string[] fields)
        {
            ModuleOf(name);
            var record = Find(name, id);
            if (record == null || (string)record["deleted"] == "1")
            {
                // No record of that id: the entry carries a warning in place of its fields.
                return Return(E("entry_list", E("entry_value", E("id", id), E("module_name", name),
                    NameValues(new Dictionary<string, string> { ["warning"] = $"Access to this object is denied since it has been deleted or does not exist" }))));
            }
            return Return(E("entry_list", EntryValue(name, record, fields)));
        }

        private XElement EntryValue(string name, JObject record, string[] fields)
        {
            var module = Modules[name];
            var selected = (fields.Length == 0 ? module.Fields : fields.Where(module.Fields.Contains)).ToList();
            return E("entry_value", E("id", (string)record["id"]), E("module_name", name), NameValues(selected.ToDictionary(f => f, f => (string)record[f] ?? "")));
        }

        private XElement SetEntry(string name, XElement call)
        {
            var module = ModuleOf(name);
            var values = call.Elements().First(e => e.Name.LocalName == "name_value_list").Elements()
                .ToDictionary(nv => Value(nv, "name"), nv => Value(nv, "value") ?? "");
            values.TryGetValue("id", out var id);
            var record = id == null ? null : Find(name, id);
            foreach (var required in module.Required)
            {
                var value = values.TryGetValue(required, out var v) ? v : (string)record?[required];
                if (string.IsNullOrWhiteSpace(value)) throw new SoapFault("Client", $"The {name} record has no value for the required field '{required}'.");
            }
            if (record == null)
            {
                record = Add(name, new JObject { ["id"] = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id });
            }
            // Fields the module does not have are left out, as the service does.
            foreach (var value in values.Where(v => module.Fields.Contains(v.Key) && v.Key != "id" && v.Key != "deleted"))
            {
                record[value.Key] = value.Value;
            }
            record["date_modified"] = JsonStore.Now();
            return Return(E("id", (string)record["id"]), E("entry_list", NameValues(values)));
        }

        private XElement SetRelationship(string name, string id, string link, string[] relatedIds, bool delete)
        {
            var module = ModuleOf(name);
            if (!module.Links.TryGetValue(link, out var relationship)) throw new SoapFault("Client", $"The link field '{link}' does not exist in the {name} module.");
            int created = 0, failed = 0, deleted = 0;
            foreach (var relatedId in relatedIds)
            {
                if (Find(name, id) == null || Find(relationship.Item2, relatedId) == null)
                {
                    failed++;
                    continue;
                }
                var accountId = name == "Accounts" ? id : relatedId;
                var contactId = name == "Accounts" ? relatedId : id;
                var existing = Store[relationship.Item1].FirstOrDefault(r => (string)r["account_id"] == accountId && (string)r["contact_id"] == contactId);
                if (delete)
                {
                    if (existing != null && Store[relationship.Item1].Remove(existing)) deleted++;
                }
                else if (existing == null)
                {
                    Store.Add(relationship.Item1, new JObject { ["account_id"] = accountId, ["contact_id"] = contactId });
                    created++;
                }
            }
            return Return(E("created", created), E("failed", failed), E("deleted", deleted));
        }

        private XElement Relationships(XElement call)
        {
            var name = Value(call, "module_name");
            var link = Value(call, "link_field_name");
            if (!ModuleOf(name).Links.TryGetValue(link, out var relationship)) throw new SoapFault("Client", $"The link field '{link}' does not exist in the {name} module.");
            var related = Select(relationship.Item2, Value(call, "related_module_query"), Value(call, "deleted") == "1", Related(name, Value(call, "module_id"), link));
            var fields = Values(call, "related_fields");
            return Return(E("entry_list", related.Select(r => EntryValue(relationship.Item2, r, fields))));
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        private static XElement E(string name, params object[] content) => new XElement(Sugar + name, content);

        private static XElement Return(params object[] content) => E("return", content);

        private static XElement NameValues(IDictionary<string, string> values) =>
            E("name_value_list", values.Select(v => E("name_value", E("name", v.Key), E("value", v.Value))));

        /// <summary>The text of the child of that name (whatever its namespace), or null.</summary>
        private static string Value(XElement parent, string name)
        {
            var element = parent.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return element == null || element.Attributes().Any(a => a.Name.LocalName == "nil" && a.Value == "true") ? null : element.Value;
        }

        /// <summary>The items of the array child of that name; none where it is missing.</summary>
        private static string[] Values(XElement parent, string name) =>
            parent.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Elements().Select(e => e.Value).ToArray() ?? new string[0];

        private static StandInResponse Envelope(XElement body, int status = 200)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body));
            return new StandInResponse { Status = status, Content = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting)), ContentType = "text/xml; charset=utf-8" };
        }

        private static StandInResponse Fault(string code, string message) =>
            Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "s:" + code), new XElement("faultstring", message)), 500);

        private class SoapFault : Exception
        {
            public string Code { get; }

            public SoapFault(string code, string message) : base(message)
            {
                Code = code;
            }
        }
    }
}
