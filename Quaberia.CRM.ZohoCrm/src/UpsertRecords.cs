using Quaberia.CRM.ZohoCRM;
using Quaberia.CRM.ZohoCRM.Objects;
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Web;
using Quaberia;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Attributes;

namespace Quaberia.CRM.ZohoCrm
{
    /// <summary>
    /// Task to create or update records in Zoho CRM using the specified XML file
    /// </summary>
    [Serializable, Task(Consts.Task.UpsertRecords, "Workflow"), HelpLink(Consts.HelpLink.UpsertRecords)]
    public class UpsertRecords : ZohoBase
    {
        #region Constructors

        public UpsertRecords()
            : base()
        {
            this.Name = Consts.Task.UpsertRecords;
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "zoho_import_record_success.xml");
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "zoho_import_record_fail.xml");
            this.Type = RecordType.Accounts;
        }

        #endregion

        #region Properties

        [Category(Consts.Category.ZohoSettings)]
        [DisplayName("Input File"), Description("The XML file containing the record(s) to import, in Zoho XML format")]
        public QuaberiaObject InputFile { get; set; }

        [Category(Consts.Category.ZohoSettings)]
        [DisplayName("Success File"), Description("The XML file to output successfully imported records to")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category(Consts.Category.ZohoSettings)]
        [DisplayName("Fail File"), Description("The XML file to output failed imports to")]
        public QuaberiaObject FailFile { get; set; }

        [Category(Consts.Category.ZohoSettings)]
        [DisplayName("Module Name"), Description("Select the module to import records to")]
        public RecordType Type { get; set; }

        [Category(Consts.Category.ZohoSettings)]
        [DisplayName("Trigger Workflow Rules"), Description("Set to true to trigger workflow rules in Zoho when creating or updating each record")]
        public bool TriggerWorkflowRules { get; set; }

        #endregion

        #region Zoho Methods

        /// <summary>
        /// Starts the task
        /// </summary>
        /// <param name="input">The input from another task</param>
        protected override QuaberiaObject RunZohoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Update progress
            progress.Update(0);

            // Open files
            using (Stream s = this.InputFile.OpenRead("Input File"))
            using (Stream s2 = this.SuccessFile.OpenWrite("Success File", false, null, true))
            using (Stream s3 = this.FailFile.OpenWrite("Fail File", false, null, true))
            {
                // Load document
                XDocument document = new XDocument(XDocument.Load(s));

                // Get records
                var xmlRecords = document.XPathSelectElements(this.Type.ToString() + "/row");
                // InCount is the divisor for progress further down; the zero case is handled on
                // its own so that division never takes place.
                this.InCount = xmlRecords.Count();

                //  Log records found
                log.Debug("Found " + this.InCount + " " + this.Type.ToString() + " in '" + (string)this.InputFile + "'", LogLevelEnum.Task);

                // Get the Zoho CRM style type string e.g. Account for Accounts, Contact for Contacts
                string recordType = this.Type.ToString();
                // Only a trailing "s" is removed, so Accounts becomes Account; a module not ending
                // in "s" keeps its name as it is.
                if (recordType.EndsWith("s")) recordType = recordType.Substring(0, recordType.Length - 1);
                string objectType = string.Format(Consts.ObjectType, recordType);

                // CloseOutput is set, so disposing the writers also closes the success and fail
                // streams.
                using (XmlWriter successWriter = XmlWriter.Create(s2, new XmlWriterSettings() { Indent = true, CloseOutput = true }), failWriter = XmlWriter.Create(s3, new XmlWriterSettings() { Indent = true, CloseOutput = true }))
                {
                    // Start writing file
                    successWriter.WriteStartDocument();
                    // The root element is named after the module, the same shape as the input, so
                    // the output files can serve as input to a later task.
                    successWriter.WriteStartElement(this.Type.ToString());

                    failWriter.WriteStartDocument();
                    failWriter.WriteStartElement(this.Type.ToString());

                    // If no records exist, return no records
                    if (this.InCount == 0)
                    {
                        this.LastResult = ResultCode.SuccessNoData;
                    }
                    else
                    {
                        // Loop through each result
                        foreach (XElement xmlRecord in xmlRecords)
                        {
                            // Check for cancellation
                            if (progress.Cancelled)
                            {
                                this.LastResult = ResultCode.Cancelled;
                                break;
                            }

                            // A failure on one record goes to the fail file and the loop carries
                            // on; connection and authorization errors are rethrown so the whole
                            // run stops instead.
                            try
                            {
                                // Get type ID
                                string zohoId = this.Type.ToString().ToUpper();
                                // Drops the trailing plural letter from the upper-cased module
                                // name, so Accounts gives ACCOUNTID as the internal ID field name.
                                // Unlike the check on recordType, this always drops the last
                                // character.
                                zohoId = zohoId.Substring(0, zohoId.Length - 1);

                                XElement xmlFieldInternalId = xmlRecord.XPathSelectElement("FL[@val='" + zohoId + "ID']");
                                XElement xmlFieldExternalId = xmlRecord.XPathSelectElement("FL[@val = 'External Id']");
                                // Matches lookup fields such as "Contact External Id", whose name
                                // has the module as a prefix; the leading space keeps the record's
                                // own "External Id" field out of the match.
                                var xmlLookupExternalId = xmlRecord.XPathSelectElements("FL[contains(@val, ' External Id')]");

                                // Remove validation errors
                                var xmlValidationErrors = xmlRecord.XPathSelectElements("Error");
                                // XPathSelectElements returns an empty sequence rather than null,
                                // so the loop below is what handles the case of no Error elements.
                                if (xmlValidationErrors != null)
                                {
                                    foreach (XElement xmlValidationError in xmlValidationErrors)
                                    {
                                        // Error elements carried over from an earlier fail file
                                        // are removed so they are not sent to the CRM or
                                        // duplicated when a new failure reason is added.
                                        xmlValidationError.Remove();
                                    }
                                }

                                // Add lookup field internal id to XML
                                string internalId = string.Empty;
                                string externalId = string.Empty;

                                // Check field for internal Id
                                if (xmlFieldInternalId != null && !string.IsNullOrEmpty(xmlFieldInternalId.Value))
                                {
                                    // Store value
                                    internalId = xmlFieldInternalId.Value;
                                }

                                // Check field for external Id
                                if (xmlFieldExternalId != null && !string.IsNullOrEmpty(xmlFieldExternalId.Value))
                                {
                                    // Store value
                                    externalId = xmlFieldExternalId.Value;
                                }

                                // No internal ID found
                                if (string.IsNullOrEmpty(internalId) && !string.IsNullOrEmpty(externalId))
                                {
                                    // Try to get known Id from Truth
                                    internalId = RunTime.Truth.GetInternalId(objectType, externalId, this.Parent.Id);
                                }

                                // Loop through external Id fields
                                foreach (var xmlExternalId in xmlLookupExternalId)
                                {
                                    // Get Id value
                                    string idValue = xmlExternalId.Value;

                                    // Id provided
                                    if (!string.IsNullOrEmpty(idValue))
                                    {
                                        // Find module
                                        string value = xmlExternalId.Attribute("val").Value;
                                        // Takes the prefix in front of " External Id" as the
                                        // module name, e.g. "Contact External Id" gives Contact
                                        // and then CONTACTID for the added field.
                                        string objType = value.Substring(0, value.Length - " External Id".Length);
                                        string objTypeName = string.Format(Consts.ObjectType, objType);

                                        // Try to get known Id from Truth
                                        string id = RunTime.Truth.GetInternalId(objTypeName, idValue, this.Parent.Id);

                                        // If id found
                                        if (!string.IsNullOrEmpty(id))
                                        {
                                            // Add new element for internal Id
                                            xmlRecord.Add(new XElement("FL", new XAttribute("val", objType.ToUpper() + "ID"), id));
                                        }
                                        // No Id found
                                        else
                                        {
                                            // An unresolved lookup fails only this record, before
                                            // anything is sent, so no partial record is written to
                                            // the CRM.
                                            throw new Exception(string.Format("No {0} was found with the external ID '{1}'.", objType, idValue));
                                        }
                                    }
                                }

                                bool success;
                                string state;

                                // Update record
                                if (!string.IsNullOrEmpty(internalId))
                                {
                                    // A known internal ID, whether from the file or the cache,
                                    // always leads to an update; otherwise the record is inserted.
                                    success = this.UpdateRecord(internalId, xmlRecord, this.TriggerWorkflowRules, out state);
                                }
                                // Insert record
                                else
                                {
                                    success = this.InsertRecord(xmlRecord, this.TriggerWorkflowRules, out state, out internalId);
                                }

                                // Add ID to output file so the ID gets passed through to tasks that come after
                                // Insert new element for the record's ID
                                if (xmlFieldInternalId == null && !string.IsNullOrEmpty(internalId))
                                {
                                    // Only added when the input had no internal ID field, so a
                                    // record that already carries one keeps a single ID field in
                                    // the output.
                                    xmlRecord.Add(new XElement("FL", new XAttribute("val", zohoId + "ID"), internalId));
                                }

                                // When success is true, internalId is either the ID that was given
                                // or the one returned by the insert, so the cache below links that
                                // ID to the external ID.
                                if (success)
                                {
                                    // Write to success file
                                    xmlRecord.WriteTo(successWriter);

                                    // Increment success count
                                    this.OutCount++;

                                    // Cache ID
                                    RunTime.Truth.UpsertWithInternalId(objectType, internalId, externalId, this.Parent.Id);
                                }
                                else
                                {
                                    // Log error
                                    log.Error(state);

                                    // Add failure reason
                                    xmlRecord.Add(new XElement("Error", state));

                                    // Write to fail file
                                    xmlRecord.WriteTo(failWriter);

                                    // Increment error count
                                    this.ErrorCount++;
                                }
                            }
                            catch (ConnectionException)
                            {
                                throw;
                            }
                            catch (UnauthorizedAccessException)
                            {
                                throw;
                            }
                            catch (Exception ex)
                            {
                                // The error message is stored on the record itself, so each failed
                                // row in the fail file carries its own reason.
                                string fault = ex.Message;

                                // Log error
                                log.Error(fault);

                                // Add failure reason
                                xmlRecord.Add(new XElement("Error", fault));

                                // Write to fail file
                                xmlRecord.WriteTo(failWriter);

                                // Increment error count
                                this.ErrorCount++;
                            }

                            // Update progress
                            progress.Update((int)(((double)this.OutCount + (double)this.ErrorCount) / (double)this.InCount * 100));
                        }
                    }

                    // Write end of file
                    successWriter.WriteEndElement();
                    successWriter.WriteEndDocument();
                    successWriter.Flush();

                    failWriter.WriteEndElement();
                    failWriter.WriteEndDocument();
                    failWriter.Flush();
                }

            }

            // An empty input keeps its NoData result; otherwise the run finishes as Success unless
            // it was cancelled.
            this.LastResult = progress.Cancelled ? ResultCode.Cancelled : this.InCount == 0 ? ResultCode.SuccessNoData : ResultCode.Success;

            return this.SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Creates a new record in Zoho
        /// </summary>
        /// <param name="xml">The XML to send to Zoho</param>
        /// <param name="triggerWorkflow">True to trigger workflow</param>
        /// <param name="errorMessage">IF an error occurs, the error message</param>
        /// <returns>Whether the record was created successfully or not</returns>
        public bool InsertRecord(XElement xml, bool triggerWorkflow, out string errorMessage, out string recordId)
        {
            // Set before anything can fail, so that callers get an empty ID rather than an unset
            // value when the insert does not succeed.
            recordId = string.Empty;

            // Form request URL
            string url = Consts.ApiUrl + this.Type.ToString() + "/insertRecords?newFormat=1&authtoken=" + this._connection.AuthToken + "&scope=crmapi&version=2&duplicateCheck=1&wfTrigger=" + triggerWorkflow.ToString().ToLower();

            // Create XML
            string xmlHeader = "<" + this.Type.ToString() + ">" + xml.ToString() + "</" + this.Type.ToString() + ">";

            // Send data
            string resultXml = this.Post(url, "xmlData=" + HttpUtility.UrlEncode(xmlHeader, Quaberia.Core.RunTime.DefaultEncoding));

            // Parse the response
            XDocument xmlResult = XDocument.Parse(resultXml);

            // Check response for errors
            if (this.CheckResponse(xmlResult, out errorMessage))
            {
                // Get record Id
                XElement idElement = xmlResult.Root.Element("result").Element("recorddetail").Elements().Where(el => (string)el.Attribute("val") == "Id").FirstOrDefault();
                // Assumes a successful response includes an Id entry under recorddetail; if it is
                // missing, FirstOrDefault gives null and this line throws, so the record is sent
                // to the fail file even though the insert went through.
                recordId = idElement.Value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates an existing record in Zoho
        /// </summary>
        /// <param name="recordId">The record Id</param>
        /// <param name="xml">The XML to send to Zoho</param>
        /// <param name="errorMessage">IF an error occurs, the error message</param>
        /// <returns>Whether the record was updated successfully or not</returns>
        public bool UpdateRecord(string recordId, XElement xml, bool triggerWorkflow, out string errorMessage)
        {
            // Form request URL
            string url = Consts.ApiUrl + this.Type.ToString() + "/updateRecords?authtoken=" + this._connection.AuthToken + "&scope=crmapi&version=2&id=" + recordId + "&wfTrigger=" + triggerWorkflow.ToString().ToLower();

            // Create XML
            string xmlHeader = "<" + this.Type.ToString() + ">" + xml.ToString() + "</" + this.Type.ToString() + ">";

            // Send data
            string resultXml = this.Post(url, "xmlData=" + HttpUtility.UrlEncode(xmlHeader, Quaberia.Core.RunTime.DefaultEncoding));

            // Parse the response
            XDocument xmlResult = XDocument.Parse(resultXml);

            // Check response for errors
            return this.CheckResponse(xmlResult, out errorMessage);
        }

        #endregion
    }
}
