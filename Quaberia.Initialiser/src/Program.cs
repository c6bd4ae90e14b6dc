/*
 * Builds the catalogues of tasks and connection types that the core library reads, by scanning the
 * application folder and all its subfolders for matching DLLs. Main first hooks the resolver list
 * into the app domain's AssemblyResolve event, pre-creates both output files and restarts the log.
 * It then loads each DLL that is not under an Extensions folder and collects concrete ITask
 * classes through GetTasks, plus concrete Connection subclasses. When some types fail to load, the
 * ones that loaded are still used. Finally both lists are sorted and written as XML to the working
 * directory's Data folder.
 */
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Initialiser.AssemblyResolvers;
using Quaberia.Initialiser.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml.Serialization;
using Quaberia.Core.Connections;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using IAssemblyResolver = Quaberia.Initialiser.AssemblyResolvers.IAssemblyResolver;

namespace Quaberia.Initialiser
{
    internal class Program
    {
        #region Private Variables
        #endregion Private Variables

        #region Private Properties

        /// <summary>
        /// Matches file names only, so any Quaberia DLL in any subfolder is scanned unless it sits
        /// under an Extensions folder.
        /// </summary>
        private static string QuaberiaAssemblySearchPattern => "Quaberia.*.dll";

        private static string TaskLibraryFile => Path.Combine(Consts.WorkingDirectory, "Data", Consts.TasksFileName);

        private static string ConnectionTypesFile => Path.Combine(Consts.WorkingDirectory, "Data", Consts.ConnectionTypesName);

        private static DirectoryInfo ApplicationDirectoryInfo => new DirectoryInfo(Consts.ApplicationDirectory);

        /// <summary>
        /// Consulted in list order by AssemblyResolve; the first resolver whose CanResolve accepts
        /// a request decides it.
        /// </summary>
        private static IList<IAssemblyResolver> AssemblyResolvers { get; set; }

        #endregion Private Properties

        #region Entry Point

        private static void Main(string[] args)
        {
            if (AssemblyResolvers == null)
            {
                AssemblyResolvers = new List<IAssemblyResolver>();
            }

            AssemblyResolvers.Add(new Sage50UKReportingAssemblyResolver());

            // Registered before any DLL is loaded, so dependencies missing from the application
            // folder can still be found while GetTypes runs.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;

            var taskInfoEntries = new List<TaskInfo>();
            var baseConnectionType = typeof(Connection);
            var connectionTypes = new ConnectionTypes();

            // pre-create the required files to avoid Access Denied errors
            IOHelper.CreateFile(TaskLibraryFile);
            IOHelper.CreateFile(ConnectionTypesFile);

            LogHelper.LogMessage($"Listing files in {ApplicationDirectoryInfo.FullName}...", clear: true);

            foreach (FileInfo fileInfo in ApplicationDirectoryInfo.GetFiles(QuaberiaAssemblySearchPattern, SearchOption.AllDirectories))
            {
                if (IsQuaberiaExtensionComponent(fileInfo.FullName))
                {
                    LogHelper.LogMessage($"Skipping file {fileInfo.FullName} ({FileVersionInfo.GetVersionInfo(fileInfo.FullName).FileVersion}) as it is part of an extension.");
                    continue;
                }

                LogHelper.LogMessage($"Processing file {fileInfo.FullName} ({FileVersionInfo.GetVersionInfo(fileInfo.FullName).FileVersion})...");

                var name = Path.GetFileNameWithoutExtension(fileInfo.FullName);

                try
                {
                    // Dependencies that the runtime's normal probing cannot find are requested
                    // through the AssemblyResolve handler.
                    Assembly assembly = Assembly.LoadFile(fileInfo.FullName);

                    // A ReflectionTypeLoadException from GetTypes leaves this path before anything
                    // from the assembly is added, and the handler below uses its partial type list
                    // instead.
                    taskInfoEntries.AddRange(GetTasks(assembly.GetTypes()));

                    var connectionTypesToAdd = assembly.GetTypes().Where(t => t.IsClass && t.IsSubclassOf(baseConnectionType) && !t.IsAbstract);

                    foreach (var connectionType in connectionTypesToAdd)
                    {
                        connectionTypes.Add(new ConnectionTypeInfo
                        {
                            Name = ConnectionHelper.GetConnectionTypeName(connectionType),
                            TypeName = connectionType.AssemblyQualifiedName
                        });
                    }
                }
                catch (ReflectionTypeLoadException loadEx)
                {
                    // Types holds null for each type that failed, so if at least one entry is
                    // non-null the assembly is partly usable and its loaded types are still
                    // catalogued.
                    if (loadEx.Types.Any(t => t != null))
                    {
                        // Counts loader exceptions, not types; for example, three failures caused
                        // by one missing dependency report 3.
                        var numberOfFailedTypes = loadEx.LoaderExceptions.Count();
                        LogHelper.LogMessage(string.Format("Unable to load {0} types from '{1}', due to the following error(s):", numberOfFailedTypes, name));
                        // Repeated messages are logged once, so ten failures naming the same
                        // missing assembly produce a single entry.
                        foreach (Exception ex in loadEx.LoaderExceptions.GroupBy(e => e.Message).Select(g => g.First()))
                        {
                            LogHelper.LogException(ex);
                        }

                        taskInfoEntries.AddRange(GetTasks(loadEx.Types));

                        try
                        {
                            // Nulls are skipped because Types keeps a null slot for each failed
                            // type; errors in this pass are discarded.
                            var connectionTypesToAdd = loadEx.Types.Where(t => t != null && t.IsClass && t.IsSubclassOf(baseConnectionType) && !t.IsAbstract);

                            foreach (var connectionType in connectionTypesToAdd)
                            {
                                connectionTypes.Add(new ConnectionTypeInfo
                                {
                                    Name = ConnectionHelper.GetConnectionTypeName(connectionType),
                                    TypeName = connectionType.AssemblyQualifiedName
                                });
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Every type failed, so the assembly is logged as unloadable like any
                        // other error.
                        LogHelper.Log($"Unable to load the assembly file for the connector, '{name}'.", loadEx);
                    }
                }
                catch (Exception Ex)
                {
                    LogHelper.Log($"Unable to load the assembly file for the connector, '{name}'.", Ex);
                }
                finally
                {
                    // Runs on success and after any logged failure, so every Processing line is
                    // paired with a Processed line.
                    LogHelper.LogMessage("Processed file.");
                }
            }

            // Entries for one system type and name sit together; a task tagged with two systems
            // appears once under each.
            QuaberiaCoreHelper.Serialize(TaskLibraryFile, taskInfoEntries.OrderBy(t => t.System.Type).ThenBy(t => t.System.Name).ThenBy(t => t.Name).ToList(), rootElementName: "Tasks", rowElementName: "TaskInfo");

            QuaberiaCoreHelper.Serialize(ConnectionTypesFile, connectionTypes.OrderBy(c => c.Name).ToList(), rootElementName: "ConnectionTypes", rowElementName: "ConnectionTypeInfo");
        }

        /// <summary>
        /// Returns the first accepting resolver's result even when it is null, so later resolvers
        /// are not tried. With no accepting resolver, null tells the runtime the assembly was not
        /// found.
        /// </summary>
        private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (AssemblyResolvers != null && AssemblyResolvers.Any())
            {
                foreach (IAssemblyResolver resolver in AssemblyResolvers)
                {
                    if (resolver.CanResolve(args))
                    {
                        return resolver.Resolve(args);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds one TaskInfo per named system for each concrete ITask class that has a
        /// TaskAttribute. For example, two SystemAttributes yield two entries, while a missing
        /// TaskAttribute or no systems yields none.
        /// </summary>
        private static List<TaskInfo> GetTasks(Type[] types)
        {
            var tasks = new List<TaskInfo>();

            foreach (Type type in types)
            {
                if (type != null && type.IsClass && !type.IsAbstract)
                {
                    // The class's interfaces, inherited ones included, serve both as the ITask
                    // test and as the interface names stored in each entry.
                    var interfaces = new List<Type>(type.GetInterfaces());

                    if (interfaces.Contains(typeof(ITask)))
                    {
                        try
                        {
                            TaskAttribute task = type.GetTaskAttribute();

                            List<SystemInfo> systems = type.GetSystems();

                            string helpLink = "";

                            // A failure while reading the help link leaves it empty, and the task
                            // is still catalogued.
                            try
                            {
                                HelpLinkAttribute helpAttribute = type.GetHelpLinkAttribute();
                                if (helpAttribute != null)
                                {
                                    helpLink = helpAttribute.Link;
                                }
                            }
                            catch
                            {
                            }

                            if (task != null && systems.Any())
                            {
                                foreach (SystemInfo system in systems)
                                {
                                    // Systems without a name are left out; if none remain, the
                                    // class adds nothing.
                                    if (!string.IsNullOrEmpty(system.Name))
                                    {
                                        tasks.Add(new TaskInfo(task.Name, task.TaskType, system, type.Assembly.FullName, type.FullName, interfaces.Select(i => i.Name).ToList(), helpLink: helpLink));
                                    }
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            LogHelper.Log($"Unable to load the task, '{type.Name}' ({type.Assembly.FullName}).", Ex);
                        }
                    }
                }
            }

            return tasks;
        }

        /// <summary>
        /// Splits the folder path on backslashes and tests each segment for an exact,
        /// case-sensitive match. For example, C:\App\Extensions\X\A.dll matches, but
        /// C:\App\MyExtensions\A.dll and C:\App\extensions\A.dll do not.
        /// </summary>
        private static bool IsQuaberiaExtensionComponent(string file)
        {
            string[] directories = Path.GetDirectoryName(file).Split('\\');

            foreach (string directory in directories)
            {
                if (directory == "Extensions")
                {
                    return true;
                }
            }

            return false;
        }
        #endregion Entry Point
    }
}
