// Shared by the tests of the Act! parts (Quaberia.WeltaFen.Act2016, Quaberia.WeltaFen.Act2015,
// Quaberia.WeltaFen.SageAct2009; linked into their test projects): a stand-in Act! database with its
// user, the records another Act! user would have entered, and the files of the tasks.
using System;
using System.IO;
using System.Xml.Serialization;
using Act.Framework;
using Act.Framework.Entities;
using Quaberia.Tests.Shared;
using WeltaFen.Objects;

namespace Quaberia.Tests.ActStandIn
{
    public static class ActTestDatabase
    {
        public const string User = "Chris";
        public const string Password = "secret";

        /// <summary>A new, empty Act! database (a folder) with one user.</summary>
        public static string Create(string name)
        {
            WorkflowHost.InitDatabases(truth: true);
            string folder = Path.Combine(WorkflowHost.NewFolder(name), "ACTDB");
            ActDatabase.Create(folder, User, Password);
            return folder;
        }

        /// <summary>Adds a sales process with one stage (and its probability) to the database.</summary>
        public static void AddStage(string folder, string process, string stage, int probability)
        {
            var database = ActDatabase.Open(folder);
            var processRecord = new ActRecord("process", Guid.NewGuid());
            processRecord["TBL_PROCESS.NAME"] = process;
            database.Put(processRecord);
            var stageRecord = new ActRecord("stage", Guid.NewGuid());
            stageRecord["TBL_STAGE.NAME"] = stage;
            stageRecord["TBL_STAGE.PROCESSID"] = processRecord.Id;
            stageRecord["TBL_STAGE.PROBABILITY"] = probability;
            database.Put(stageRecord);
        }

        /// <summary>Adds a custom field (text) to a record kind of the database.</summary>
        public static void AddCustomField(string folder, string kind, string column, string displayName)
        {
            var database = ActDatabase.Open(folder);
            database.AddCustomField(kind, column, displayName, typeof(string));
            database.Save();
        }

        public static ActFramework LogOn(string folder)
        {
            var framework = new ActFramework();
            framework.LogOn(User, Password, ".", folder);
            return framework;
        }

        /// <summary>Sets the fields (real names) of the entity and saves it.</summary>
        public static T Save<T>(T entity, params (string Field, object Value)[] fields) where T : Entity
        {
            foreach (var field in fields)
            {
                entity.Record[field.Field] = field.Value;
            }
            entity.Update();
            return entity;
        }

        /// <summary>Writes the company document as the XML input file of an import.</summary>
        public static string Input(string name, Company company)
        {
            string file = Path.Combine(WorkflowHost.NewFolder(name), name + ".xml");
            using (var stream = File.Create(file))
            {
                new XmlSerializer(typeof(Company)).Serialize(stream, company);
            }
            return file;
        }

        public static Company Output(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                return (Company)new XmlSerializer(typeof(Company)).Deserialize(stream);
            }
        }

        /// <summary>Saves the tasks as a workflow and runs it; the log is also kept beside the workflows.</summary>
        public static (Quaberia.Core.Workflow Workflow, MemoryLog Log) Run(string name, params Quaberia.Core.Task[] tasks)
        {
            var run = WorkflowHost.SaveAndRun(name, null, tasks);
            File.WriteAllText(Path.Combine(WorkflowHost.Init(), name + ".log"), run.Log.All);
            return run;
        }
    }
}
