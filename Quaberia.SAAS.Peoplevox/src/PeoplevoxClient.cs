/*
 * Wraps the generated Peoplevox SOAP client so that each call routed through it waits on the
 * connection's rate gate and can write its request and response to files. Each wrapper first takes
 * a timestamp, then optionally serializes the request, blocks on Connection.RateGate, calls the
 * inherited service method and optionally serializes the response. LogRequests and RateGate are
 * read from the PeoplevoxConnection assigned to Connection. That field must be set before any
 * call, as PeoplevoxConnection.Open does, or every wrapper throws a NullReferenceException.
 */
using System;
using System.IO;
using System.ServiceModel.Channels;

using Quaberia.Core;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;

using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox
{
    public class PeoplevoxClient : IntegrationServiceV4SoapClient
    {
        /// <summary>
        /// Eighteen digits, from year down to ten-thousandths of a second with the most significant
        /// first, so log file names sort by call time.
        /// </summary>
        public string DateFormat { get; set; } = "yyyyMMddHHmmssffff";

        /// <summary>
        /// Owning connection, which supplies the shared RateGate and the LogRequests switch, so one
        /// gate limits all calls made through this client.
        /// </summary>
        public PeoplevoxConnection Connection;

        /// <summary>
        /// Read once when the client is built: the active workflow's working directory, or an empty
        /// string when no workflow is active. With an empty string, Directory.Exists returns false
        /// and the guarded logs are skipped, while Path.Combine leaves just the bare file name.
        /// </summary>
        public string LogDirectory {
            get; set; } = RunTime.ActiveWorkflow != null ? RunTime.ActiveWorkflow.WorkingDirectory : "";

        public PeoplevoxClient(Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        { }

        /// <summary>
        /// The 'new' modifier hides the base Authenticate, so only calls made through a
        /// PeoplevoxClient reference get throttling and logging; a call through the base type goes
        /// straight to the service.
        /// </summary>
        public new IntegrationResponse Authenticate(string clientId, string username, string password)
        {
            // Taken before any wait at the gate, so the file name records when the call was
            // requested.
            string timestamp = DateTime.Now.ToString(DateFormat);

            // Blocks until the gate allows another call within the configured per-minute limit.
            Connection.RateGate.WaitToProceed();
            IntegrationResponse response = base.Authenticate(clientId, username, password);

            if (Connection.LogRequests && Directory.Exists(LogDirectory))
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, timestamp + "_Authenticate_response.txt"));
                SerializeHelper.Serialize(outputFile, response);
            }

            return response;
        }

        /// <summary>
        /// Logs the request before waiting at the gate and the response after the call, both with
        /// the same timestamp. For page 2 of template Items the files end in _Items_request_2.txt
        /// and _Items_response_2.txt.
        /// </summary>
        public new IntegrationResponse GetData(UserSessionCredentials UserSessionCredentials, PVXService.GetRequest getRequest)
        {
            string timestamp = DateTime.Now.ToString(DateFormat);

            if (Connection.LogRequests)
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, string.Format("{0}_{1}_request_{2}.txt", timestamp, getRequest.TemplateName, getRequest.PageNo)));
                SerializeHelper.Serialize(outputFile, getRequest);
            }


            Connection.RateGate.WaitToProceed();

            IntegrationResponse response = base.GetData(UserSessionCredentials, getRequest);

            if (Connection.LogRequests)
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, string.Format("{0}_{1}_response_{2}.txt", timestamp, getRequest.TemplateName, getRequest.PageNo)));
                SerializeHelper.Serialize(outputFile, response);
            }

            return response;
        }

        public new IntegrationResponse GetReportColumns(UserSessionCredentials UserSessionCredentials, string report)
        {
            string timestamp = DateTime.Now.ToString(DateFormat);

            Connection.RateGate.WaitToProceed();
            IntegrationResponse response = base.GetReportColumns(UserSessionCredentials, report);

            if (Connection.LogRequests && Directory.Exists(LogDirectory))
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, timestamp + "_" + report + "_GetReportColumns_response.txt"));
                SerializeHelper.Serialize(outputFile, response);
            }

            return response;
        }

        /// <summary>
        /// Follows the same pattern as GetData, naming files from the report request's TemplateName
        /// and PageNo.
        /// </summary>
        public new IntegrationResponse GetReportData(UserSessionCredentials UserSessionCredentials, GetReportRequest getReportRequest)
        {
            string timestamp = DateTime.Now.ToString(DateFormat);

            if (Connection.LogRequests)
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, string.Format("{0}_{1}_request_{2}.txt", timestamp, getReportRequest.TemplateName, getReportRequest.PageNo)));
                SerializeHelper.Serialize(outputFile, getReportRequest);
            }

            Connection.RateGate.WaitToProceed();

            IntegrationResponse response = base.GetReportData(UserSessionCredentials, getReportRequest);

            if (Connection.LogRequests)
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, string.Format("{0}_{1}_response_{2}.txt", timestamp, getReportRequest.TemplateName, getReportRequest.PageNo)));
                SerializeHelper.Serialize(outputFile, response);
            }

            return response;
        }

        public new IntegrationResponse GetSaveTemplate(UserSessionCredentials UserSessionCredentials, string template)
        {
            string timestamp = DateTime.Now.ToString(DateFormat);

            Connection.RateGate.WaitToProceed();
            IntegrationResponse response = base.GetSaveTemplate(UserSessionCredentials, template);

            if (Connection.LogRequests && Directory.Exists(LogDirectory))
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, timestamp + "_" + template + "_GetSaveTemplate_response.txt"));
                SerializeHelper.Serialize(outputFile, response);
            }

            return response;
        }

        /// <summary>
        /// Not marked 'new': the extra record argument makes this an overload, and the two-argument
        /// SaveData call inside resolves to the inherited service method. The record text goes into
        /// both file names.
        /// </summary>
        public IntegrationResponse SaveData(UserSessionCredentials UserSessionCredentials, SaveRequest saveDataRequest, string record)
        {
            string timestamp = DateTime.Now.ToString(DateFormat);

            if (Connection.LogRequests)
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, timestamp + "_" + record + "_" + saveDataRequest.TemplateName + "_request.txt"));
                SerializeHelper.Serialize(outputFile, saveDataRequest);
            }

            Connection.RateGate.WaitToProceed();
            IntegrationResponse response = SaveData(UserSessionCredentials, saveDataRequest);

            if (Connection.LogRequests)
            {
                QuaberiaObject outputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(LogDirectory, timestamp + "_" + record + "_" + saveDataRequest.TemplateName + "_response.txt"));
                SerializeHelper.Serialize(outputFile, response);
            }

            return response;
        }
    }
}
