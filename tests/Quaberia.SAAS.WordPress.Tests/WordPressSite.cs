using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Database;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.Tests.Shared;
using WordPressApi;

namespace Quaberia.SAAS.WordPress.Tests
{
    /// <summary>
    /// A fresh WordPress stand-in site per test, the working directory with its database and truth
    /// store as the program's startup makes them, and the connections a user would save for it.
    /// </summary>
    public static class WordPressSite
    {
        public static WordPressApplicationPasswordConnection Connection, WrongPassword;

        public static WordPressStandIn Start()
        {
            if (RunTime.Truth == null)
            {
                WorkflowHost.InitDatabases(truth: true);
            }
            var site = new WordPressStandIn("admin", "abcd efgh ijkl");
            Connection = Save(new WordPressApplicationPasswordConnection { Url = site.Url, Username = "admin", ApplicationPassword = "abcd efgh ijkl" });
            WrongPassword = Save(new WordPressApplicationPasswordConnection { Url = site.Url, Username = "admin", ApplicationPassword = "guess" });
            return site;
        }

        static T Save<T>(T connection) where T : Connection
        {
            using (var service = new ConnectionService())
            {
                connection.Title = "WordPress " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        /// <summary>Sets the task's connection and its files in a new folder, the input holding the given records.</summary>
        public static T Files<T, TRecord>(T task, string records) where T : WordpressUploadBase<TRecord> where TRecord : BaseWordPressObject, new()
        {
            var folder = WorkflowHost.NewFolder(task.GetType().Name);
            File.WriteAllText(Path.Combine(folder, "input.xml"), $"<{typeof(TRecord).Name}s>{records}</{typeof(TRecord).Name}s>");
            task.ConnectionPointer = new ConnectionPointer<WordPressConnection>(Connection);
            task.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "input.xml"));
            task.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "success.xml"));
            task.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(folder, "fail.xml"));
            return task;
        }

        public static T Output<T>(T task, WordPressConnection connection = null) where T : WordPressBase
        {
            task.ConnectionPointer = new ConnectionPointer<WordPressConnection>(connection ?? Connection);
            var output = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(WorkflowHost.NewFolder(task.GetType().Name), "output.xml"));
            task.GetType().GetProperty("OutputFile").SetValue(task, output);
            return task;
        }

        /// <summary>The records of an XML list file the task wrote.</summary>
        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string path) => path.Split('/').Aggregate(record, (e, name) => e?.Element(name))?.Value;
    }
}
