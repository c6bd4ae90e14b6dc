/*
 * Provides the shared run sequence for every Sage Business Cloud Accounting task typed on a record
 * class T. RunInternal resolves the selected connection and connects to get an API client. It then
 * creates an empty company container and calls Initialise, the subclass's RunSageOneInternal and
 * Deinitialise, in that order. Subclasses supply the resource name, the way to pick the list of T
 * out of a company container, and the actual work, sharing Client and SageOneCompany with this
 * class. Errors are caught here and become a Fail result and a log entry instead of propagating.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using WeltaFen.SageOne.Api;
using Quaberia.Core.Extensions;

namespace WeltaFen.SageOne
{
    [SystemAttribute("Accounting", "Sage Business Cloud Accounting")]
    public abstract class SageOneBase<T>: Task, ILicense, IConvertableConnectionTask<SageOneConnection>
        where T: Api.Objects.BaseSageOneObject, new()
    {
        /// <summary>
        /// Resolved afresh from ConnectionPointer on each run; null means no connection was chosen
        /// in the task settings.
        /// </summary>
        private SageOneConnection SageOneConnection;
        protected Api.SageOneApiClient Client {get; private set;}

        #region Connection Settings
        #region Connection
        [DisplayName("Sage Business Cloud Accounting Connection")]
        [Description("Select the Sage Business Cloud Accounting connection details to use.")]
        [Editor(typeof(ConnectionTypeEditor<SageOneConnection>), typeof(UITypeEditor))]
        [Category("Connection Settings")]
        public ConnectionPointer<SageOneConnection> ConnectionPointer {get;set;}
        #endregion
        #endregion

        protected Api.Objects.SageOneCompany SageOneCompany;

        public SageOneBase()
        {
            ConnectionPointer = new ConnectionPointer<SageOneConnection>();
        }

        #region Abstract Template Methods
        protected abstract string GetResource();
        protected abstract List<T> GetCollection(Api.Objects.SageOneCompany company);
        protected abstract QuaberiaObject RunSageOneInternal();
        #endregion

        #region Virtual Template Methods
        protected virtual void Initialise() {}
        protected virtual void Deinitialise() {}
        #endregion

        #region Task Inherited Methods
        /// <summary>
        /// The returned object starts empty and is replaced only when RunSageOneInternal returns,
        /// so every failure path returns an empty object. Deinitialise runs only when
        /// RunSageOneInternal returns normally; an exception skips it.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var ret = new QuaberiaObject();
            this.SageOneConnection = this.ConnectionPointer.GetConnection(Parent.ConnectionService);
            try
            {
                if(this.SageOneConnection != null)
                {
                    Client = SageOneConnection.Connect(Parent.ConnectionService);
                    // A fresh container for each run, so records from a previous run are not
                    // carried over; the import subclass replaces it with the deserialized input
                    // file.
                    SageOneCompany = new Api.Objects.SageOneCompany();

                    Initialise();

                    ret = RunSageOneInternal();

                    Deinitialise();
                }
                else
                {
                    LastResult = ResultCode.Fail;
                    log.Error($"No connection to {"Sage Business Cloud Accounting"} has been selected in the task settings.");
                }
            }
            catch (WebException webException)
            {
                // When the exception carries an HTTP response, the response body is logged;
                // otherwise only the exception message is logged.
                var result = webException.Response is HttpWebResponse response ? new System.IO.StreamReader(response.GetResponseStream()).ReadToEnd() : webException.Message;
                LastResult = ResultCode.Fail;
                log.Error(result);
            }
            catch(ConnectionException ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
                // Connection failures, including the expired refresh token and failed refresh
                // thrown by SageOneConnection, also trigger an email report.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
            }
            catch(Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }

            // Progress is marked complete on every path, including after a caught failure.
            progress.Complete();
            return ret;
        }
        #endregion
    }
}
