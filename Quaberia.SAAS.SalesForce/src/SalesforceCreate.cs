/*
 * Creates one Salesforce record by posting the configured XML input to the REST sobjects endpoint
 * for the chosen object type. RunInternal first calls Connect from the base class, which sets
 * _connection. The instance URL, API version and access token used to build the request all come
 * from that connection, so Connect must succeed before any of them is read. The request itself is
 * delegated to an HttpTask, which writes the response body to OutputFile, and this task adopts
 * that HttpTask's result. On failure the response file is read back so that the first error code
 * and message can be logged.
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
using System.Xml.Serialization;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [TaskAttribute("Salesforce Create", "Workflow")]
    [HelpLink("salesforce/create-records.html")]
    public class SalesforceCreate : SalesforceOAuthBase
    {
        /// <summary>
        /// Request body, passed to the HttpTask as it is and sent with an XML content type.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Input")]
        [Description("Enter the source XML file or document to create a record from.")]
        public QuaberiaObject Input { get; set; }
        /// <summary>
        /// Receives the raw response, and RunInternal reopens it after a failed request to pull out
        /// the error details, so it has to be readable once the HttpTask has written it.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Output File")]
        [Description("Enter the filepath to save Salesforce responses to.")]
        public QuaberiaObject OutputFile { get; set; }
        /// <summary>
        /// Becomes the last URL segment, so Account gives a path ending in /sobjects/Account.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Object Type")]
        [Description("Enter the object type you are creating (e.g. Account).")]
        [Editor(typeof(DynamicOptionTypeEditor<OptionProviders.SalesforceObjectOptionProvider, SalesforceOAuthConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ObjectType { get; set; }
        #region Constructor
        public SalesforceCreate()
            : base()
        {
            this.Name = "Salesforce Create";
            Input = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "salesforce_create_output.xml");
            ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Internal
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();
            try
            {
                // Connect sets _connection; when it returns false nothing is sent and the task
                // fails.
                if (Connect())
                {
                    var objectType = (string)this.ObjectType;
                    HttpTask httpTask = new HttpTask();
                    httpTask.Parent = this.Parent;
                    // The path is built as /services/data/v, then the connection's ApiVersion,
                    // then /sobjects/ and the object type, appended to the instance URL.
                    httpTask.Url = $"{_connection.InstanceUrl}/services/data/v{_connection.ApiVersion}/sobjects/{objectType}";
                    httpTask.Input = Input;
                    httpTask.OutputFile = OutputFile;
                    httpTask.Method = HttpMethod.POST;
                    // The access token is sent in the Authorization header with the OAuth scheme.
                    httpTask.HeaderValues.Add(new Variable("Authorization", $"OAuth {_connection.AccessToken}"));
                    httpTask.HeaderValues.Add(new Variable("Content-Type", "application/xml"));
                    output = httpTask.Run(progress, log);
                    // Whatever result the HttpTask reported becomes this task's result.
                    this.LastResult = httpTask.LastResult;
                    if (!this.LastResult.Success())
                    {
                        // Any exception while opening, reading or parsing the response is caught
                        // and dropped, for example a body that is not a JSON array or an empty
                        // array, and the failure result stays in place without a detailed log
                        // line.
                        try
                        {
                            using (var s = OutputFile.OpenRead("Output File"))
                            {
                                using (StreamReader sr = new StreamReader(s, Quaberia.Core.RunTime.DefaultEncoding))
                                {
                                    var data = sr.ReadToEnd();
                                    // The body is treated as a JSON array, and only its first
                                    // element is logged, so an entry with errorCode X and message
                                    // Y logs "X: Y".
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
                // Exceptions from Connect or the HTTP call end up here, and output keeps whatever
                // it held when the exception was thrown.
                log.Error(exc);
                this.LastResult = ResultCode.Fail;
            }

            // Runs on success and on every failure path alike.
            progress.Complete();
            return output;
        }
        #endregion
    }
}
