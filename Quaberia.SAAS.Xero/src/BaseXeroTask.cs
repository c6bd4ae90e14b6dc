/*
 * Base class for every task that talks to Xero. `RunInternal` resolves the connection through
 * `ConnectionPointer`, checks it is valid and connects. It then calls the `Initialise` hook and
 * the subclass's `RunXeroInternal`. Xero API, connection and other errors are caught, logged and
 * turned into a failed `LastResult` rather than thrown; connection problems also send a failure
 * report. `ProcessError` turns an encoded OAuth error message into readable text. `GetMapper`
 * builds a two-way AutoMapper mapping between a Quaberia type and a Xero type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Net;
using System.Web;
using System.Xml.Serialization;
using AutoMapper;
using Xero.Api.Core;
using Xero.Api.Infrastructure.Exceptions;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Task = Quaberia.Core.Task;

namespace Quaberia.SAAS.Xero
{
    [Serializable()]
    [SystemAttribute("Accounting", "Xero")]
    public abstract class BaseXeroTask : Task
    {
        [NonSerialized, XmlIgnore]
        private Objects.BaseXeroConnection _connection;

        [DisplayName("Xero Connection")]
        [Description("The connection to Xero.")]
        [Category("Connection Settings")]
        [Editor(typeof(ConnectionTypeEditor<Objects.BaseXeroConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<Objects.BaseXeroConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Set only for the duration of a run and cleared afterwards, so it is null outside
        /// `RunXeroInternal`.
        /// </summary>
        protected XeroCoreApi XeroApi { get; private set; }

        public BaseXeroTask()
            : base()
        {
            ConnectionPointer = new ConnectionPointer<Objects.BaseXeroConnection>();
        }

        protected virtual void Initialise()
        { }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject retVal = new QuaberiaObject();

            try
            {
                _connection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (_connection != null)
                {
                    if (_connection.IsValid())
                    {
                        XeroApi = _connection.Connect();
                        // Called after `XeroApi` is assigned, so overrides may use the connected
                        // API.
                        Initialise();
                        retVal = RunXeroInternal(progress, log, input);
                    }
                    else
                        throw new ConnectionException("The connection to Xero is not valid, please re-authenticate with Xero by editing the connection.", _connection);
                }
                else
                    throw new Exception("No connection to Xero.");
            }
            catch (XeroApiException ex)
            {
                // An Unauthorized response also triggers a connection failure report inside
                // `ProcessRuntimeError`.
                var msg = ProcessRuntimeError(ex);
                log.Error(msg);
                LastResult = ResultCode.Fail;
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
                // Invalid connections are both logged and reported by email so the user can
                // re-authenticate.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }

            // On any failure, `retVal` is still the empty object created at the start.
            XeroApi = null;
            progress.Complete();
            return retVal;
        }

        protected abstract QuaberiaObject RunXeroInternal(IProgress progress, ILog log, QuaberiaObject input);

        public static string ProcessError(XeroApiException ex)
        {
            var message = HttpUtility.UrlDecode(ex.Message);
            // The decoded message is treated as query-string pairs, e.g.
            // `oauth_problem=token_expired&oauth_problem_advice=renew` becomes "token_expired -
            // renew".
            var messageBits = message.Split('&');
            var problem = string.Empty;
            var advice = string.Empty;
            foreach (var messqage in messageBits)
            {
                if (messqage.StartsWith("oauth_problem="))
                    problem = messqage.Substring(messqage.IndexOf('=') + 1);
                else if (messqage.StartsWith("oauth_problem_advice="))
                    advice = messqage.Substring(messqage.IndexOf('=') + 1);
            }
            var friendlyMessage = problem + " - " + advice;
            // If neither key was found, the combined text is just " - ", so the decoded original
            // message is returned instead.
            if (friendlyMessage != " - ")
                message = friendlyMessage;

            return message;
        }

        public string ProcessRuntimeError(XeroApiException ex)
        {
            string message = ProcessError(ex);

            if (ex.Code == HttpStatusCode.Unauthorized)
            {
                // The report uses the runtime's active workflow and its log, not the task's
                // `Parent`.
                EmailReportHelper.SendConnectionFailureReport(_connection, message, Quaberia.Core.RunTime.ActiveWorkflow, Quaberia.Core.RunTime.ActiveWorkflow.Log);
            }

            return message;
        }

        public AutoMapper.IMapper GetMapper<TQuaberia, TXero>()
        {
            // A new configuration is built on every call, with maps in both directions relying on
            // AutoMapper's default member matching.
            var config = new AutoMapper.MapperConfiguration(delegate(IMapperConfigurationExpression cfg)
            {
                cfg.CreateMap<TQuaberia, TXero>();
                cfg.CreateMap<TXero, TQuaberia>();
            });
            return config.CreateMapper();
        }
    }
}
