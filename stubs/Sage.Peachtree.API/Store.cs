// Stands in for the company database of the Sage 50 US accounts program: one SQLite file, company.db,
// in the company's folder (the path the company list names). Each record is a row of the table of its
// kind (Customer, Vendor, InventoryItem, Transaction, ...), keyed by its Guid, with its ID, its class
// and its fields as XML; the application authorisations the company's administrator gave are kept too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Sage.Peachtree.API
{
    /// <summary>Marks a member that is worked out or points back at its owner, and so is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal class NotStoredAttribute : Attribute
    {
    }

    /// <summary>The record store of one company.</summary>
    public class CompanyStore : IDisposable
    {
        public const string FileName = "company.db";

        private readonly SQLiteConnection _db;
        private readonly HashSet<string> _tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public string Folder { get; private set; }

        public CompanyStore(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            _db = new SQLiteConnection("Data Source=" + Path.Combine(folder, FileName) + ";Pooling=False");
            _db.Open();
            Execute("CREATE TABLE IF NOT EXISTS Company (Name TEXT, DatabaseName TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS Authorization (Application TEXT PRIMARY KEY, Result TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS Counter (Name TEXT PRIMARY KEY, Value INTEGER)");
            Execute("CREATE TABLE IF NOT EXISTS Defaults (Data TEXT)");
            Execute("CREATE TABLE IF NOT EXISTS Record (Guid TEXT PRIMARY KEY, TableName TEXT)");
            OdbcTables.Create(this);
        }

        /// <summary>The company's defaults as XML, or null while they are the new company's.</summary>
        internal string Defaults
        {
            get { return Scalar("SELECT Data FROM Defaults") as string; }
            set
            {
                Execute("DELETE FROM Defaults");
                Execute("INSERT INTO Defaults (Data) VALUES (@p0)", value);
            }
        }

        public void Dispose()
        {
            _db.Dispose();
        }

        /// <summary>Creates a company of that name in the folder, as the accounts program's new-company wizard does.</summary>
        public static void Create(string folder, string name)
        {
            using (var store = new CompanyStore(folder))
            {
                store.Execute("DELETE FROM Company");
                store.Execute("INSERT INTO Company (Name, DatabaseName) VALUES (@p0, @p1)", name, new DirectoryInfo(folder).Name);
            }
            CompanyRegistry.Register(folder);
        }

        /// <summary>Records the administrator's answer to an application's request to open the company.</summary>
        public static void Authorize(string folder, string application, AuthorizationResult result)
        {
            using (var store = new CompanyStore(folder))
            {
                store.Execute("INSERT OR REPLACE INTO Authorization (Application, Result) VALUES (@p0, @p1)", application, result.ToString());
            }
        }

        /// <summary>Sets the password that ODBC connections to the company must give (the accounts program's data access password).</summary>
        public static void SetOdbcPassword(string folder, string password)
        {
            File.WriteAllText(Path.Combine(folder, "odbc.pwd"), password);
        }

        /// <summary>Lets in every application that asked to open the company, as the administrator does when the accounts program shows the requests.</summary>
        public static void GrantPending(string folder)
        {
            using (var store = new CompanyStore(folder))
            {
                store.Execute("UPDATE Authorization SET Result = @p0 WHERE Result = @p1", AuthorizationResult.Granted.ToString(), AuthorizationResult.Pending.ToString());
            }
        }

        public string CompanyName
        {
            get { return Scalar("SELECT Name FROM Company") as string; }
        }

        public string DatabaseName
        {
            get { return Scalar("SELECT DatabaseName FROM Company") as string; }
        }

        internal AuthorizationResult Authorization(string application)
        {
            var result = Scalar("SELECT Result FROM Authorization WHERE Application = @p0", application) as string;
            return result == null ? AuthorizationResult.Undefined : (AuthorizationResult)Enum.Parse(typeof(AuthorizationResult), result);
        }

        /// <summary>The next number of a sequence (reference numbers the program gives).</summary>
        internal int Next(string name)
        {
            Execute("INSERT OR IGNORE INTO Counter (Name, Value) VALUES (@p0, 0)", name);
            Execute("UPDATE Counter SET Value = Value + 1 WHERE Name = @p0", name);
            return Convert.ToInt32(Scalar("SELECT Value FROM Counter WHERE Name = @p0", name));
        }

        /// <summary>The table of the records of a kind (named apart from the tables ODBC shows).</summary>
        private string Table(string table)
        {
            if (_tables.Add(table))
            {
                Execute("CREATE TABLE IF NOT EXISTS [Record_" + table + "] (Guid TEXT PRIMARY KEY, ID TEXT, Class TEXT, Data TEXT, LastSavedAt TEXT)");
            }
            return "[Record_" + table + "]";
        }

        /// <summary>Writes a record (adding or replacing it).</summary>
        internal void Save(string table, Entity entity)
        {
            if (entity.RecordNumber == 0)
            {
                entity.RecordNumber = Next("Record:" + table);
            }
            Execute("INSERT OR REPLACE INTO " + Table(table) + " (Guid, ID, Class, Data, LastSavedAt) VALUES (@p0, @p1, @p2, @p3, @p4)",
                entity.Key.Guid.ToString(), entity.StoredId, entity.GetType().Name, Serializer.Write(entity).ToString(SaveOptions.DisableFormatting),
                entity.LastSavedAt.ToString("o", CultureInfo.InvariantCulture));
            Execute("INSERT OR REPLACE INTO Record (Guid, TableName) VALUES (@p0, @p1)", entity.Key.Guid.ToString(), table);
            OdbcTables.Write(this, entity);
        }

        /// <summary>The record of that key, whatever its kind, or null.</summary>
        internal Entity Find(Guid guid)
        {
            var table = Scalar("SELECT TableName FROM Record WHERE Guid = @p0", guid.ToString()) as string;
            return table == null ? null : Load(table, guid, null);
        }

        internal void Delete(string table, Entity entity)
        {
            OdbcTables.Delete(this, entity);
            Guid guid = entity.Key.Guid;
            Execute("DELETE FROM " + Table(table) + " WHERE Guid = @p0", guid.ToString());
        }

        /// <summary>The record of that key, or null.</summary>
        internal Entity Load(string table, Guid guid, Company company)
        {
            return Read("SELECT Class, Data FROM " + Table(table) + " WHERE Guid = @p0", company, guid.ToString()).FirstOrDefault();
        }

        /// <summary>Every record of the table, in ID order.</summary>
        internal List<Entity> All(string table, Company company)
        {
            return Read("SELECT Class, Data FROM " + Table(table) + " ORDER BY ID, rowid", company);
        }

        private List<Entity> Read(string sql, Company company, params object[] values)
        {
            var result = new List<Entity>();
            using (var command = Command(sql, values))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var entity = (Entity)Serializer.Read(typeof(Entity).Assembly.GetType("Sage.Peachtree.API." + reader.GetString(0)), XElement.Parse(reader.GetString(1)));
                    if (company != null) entity.Attach(company);
                    result.Add(entity);
                }
            }
            return result;
        }

        private SQLiteCommand Command(string sql, object[] values)
        {
            var command = new SQLiteCommand(sql, _db);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        internal void Execute(string sql, params object[] values)
        {
            using (var command = Command(sql, values)) command.ExecuteNonQuery();
        }

        private object Scalar(string sql, params object[] values)
        {
            using (var command = Command(sql, values))
            {
                var value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }
    }

    /// <summary>Writes an object's properties as XML and reads them back, members that hold other objects and lists included.</summary>
    internal static class Serializer
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private static IEnumerable<PropertyInfo> Stored(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<NotStoredAttribute>() == null);
        }

        private static bool IsValue(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }

        internal static XElement Write(object value, string name = null)
        {
            var element = new XElement(name ?? "Record", new XAttribute("Class", value.GetType().Name));
            if (value is EntityReference)
            {
                var reference = (EntityReference)value;
                element.Add(new XAttribute("Guid", reference.Guid), new XAttribute("Of", reference.EntityType.Name));
                return element;
            }
            if (value is IEnumerable && !(value is string))
            {
                foreach (var item in (IEnumerable)value)
                {
                    element.Add(item == null ? new XElement("Item") : IsValue(item.GetType()) ? new XElement("Item", Text(item)) : Write(item, "Item"));
                }
                return element;
            }
            foreach (var property in Stored(value.GetType()))
            {
                var member = property.GetValue(value);
                if (member == null)
                {
                    continue;
                }
                element.Add(IsValue(property.PropertyType) || IsValue(member.GetType()) ? new XElement(property.Name, Text(member)) : Write(member, property.Name));
            }
            return element;
        }

        private static string Text(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(Type type, string text)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Guid)) return Guid.Parse(text);
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(object)) return text;
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static Type ClassOf(XElement element, Type declared)
        {
            var name = (string)element.Attribute("Class");
            return name == null ? declared : typeof(Serializer).Assembly.GetType("Sage.Peachtree.API." + name) ?? typeof(Serializer).Assembly.GetTypes().FirstOrDefault(t => t.Name == name) ?? declared;
        }

        internal static object Read(Type type, XElement element)
        {
            if (typeof(EntityReference).IsAssignableFrom(type))
            {
                var of = typeof(Serializer).Assembly.GetType("Sage.Peachtree.API." + (string)element.Attribute("Of"));
                return EntityReference.Create(of, Guid.Parse((string)element.Attribute("Guid")));
            }
            var value = Activator.CreateInstance(ClassOf(element, type), true);
            Fill(value, element);
            return value;
        }

        private static void Fill(object value, XElement element)
        {
            if (value is IList)
            {
                var list = (IList)value;
                list.Clear();
                var itemType = value.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault() ?? typeof(object);
                foreach (var item in element.Elements("Item"))
                {
                    list.Add(item.Attribute("Class") == null ? (item.IsEmpty ? null : Parse(itemType, item.Value)) : Read(itemType, item));
                }
                return;
            }
            foreach (var child in element.Elements())
            {
                var property = value.GetType().GetProperty(child.Name.LocalName, Members);
                if (property == null)
                {
                    continue;
                }
                if (child.Attribute("Class") == null)
                {
                    Set(value, property, Parse(property.PropertyType, child.Value));
                }
                else if (property.GetSetMethod(true) == null || (typeof(IList).IsAssignableFrom(property.PropertyType) && property.GetValue(value) != null))
                {
                    var existing = property.GetValue(value);
                    if (existing != null) Fill(existing, child);
                }
                else
                {
                    Set(value, property, Read(property.PropertyType, child));
                }
            }
        }

        private static void Set(object target, PropertyInfo property, object value)
        {
            var setter = property.GetSetMethod(true);
            if (setter != null)
            {
                setter.Invoke(target, new[] { value });
                return;
            }
            var field = target.GetType().GetField("<" + property.Name + ">k__BackingField", Members);
            if (field == null)
            {
                for (var type = target.GetType().BaseType; type != null && field == null; type = type.BaseType)
                {
                    field = type.GetField("<" + property.Name + ">k__BackingField", Members);
                }
            }
            field?.SetValue(target, value);
        }
    }
}
