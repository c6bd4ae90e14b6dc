using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using NavApi;
using Newtonsoft.Json.Linq;
using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Nav.ServiceReferenceRef;
using Quaberia.Tests.Shared;

namespace Quaberia.Microsoft.Nav.Tests
{
    /// <summary>
    /// The NAV stand-in with its company, user and the pages' field lists (the order the page
    /// records' XML takes), the working directory with its database and truth store, and
    /// workflows that carry the NAV settings as the program's variables.
    /// </summary>
    public static class NavServer
    {
        static NavStandIn _nav;

        public static NavStandIn Start()
        {
            if (_nav == null)
            {
                WorkflowHost.InitDatabases(truth: true);
                var fields = new Dictionary<string, string[]>();
                foreach (var type in new[] { typeof(Customers), typeof(Items), typeof(SalesPrices), typeof(SalesOrders), typeof(Sales_Order_Line) })
                {
                    fields[type.Name] = type.GetProperties()
                        .Select(p => new { p.Name, Order = p.GetCustomAttributes<XmlElementAttribute>().Select(a => a.Order).Concat(p.GetCustomAttributes<XmlArrayAttribute>().Select(a => a.Order)).DefaultIfEmpty(-1).First() })
                        .Where(p => p.Order >= 0).OrderBy(p => p.Order).Select(p => p.Name).ToArray();
                }
                _nav = new NavStandIn("CRONUS UK Ltd.", "NAVUSER", "nav-pass", fields);
            }
            _nav.Reset();
            return _nav;
        }

        /// <summary>Saves the task in a workflow whose variables hold the NAV settings, and runs it.</summary>
        public static (Workflow Workflow, MemoryLog Log) Run(string name, Task task, string password = "nav-pass")
        {
            var workflow = new Workflow { Name = name, UseMutex = false };
            workflow.Variables.Add(new Variable(Consts.BASE_URL, _nav.BaseUrl));
            workflow.Variables.Add(new Variable(Consts.NAME, _nav.Company));
            workflow.Variables.Add(new Variable(Consts.USERNAME, "NAVUSER"));
            workflow.Variables.Add(new Variable(Consts.PASSWORD, password, true));
            workflow.Tasks.Add(task);
            WorkflowHost.Init();
            var path = Path.Combine(RunTime.WorkflowDirectory, name + ".wkf");
            SerializeHelper.Serialize(path, workflow);
            return WorkflowHost.Run(path);
        }

        public static QuaberiaObject NewFile(string task, string name, string content = null)
        {
            var path = Path.Combine(WorkflowHost.NewFolder(task), name);
            if (content != null) File.WriteAllText(path, content);
            return new QuaberiaObject(QuaberiaObjectType.FileValue, path);
        }

        /// <summary>A file of page records as the export tasks write them; lines go in as Sales_Order_Line.</summary>
        public static QuaberiaObject InputFile(string task, string type, params JObject[] records)
        {
            XNamespace ns = "urn:microsoft-dynamics-schemas/page/" + type.ToLowerInvariant();
            Func<JObject, IEnumerable<XElement>> fields = null;
            fields = r => r.Properties().Select(p => p.Value is JArray lines
                ? new XElement(ns + p.Name, lines.Select(l => new XElement(ns + "Sales_Order_Line", fields((JObject)l))))
                : new XElement(ns + p.Name, (string)p.Value));
            return NewFile(task, "input.xml", new XElement("ArrayOf" + type, records.Select(r => new XElement(type, fields(r)))).ToString());
        }

        public static XElement[] Records(QuaberiaObject file) => XElement.Load((string)file.Value).Elements().ToArray();

        public static string Value(this XElement record, string field) => (string)record.Elements().FirstOrDefault(e => e.Name.LocalName == field);

        public static string[] Values(QuaberiaObject file, string field) => Records(file).Select(r => r.Value(field)).ToArray();
    }
}
