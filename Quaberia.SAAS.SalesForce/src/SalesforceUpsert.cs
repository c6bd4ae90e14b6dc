/*
 * Inserts or updates a Salesforce record through the REST sobjects endpoint, addressing it by an
 * external id field and value rather than by record Id. After Connect fills _connection, an
 * HttpTask sends the XML input as a PATCH to the object type, key field and key value path, so
 * Salesforce matches the record on that field. The HTTP result becomes this task's result, and the
 * response lands in OutputFile. On failure the saved response is parsed as a JSON error array and
 * its first code and message are logged, and any problem while doing so is ignored.
 */
using System;
using Quaberia.Core;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Internet.Http;
using Quaberia.Core.Attributes;
using Newtonsoft.Json.Linq;
using System.IO;
using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [TaskAttribute("Salesforce Insert", "Workflow")]
    [HelpLink("salesforce/import-records.html")]
    public class SalesforceUpsert : SalesforceOAuthBase
    {
        [Category("Salesforce Settings")]
        [DisplayName("Input")]
        [Description("Enter the source XML file or document containing the record to be updated.")]
        public QuaberiaObject Input { get; set; }
        [Category("Salesforce Settings")]
        [DisplayName("Output File")]
        [Description("Enter the filepath to save Salesforce responses to.")]
        public QuaberiaObject OutputFile { get; set; }
        [Category("Salesforce Settings")]
        [DisplayName("Object Type")]
        [Description("The object or database table to update (e.g. Account).")]
        [Editor(typeof(DynamicOptionTypeEditor<OptionProviders.SalesforceObjectOptionProvider, SalesforceOAuthConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ObjectType { get; set; }
        /// <summary>
        /// Inserted unescaped as the URL segment before the key value.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Key Field")]
        [Description("The “lookup” field to used for existing records. Note this must be a custom field in Salesforce and marked as an External Id (e.g. Account_ref__c).")]
        public QuaberiaObject KeyField { get; set; }
        /// <summary>
        /// Escaped before use, so characters such as slashes or spaces stay inside one URL segment.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Key Value")]
        [Description("The value to use when performing the lookup (e.g. ABC001).")]
        public QuaberiaObject KeyValue { get; set; }

        public SalesforceUpsert() : base()
        {
            this.Name = "Salesforce Insert";
            Input = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "salesforce_insert_output.xml");
            ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            KeyField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            KeyValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();
            try
            {
                // Connect must succeed before _connection is read; otherwise the task fails
                // without a request.
                if (Connect())
                {
                    var objectType = (string)this.ObjectType;
                    // KeyField must be an external id field. The key value is escaped so that
                    // it forms a single path segment of the URL.
                    var keyField = (string)this.KeyField;
                    // A null key value becomes empty, and the URL then ends in a trailing slash
                    // after the key field.
                    var keyValue = Uri.EscapeDataString((string)this.KeyValue ?? string.Empty);

                    HttpTask httpTask = new HttpTask();
                    httpTask.Parent = this.Parent;
                    // For type Account, field Ref__c and value A B, the URL ends in
                    // /sobjects/Account/Ref__c/A%20B.
                    httpTask.Url = $"{_connection.InstanceUrl}/services/data/v{_connection.ApiVersion}/sobjects/{objectType}/{keyField}/{keyValue}";
                    httpTask.Input = Input;
                    httpTask.OutputFile = OutputFile;
                    // A PATCH to an external id URL makes Salesforce update the matching record,
                    // or create one when none matches.
                    httpTask.Method = HttpMethod.PATCH;
                    httpTask.HeaderValues.Add(new Variable("Authorization", $"OAuth {_connection.AccessToken}"));
                    httpTask.HeaderValues.Add(new Variable("Content-Type", "application/xml"));
                    output = httpTask.Run(progress, log);
                    // This task's result mirrors the HttpTask's, and it alone decides whether the
                    // error body is read.
                    this.LastResult = httpTask.LastResult;
                    if (!this.LastResult.Success())
                    {
                        // Errors from opening the file, parsing a body that is not a JSON array,
                        // or indexing an empty array are swallowed, and the failure result stays
                        // as it is.
                        try
                        {
                            using (var s = OutputFile.OpenRead("Output File"))
                            {
                                using (StreamReader sr = new StreamReader(s, RunTime.DefaultEncoding))
                                {
                                    var data = sr.ReadToEnd();
                                    // Only the first element is logged, so an entry with errorCode
                                    // X and message Y logs "X: Y".
                                    JArray errorObject = JArray.Parse(data);
                                    string errorType = (string)errorObject[0]["errorCode"];
                                    string message = (string)errorObject[0]["message"];
                                    log.Error($"{errorType}: {message}");
                                }

                            }
                        }
                        catch { }
                    }
                }
                else
                {
                    this.LastResult = ResultCode.Fail;
                }
            }
            catch (Exception exc)
            {
                // Exceptions from Connect or the request are logged as they are, and the task
                // fails.
                log.Error(exc);
                this.LastResult = ResultCode.Fail;
            }

            // Reached on every path, so progress always completes before output is returned.
            progress.Complete();
            return output;
        }
    }
}
