/*
 * Provides the shared run wrapper for Sage 50 CA tasks. Run checks the connector's DLL table,
 * reads the task's ConnectionPointer property by reflection, opens the connection and hands
 * control to the subclass's RunSageInternal. It then copies the result and counters that the
 * subclass set on this runtime back onto the task. The alert manager's rules and current record
 * are cleared after every attempt, but only when a connection was obtained. Two XML helpers give
 * subclasses a pluralised root name and a list start element with the schema namespace
 * declarations.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Design.PluralizationServices;
using System.Globalization;
using System.Reflection;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Objects;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    /// <summary>
    /// Holds per-run state: the connection, the parent workflow and the counters. The export tasks
    /// shown build a new runtime for each run, so this state starts fresh every time.
    /// </summary>
    [Serializable]
    public abstract class BaseTaskRuntime
    {
        /// <summary>
        /// Shared by the many Sage assemblies in _fileNamesAndVersions, so changing it updates all
        /// of those entries together.
        /// </summary>
        private const string SageCoreDllVersion = "31.10.0.1";
        /// <summary>
        /// Used by both Simply.ConnectionManagerService entries of the required-DLL table.
        /// </summary>
        private const string SageConnectionManagerDllVersion = "31.0.0.10058";

        /// <summary>
        /// Called by Run only after the connection has connected. Whatever it returns becomes Run's
        /// output, and the LastResult and counters it leaves on this runtime are what Run copies
        /// onto the task.
        /// </summary>
        protected abstract QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input) where T : Core.Task, new();

        /// <summary>
        /// Overwritten at the start of each Run with the value read from the task, so a value
        /// assigned beforehand is not used.
        /// </summary>
        public ConnectionPointer<Sage50CAConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Set only inside Run. It stays null if the pointer yields no connection or an exception
        /// is thrown before assignment, which is why the finally block uses null-conditional
        /// access.
        /// </summary>
        protected Sage50CAConnection Connection { get; private set; }

        public Workflow Parent { get; set; }

        public ResultCode LastResult { get; set; }

        /// <summary>
        /// InCount, OutCount and ErrorCount reach the task only when Run finishes without an
        /// exception. On the missing-connector path only ErrorCount is copied.
        /// </summary>
        public int InCount { get; set; }

        public int OutCount { get; set; }

        public int ErrorCount { get; set; }

        /// <summary>
        /// The program's Truth store, which records the ids of imported and exported records.
        /// </summary>
        protected ITruth Truth => RunTime.Truth;

        /// <summary>
        /// This method never throws. A missing connector, a failed connection or an exception each
        /// return an empty QuaberiaObject, with LastResult recording the outcome.
        /// </summary>
        internal QuaberiaObject Run<T>(T task, IProgress progress, ILog log, QuaberiaObject input) where T : Core.Task, new()
        {
            // On a missing connector nothing else runs: no connection is attempted, ErrorCount
            // goes up by one, and only LastResult and ErrorCount are copied to the task, so its
            // InCount and OutCount stay as they were.
            if (!ConnectorHelper.IsConnectorInstalled(_fileNamesAndVersions))
            {
                log.Error("The connector, 'Sage 50 CA 2024.1', needs to be installed separately. " +
                                "Please navigate to Manage -> Connectors to review the options for installing this connector.");
                LastResult = ResultCode.Fail;
                ErrorCount++;
                task.LastResult = LastResult;
                task.ErrorCount = ErrorCount;
                return new QuaberiaObject();
            }

            var output = new QuaberiaObject();
            try
            {
                // Read by reflection because T is only known to derive from Core.Task. If the task
                // has no public ConnectionPointer property, GetProperty returns null and the
                // resulting NullReferenceException lands in the catch below, as does a failed
                // cast.
                ConnectionPointer = (ConnectionPointer<Sage50CAConnection>)task.GetType().GetProperty("ConnectionPointer").GetValue(task);

                // Parent must be set before the next line reads its ConnectionService; a null
                // Parent also ends in the catch.
                Parent = task.Parent;
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (Connection != null)
                {
                    // Connects through the shared PersistentConnectionService instance and logs to
                    // the parent workflow's log, not the log passed to Run.
                    if (Connection.Connect(PersistentConnectionService.Instance, Parent.Log))
                    {
                        output = RunSageInternal(task, progress, log, input);
                    }
                    else
                    {
                        // In this branch and in the null-connection branch below, output stays the
                        // empty object created above.
                        LastResult = ResultCode.ConnectionFailed;
                    }
                }
                else
                {
                    // LastResult is not assigned on this path, so the task receives whatever value
                    // this runtime already held.
                    Parent.Log.Error("No connection has been selected in the 'Sage 50 CA Connection' task setting.");
                }

                // Counters are copied back only on the non-exception path. After an exception, the
                // task gets the Fail result and keeps whatever counters it had before.
                task.LastResult = LastResult;
                task.InCount = InCount;
                task.OutCount = OutCount;
                task.ErrorCount = ErrorCount;
            }
            catch (Exception ex)
            {
                // Only LastResult is copied to the task here; the counters on the task are left
                // untouched.
                log.Error(ex);
                LastResult = ResultCode.Fail;
                task.LastResult = LastResult;
                output = new QuaberiaObject();
            }
            finally
            {
                // Runs on every path after the connector check, exceptions included, so rules and
                // the current record set on the alert manager during the run do not remain on the
                // connection.
                Connection?.AlertManager?.ClearRulesAndCurrentRecord();
            }
            return output;
        }

        /// <summary>
        /// Pluralises the type name using British English rules, for example Customer becomes
        /// Customers. A new service is created on every call.
        /// </summary>
        protected string GetXmlRootName(Type type)
        {
            var pluralizationService = PluralizationService.CreateService(new CultureInfo("en-gb"));
            return pluralizationService.Pluralize(type.Name);
        }

        /// <summary>
        /// Opens the list element and declares the xsi and xsd prefixes on it. The element is left
        /// open, so the caller writes the entries and must close it with WriteEndElement.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, string rootName)
        {
            xmlWriter.WriteStartElement(rootName);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// The connector DLLs and their versions, passed to ConnectorHelper.IsConnectorInstalled at
        /// the start of Run. The file name is the key, so each DLL can appear only once.
        /// </summary>
        private Dictionary<string/* file name */, Version> _fileNamesAndVersions =
                                                                new Dictionary<string, Version>()
                                                                {
                                                                    {  "log4net.dll", new Version("1.2.11.0") },
                                                                    {  "MySql.Data.dll", new Version("8.0.27.0") },
                                                                    {  "Sage.CloudServices.Client.dll", new Version("2.2.0.156") },
                                                                    {  "Sage.CloudServices.Client.UI.dll", new Version("2.2.0.156") },
                                                                    {  "Sage.Collaboration.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage.Collaboration.Common.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage.Logger.dll", new Version("1.0.0.0") },
                                                                    {  "Sage.OneExtra.API.Plugin.dll", new Version("1.0.0.0") },
                                                                    {  "Sage.SBD.ACS.Framework.BusinessLogic.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage.SBD.ACS.Framework.Common.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage.SBD.ACS.Framework.DataAccess.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage.SBD.ACS.Framework.DataTypes.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage.SBD.ACS.SagePaymentSolutions.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.Common.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.DataAccess.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.DataAccess.Custom.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.DataTypes.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.Domain.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.Domain.Entities.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.Domain.Utility.dll",  new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.Framework.Domain.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.Logger.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.ResourcePool.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.ResourcePool.Image.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.SageOneExtraPlugin.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.SDK.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.WebService.dll", new Version(SageCoreDllVersion) },
                                                                    {  "Sage_SA.WebService.Data.dll", new Version(SageCoreDllVersion) },
                                                                    {  "SageID.OAuthClientLibrary.dll", new Version("5.0.0.170") },
                                                                    {  "SageID.OAuthClientLibrary.Interfaces.dll", new Version("5.0.0.170") },
                                                                    {  "Simply.ConnectionManagerService.dll", new Version(SageConnectionManagerDllVersion) },
                                                                    {  "Simply.ConnectionManagerServiceClient.dll", new Version(SageConnectionManagerDllVersion) }
                                                                };
    }
}
