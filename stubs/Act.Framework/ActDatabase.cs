// Stand-in for the Act! CRM database behind the Act! framework: a small file-backed store. One
// Act! database is one folder (the connection's Company, a full path or a path relative to the
// current folder; a ".pad" file name stands for the folder of the same name beside it). The folder
// holds database.xml: the users (name, password), the custom field definitions and the records of
// every kind (contact, company, group, opportunity, product, opportunityproduct, activity, note,
// history), each with its field values (by real name, "TBL_CONTACT.FULLNAME") and its links to
// other records. Every saved change is written back to the file at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Act.Framework
{
    /// <summary>One stored record: its kind, id, field values and links (link name to record ids).</summary>
    public partial class ActRecord
    {
        public ActRecord(string kind, Guid id)
        {
            Kind = kind;
            Id = id;
            Fields = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            Links = new Dictionary<string, List<Guid>>(StringComparer.OrdinalIgnoreCase);
        }

        public string Kind { get; private set; }
        public Guid Id { get; private set; }
        public Dictionary<string, object> Fields { get; private set; }
        public Dictionary<string, List<Guid>> Links { get; private set; }

        public object this[string realName]
        {
            get { object value; return Fields.TryGetValue(realName, out value) ? value : null; }
            set { if (value == null) Fields.Remove(realName); else Fields[realName] = value; }
        }

        public List<Guid> GetLinks(string name)
        {
            List<Guid> ids;
            if (!Links.TryGetValue(name, out ids))
            {
                ids = new List<Guid>();
                Links[name] = ids;
            }
            return ids;
        }

        public ActRecord Clone()
        {
            ActRecord copy = new ActRecord(Kind, Id);
            foreach (var field in Fields) copy.Fields[field.Key] = field.Value;
            foreach (var link in Links) copy.Links[link.Key] = new List<Guid>(link.Value);
            return copy;
        }
    }

    /// <summary>An Act! user: the logon name, its password and the display name.</summary>
    public partial class ActUserRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>A custom field added to a record kind (table and column, display name, value type).</summary>
    public partial class ActFieldDefinition
    {
        public string Kind { get; set; }
        public string Table { get; set; }
        public string Column { get; set; }
        public string DisplayName { get; set; }
        public Type Type { get; set; }
    }

    /// <summary>The file-backed Act! database in one folder.</summary>
    public partial class ActDatabase
    {
        public const string FileName = "database.xml";

        private readonly Dictionary<string, List<ActRecord>> _records = new Dictionary<string, List<ActRecord>>(StringComparer.OrdinalIgnoreCase);

        public ActDatabase(string folder)
        {
            Folder = folder;
            Users = new List<ActUserRecord>();
            CustomFields = new List<ActFieldDefinition>();
        }

        public string Folder { get; private set; }
        public string FilePath { get { return Path.Combine(Folder, FileName); } }
        public List<ActUserRecord> Users { get; private set; }
        public List<ActFieldDefinition> CustomFields { get; private set; }

        /// <summary>The folder that a connection's host and company name.</summary>
        public static string ResolveFolder(string host, string company)
        {
            if (string.IsNullOrEmpty(company))
                throw new ArgumentException("No Act! database has been named.");

            string folder = company;
            if (folder.EndsWith(".pad", StringComparison.OrdinalIgnoreCase))
                folder = folder.Substring(0, folder.Length - 4);

            return Path.GetFullPath(folder);
        }

        public static bool Exists(string folder)
        {
            return File.Exists(Path.Combine(folder, FileName));
        }

        /// <summary>Creates (or empties) a database in the folder with one user.</summary>
        public static ActDatabase Create(string folder, string userName, string password)
        {
            Directory.CreateDirectory(folder);
            ActDatabase database = new ActDatabase(folder);
            database.AddUser(userName, password, userName);
            database.Save();
            return database;
        }

        public static ActDatabase Open(string folder)
        {
            if (!Exists(folder))
                throw new FileNotFoundException($"The Act! database '{folder}' could not be found.");

            ActDatabase database = new ActDatabase(folder);
            database.Load();
            return database;
        }

        public ActUserRecord AddUser(string name, string password, string displayName)
        {
            ActUserRecord user = new ActUserRecord { Id = Guid.NewGuid(), Name = name, Password = password ?? string.Empty, DisplayName = displayName ?? name };
            Users.Add(user);
            return user;
        }

        public ActFieldDefinition AddCustomField(string kind, string column, string displayName, Type type)
        {
            ActFieldDefinition field = new ActFieldDefinition { Kind = kind, Table = ActSchema.TableOf(kind), Column = column.ToUpperInvariant(), DisplayName = displayName, Type = type ?? typeof(string) };
            CustomFields.Add(field);
            return field;
        }

        public ActUserRecord FindUser(string name)
        {
            return Users.FirstOrDefault(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public ActUserRecord FindUser(Guid id)
        {
            return Users.FirstOrDefault(u => u.Id == id);
        }

        /// <summary>The stored records of a kind (the stored objects themselves; clone before changing).</summary>
        public List<ActRecord> Records(string kind)
        {
            List<ActRecord> list;
            if (!_records.TryGetValue(kind, out list))
            {
                list = new List<ActRecord>();
                _records[kind] = list;
            }
            return list;
        }

        public ActRecord Find(string kind, Guid id)
        {
            return Records(kind).FirstOrDefault(r => r.Id == id);
        }

        /// <summary>Stores a copy of the record (insert or replace) and writes the file.</summary>
        public void Put(ActRecord record)
        {
            List<ActRecord> list = Records(record.Kind);
            int index = list.FindIndex(r => r.Id == record.Id);
            if (index >= 0) list[index] = record.Clone();
            else list.Add(record.Clone());
            Save();
        }

        public void Remove(string kind, Guid id)
        {
            Records(kind).RemoveAll(r => r.Id == id);
            // Links to the removed record go with it.
            foreach (List<ActRecord> list in _records.Values)
                foreach (ActRecord record in list)
                    foreach (List<Guid> ids in record.Links.Values)
                        ids.Remove(id);
            Save();
        }

        #region File
        public void Load()
        {
            XDocument document = XDocument.Load(FilePath);
            XElement root = document.Root;

            Users.Clear();
            foreach (XElement user in root.Elements("User"))
                Users.Add(new ActUserRecord { Id = Guid.Parse((string)user.Attribute("id")), Name = (string)user.Attribute("name"), Password = (string)user.Attribute("password") ?? string.Empty, DisplayName = (string)user.Attribute("displayName") });

            CustomFields.Clear();
            foreach (XElement field in root.Elements("CustomField"))
                CustomFields.Add(new ActFieldDefinition { Kind = (string)field.Attribute("kind"), Table = (string)field.Attribute("table"), Column = (string)field.Attribute("column"), DisplayName = (string)field.Attribute("displayName"), Type = Type.GetType((string)field.Attribute("type")) ?? typeof(string) });

            _records.Clear();
            foreach (XElement element in root.Elements("Record"))
            {
                ActRecord record = new ActRecord((string)element.Attribute("kind"), Guid.Parse((string)element.Attribute("id")));
                foreach (XElement field in element.Elements("Field"))
                    record.Fields[(string)field.Attribute("name")] = ParseValue((string)field.Attribute("type"), field.Value);
                foreach (XElement link in element.Elements("Link"))
                    record.GetLinks((string)link.Attribute("name")).Add(Guid.Parse(link.Value));
                Records(record.Kind).Add(record);
            }
        }

        public void Save()
        {
            XElement root = new XElement("ActDatabase");
            foreach (ActUserRecord user in Users)
                root.Add(new XElement("User", new XAttribute("id", user.Id), new XAttribute("name", user.Name ?? string.Empty), new XAttribute("password", user.Password ?? string.Empty), new XAttribute("displayName", user.DisplayName ?? string.Empty)));
            foreach (ActFieldDefinition field in CustomFields)
                root.Add(new XElement("CustomField", new XAttribute("kind", field.Kind), new XAttribute("table", field.Table), new XAttribute("column", field.Column), new XAttribute("displayName", field.DisplayName ?? field.Column), new XAttribute("type", field.Type.FullName)));
            foreach (List<ActRecord> list in _records.Values)
            {
                foreach (ActRecord record in list)
                {
                    XElement element = new XElement("Record", new XAttribute("kind", record.Kind), new XAttribute("id", record.Id));
                    foreach (var field in record.Fields)
                        element.Add(new XElement("Field", new XAttribute("name", field.Key), new XAttribute("type", field.Value.GetType().FullName), FormatValue(field.Value)));
                    foreach (var link in record.Links)
                        foreach (Guid id in link.Value)
                            element.Add(new XElement("Link", new XAttribute("name", link.Key), id));
                    root.Add(element);
                }
            }
            new XDocument(root).Save(FilePath);
        }

        private static string FormatValue(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object ParseValue(string typeName, string text)
        {
            Type type = Type.GetType(typeName) ?? typeof(ActDatabase).Assembly.GetType(typeName) ?? typeof(string);
            if (type == typeof(string)) return text;
            if (type == typeof(Guid)) return Guid.Parse(text);
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
