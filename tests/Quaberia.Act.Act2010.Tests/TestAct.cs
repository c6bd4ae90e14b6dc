using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Act.Framework;
using Quaberia.Core.Connections;
using Quaberia.Tests.Shared;

namespace Quaberia.Act.Act2010.Tests
{
    /// <summary>
    /// A stand-in Act! database per test (one user, Chris / secret), the saved connection to it, and
    /// the input and output files of the tasks.
    /// </summary>
    public static class TestAct
    {
        public const string User = "Chris";
        public const string Password = "secret";

        /// <summary>Creates a new database folder with its user; the test seeds it through the returned store.</summary>
        public static ActDatabase NewDatabase(string name)
        {
            WorkflowHost.InitDatabases(truth: true);
            return ActDatabase.Create(Path.Combine(WorkflowHost.NewFolder("act-" + name), "Demo"), User, Password);
        }

        /// <summary>Saves a connection to the database (with the given password) and points at it.</summary>
        public static ConnectionPointer<ActConnection> Connection(ActDatabase database, string password = Password)
        {
            var connection = new ActConnection { Username = User, Password = password, Company = database.Folder };
            using (var service = new ConnectionService())
            {
                connection.Title = "Act " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return new ConnectionPointer<ActConnection>(connection);
        }

        /// <summary>Adds a record to the database as Act! would hold it.</summary>
        public static ActRecord Seed(ActDatabase database, string kind, params (string Field, object Value)[] fields)
        {
            var record = new ActRecord(kind, Guid.NewGuid());
            record[ActSchema.TableOf(kind) + ".EDITDATE"] = DateTime.Now;
            foreach (var (field, value) in fields)
                record[ActSchema.TableOf(kind) + "." + field] = value;
            database.Put(record);
            return record;
        }

        /// <summary>The records of a kind as the database file now holds them.</summary>
        public static List<ActRecord> Stored(ActDatabase database, string kind)
        {
            return ActDatabase.Open(database.Folder).Records(kind);
        }

        /// <summary>Saves the task as a workflow and runs it; the run's log is also kept in the working directory.</summary>
        public static MemoryLog Run(string name, Quaberia.Core.Task task)
        {
            var (workflow, log) = WorkflowHost.SaveAndRun(name, null, task);
            File.WriteAllText(Path.Combine(WorkflowHost.Init(), name + ".log"), log.All);
            return log;
        }

        /// <summary>Writes the records as the XML input file of an import (under the task's root element) and gives its folder.</summary>
        public static string Input<T>(string name, string root, params T[] records)
        {
            string folder = WorkflowHost.NewFolder(name);
            using (var stream = File.Create(Path.Combine(folder, "input.xml")))
                new XmlSerializer(typeof(List<T>), new XmlRootAttribute(root)).Serialize(stream, records.ToList());
            return folder;
        }

        public static List<T> Output<T>(string file, string root)
        {
            using (var stream = File.OpenRead(file))
                return (List<T>)new XmlSerializer(typeof(List<T>), new XmlRootAttribute(root)).Deserialize(stream);
        }
    }
}
