using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using Quaberia.VelriRen.Helpers.REST;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Serializable]
    [SystemAttribute("CRM", "VelriRen")]
    public abstract class BaseVelriRenRestTask : Task, ILicense
    {
        private VelriRenRestConnection _connection;

        /// <summary>
        /// The connection to VelriRen.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("VelriRen Connection")]
        [Description("Select the VelriRen connection to use.")]
        [Editor(typeof(ConnectionTypeEditor<VelriRenRestConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<VelriRenRestConnection> ConnectionPointer { get; set; } = new ConnectionPointer<VelriRenRestConnection>();

        /// <summary>
        /// The REST client used to communicate with VelriRen while the task runs.
        /// </summary>
        protected VelriRenRestClient Client { get; private set; }

        /// <summary>
        /// The internal run function that is overidden by inheriting classes to do the majority of task specific processing.
        /// </summary>
        /// <param name="progress">The object used to report the progress of the task.</param>
        /// <param name="log">The object to log task messages.</param>
        /// <param name="input">The <see cref="QuaberiaObject"/> to process in the task.</param>
        /// <returns>The <see cref="QuaberiaObject"/> produced by the task.</returns>
        protected abstract QuaberiaObject RunVelriRenInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Performs the running of the task, by first validating the connection, then passing control to
        /// the RunVelriRenInternal function and finally performing tidying up of the completed task.
        /// </summary>
        /// <param name="progress">The object used to report the progress of the task.</param>
        /// <param name="log">The object to log task messages.</param>
        /// <param name="input">The <see cref="QuaberiaObject"/> to process in the task.</param>
        /// <returns>The <see cref="QuaberiaObject"/> produced by the task.</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();

            try
            {
                // A missing connection is an ordinary Failure and sends no connection-failure
                // report.
                _connection = ConnectionPointer.GetConnection(this.Parent.ConnectionService);
                if (_connection == null)
                {
                    log.Error("No connection to VelriRen has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                    return result;
                }

                // Raised as ConnectionException so it takes the connection-failure path and its
                // email report.
                if (!_connection.IsValid())
                    throw new ConnectionException("Required information is missing from the connection details entered.", _connection);

                this.Client = new VelriRenRestClient(_connection)
                {
                    SaveAPIDataToFile = this.DebugLoggingEnabled,
                };
                Initialise();

                result = RunVelriRenInternal(progress, log, input);

                // Cleared only on success; on an exception Client keeps its value until the next
                // run replaces it.
                Client = null;
            }
            catch (ConnectionException connExp)
            {
                log.Error(connExp);
                EmailReportHelper.SendConnectionFailureReport(connExp, this.Parent, log);
                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs on every path, including the early return when no connection is selected.
                Deinitialise();
                _connection = null;
            }

            // Mark the progress as complete.
            progress.Complete();
            return result;
        }

        protected virtual void Initialise() { }

        protected virtual void Deinitialise() { }

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(this.GetRecordTypePlural(type));
            // Declares the xsi and xsd prefixes on the root so the per-record serializer output
            // can refer to them.
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Uses PluralNameAttribute when it is present and not empty; otherwise the type name plus
        /// "s", for example "Company" becomes "Companys".
        /// </summary>
        protected string GetRecordTypePlural(Type type)
        {
            string name = string.Empty;
            // Get the class PluralNameAttribute, if there is one
            try
            {
                var attrs = type.GetCustomAttributes(typeof(PluralNameAttribute), false);
                if (attrs != null &&
                    attrs.Length > 0)
                {
                    name = (attrs[0] as PluralNameAttribute).Name;
                }
            }
            catch { }

            if (string.IsNullOrEmpty(name))
            {
                name = type.Name + "s";
            }
            return name;
        }

        /// <summary>
        /// Only ASCII capitals are changed. "ServiceTicket" becomes "service_ticket", and "ABC"
        /// becomes "a_b_c" because each capital gets its own underscore.
        /// </summary>
        public static string PascalCaseToUnderscore(string typeName)
        {
            // Convert first letter of pascal case string to lower case.
            string returnString = typeName;

            // Iterate over each character to check for capital letters
            for (int i = 0; i < returnString.Length; i++)
            {
                int c = (int)returnString[i];
                if (c >= 65 && c <= 90)
                {
                    // lower case the capital letter
                    // if it is the first letter, we dont need underscores
                    if (i == 0)
                    {
                        returnString = ((char)(c + 32)) + returnString.Substring(i + 1);
                    }
                    else
                    {
                        // Adding the underscore makes the string one longer, so the next index is
                        // the lowered letter and it is not handled twice.
                        returnString = returnString.Substring(0, i) + "_" + ((char)(c + 32)) + returnString.Substring(i + 1);
                    }
                }
            }

            return returnString;
        }

        protected void ProcessRelatedRecords<TRecord, TReference, TResult>(IEnumerable<TRecord> records, string fieldName, Func<TRecord, TReference> selector, List<string> referencesToFetch, ReferenceHelper referenceHelper)
            where TReference : BaseFetchableReference<TResult> where TResult : BaseVelriRenRestObject, new()
        {
            // Nothing is fetched unless the caller asked for this field by name.
            if (records != null &&
                referencesToFetch != null &&
                referencesToFetch.Contains(fieldName))
            {
                referenceHelper.PopulateRecords<TResult>(records.Select(selector));
            }
        }

        protected void ProcessChildRecords<TRecord, TReference, TResult>(IEnumerable<TRecord> records, string fieldName, Func<TRecord, TReference> referenceSelector, Func<TRecord, int?> parentIdSelector, List<string> referencesToFetch, ReferenceHelper referenceHelper)
            where TReference : BaseFetchableReference<TResult> where TResult : BaseVelriRenRestObject, new()
        {
            if (records != null &&
                referencesToFetch != null &&
                referencesToFetch.Contains(fieldName))
            {
                foreach (var record in records)
                {
                    var parentId = parentIdSelector(record);
                    var reference = referenceSelector(record);

                    // Child references without a parent id are skipped, because their resource
                    // path cannot be built.
                    if (parentId.HasValue)
                    {
                        referenceHelper.PopulateRecord<TResult>(referenceSelector(record), parentId);
                    }
                }
            }
        }
    }
}
