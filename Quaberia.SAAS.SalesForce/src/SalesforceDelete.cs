/*
 * Deletes one Salesforce record, identified by object type and Id, through the REST sobjects
 * endpoint. After Connect supplies the connection, an HttpTask sends a DELETE with the OAuth token
 * and no request body, saving whatever Salesforce returns into OutputFile. Unlike the create,
 * update and upsert tasks, this task does not parse an error body into the log.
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
    [TaskAttribute("Salesforce Delete", "Workflow")]
    [HelpLink("salesforce/delete-records.html")]
    public class SalesforceDelete : SalesforceOAuthBase
    {
        [Category("Salesforce Settings")]
        [DisplayName("Output File")]
        [Description("Enter the filepath to save Salesforce responses to.")]
        public QuaberiaObject OutputFile { get; set; }
        [Category("Salesforce Settings")]
        [DisplayName("Object Type")]
        [Description("Enter the object type you are deleting (e.g. Account).")]
        [Editor(typeof(DynamicOptionTypeEditor<OptionProviders.SalesforceObjectOptionProvider, SalesforceOAuthConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ObjectType { get; set; }
        /// <summary>
        /// Appended after the object type as the last URL segment.
        /// </summary>
        [Category("Salesforce Settings")]
        [DisplayName("Object Id")]
        [Description("Enter the ID of the object you want to delete (e.g. 08730000000Bp3zAAC).")]
        public QuaberiaObject ObjectId { get; set; }
        #region Constructor
        public SalesforceDelete()
            : base()
        {
            this.Name = "Salesforce Delete";
            // Default file for whatever the DELETE request returns.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "salesforce_delete_output.xml");
            ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ObjectId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Internal
        /// <summary>
        /// Fails when connecting fails, when the HTTP request fails, or when an exception escapes.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();
            try
            {
                // Connect must run first because it sets _connection, which supplies the URL parts
                // and the token used below.
                if (Connect())
                {
                    var objectType = (string)this.ObjectType;
                    var objectId = (string)this.ObjectId;

                    HttpTask httpTask = new HttpTask();
                    httpTask.Parent = this.Parent;
                    // For object type Account and Id 001X, the URL ends in /sobjects/Account/001X.
                    httpTask.Url = $"{_connection.InstanceUrl}/services/data/v{_connection.ApiVersion}/sobjects/{objectType}/{objectId}";
                    // No Input is set, so the request carries no body and no Content-Type header
                    // is added.
                    httpTask.OutputFile = OutputFile;
                    httpTask.Method = HttpMethod.DELETE;
                    httpTask.HeaderValues.Add(new Variable("Authorization", $"OAuth {_connection.AccessToken}"));
                    output = httpTask.Run(progress, log);
                    // The result follows httpTask.LastResult, so a rejected delete reports failure.
                    // The response file holds any error details.
                    this.LastResult = httpTask.LastResult;
                } else
                {
                    this.LastResult = ResultCode.Fail;
                }
               
            }
            catch (Exception exc)
            {
                // The exception itself is logged, and output keeps the empty object created before
                // the try unless Run had already replaced it.
                log.Error(exc);
                this.LastResult = ResultCode.Fail;
            }

            // Progress completes on success and failure alike.
            progress.Complete();
            return output;
        }
        #endregion
    }
}
