/*
 * Updates one existing Salesforce record by sending the configured XML input as a PATCH to the
 * REST sobjects endpoint, addressed by object type and record Id. Connect from the base class must
 * succeed first because it provides _connection, and the URL, API version and access token are all
 * taken from it. An HttpTask performs the request and stores the response in OutputFile, and this
 * task adopts its result. When that result is not a success, the response file is reopened and the
 * first error's code and message are logged.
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
    [TaskAttribute("Salesforce Update", "Workflow")]
    [HelpLink("salesforce/update-records.html")]
    public class SalesforceUpdate : SalesforceOAuthBase
    {
        /// <summary>
        /// Sent as the PATCH body with an XML content type.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Input")]
        [Description("Enter the source XML file or document containing the record to be updated.")]
        public QuaberiaObject Input { get; set; }
        /// <summary>
        /// Read back after a failed request to log the error details, so it must be readable once
        /// the HttpTask has written it.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Output File")]
        [Description("Enter the filepath to save Salesforce responses to.")]
        public QuaberiaObject OutputFile { get; set; }
        /// <summary>
        /// Becomes the first path segment after sobjects.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Object Type")]
        [Description("Enter the object type you are creating (e.g. Account).")]
        [Editor(typeof(DynamicOptionTypeEditor<OptionProviders.SalesforceObjectOptionProvider, SalesforceOAuthConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ObjectType { get; set; }
        /// <summary>
        /// Becomes the second path segment, and together with ObjectType it selects the single
        /// record that is patched.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Object Id")]
        [Description("Enter the ID of the object you want to update (e.g. 08730000000Bp3zAAC).")]
        public QuaberiaObject ObjectId { get; set; }
        #region Constructor
        public SalesforceUpdate()
            : base()
        {
            this.Name = "Salesforce Update";
            Input = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "salesforce_update_output.xml");
            ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ObjectId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Internal
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();
            try
            {
                // Connect must succeed before _connection is read below; otherwise nothing is sent
                // and the task fails.
                if (Connect())
                {
                    var objectType = (string)this.ObjectType;
                    var objectId = (string)this.ObjectId;

                    HttpTask httpTask = new HttpTask();
                    httpTask.Parent = this.Parent;
                    // For object type Contact and Id 003X, the URL ends in /sobjects/Contact/003X.
                    httpTask.Url = $"{_connection.InstanceUrl}/services/data/v{_connection.ApiVersion}/sobjects/{objectType}/{objectId}";
                    httpTask.Input = Input;
                    httpTask.OutputFile = OutputFile;
                    // PATCH changes only the fields present in the body and leaves the other
                    // fields of the record as they are.
                    httpTask.Method = HttpMethod.PATCH;
                    httpTask.HeaderValues.Add(new Variable("Authorization", $"OAuth {_connection.AccessToken}"));
                    httpTask.HeaderValues.Add(new Variable("Content-Type", "application/xml"));
                    output = httpTask.Run(progress, log);
                    // The HttpTask's result decides this task's result and whether the error body
                    // is inspected.
                    this.LastResult = httpTask.LastResult;
                    if (!this.LastResult.Success())
                    {
                        // A missing file, a body that is not a JSON array, or an empty array all
                        // throw here; the exception is swallowed, so the failure result stays
                        // without the extra log line.
                        try
                        {
                            using (var s = OutputFile.OpenRead("Output File"))
                            {
                                using (StreamReader sr = new StreamReader(s, Quaberia.Core.RunTime.DefaultEncoding))
                                {
                                    var data = sr.ReadToEnd();
                                    // Only the first array element is logged, so an entry with
                                    // errorCode X and message Y logs "X: Y".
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

            // Reached on every path, so progress always completes.
            progress.Complete();
            return output;
        }
        #endregion
    }
}
