/*
 * Runs one named service operation against either the live or the sandbox client, depending on the
 * environment, and can save the request and response as XML files in the active workflow's working
 * directory. In sandbox mode the live request is mapped to the sandbox request type before the
 * call, and the sandbox response is mapped back, so callers get live types from both branches. The
 * operation is found by reflection from its name and a single request parameter, so both client
 * types need a method with that name and signature. Any failure is written to an exception file
 * and then rethrown.
 */
using System;
using System.ServiceModel;
using System.Reflection;
using System.IO;
using Quaberia.Core.Helpers;
using static Quaberia.Core.RunTime;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.CloudCommercePro.Clients
{
    public static class CloudCommerceProClient<LiveRequestObject, LiveClient, LiveResponseObject, SandboxRequestObject, SandboxClient, SandboxResponseObject>
    {
        /// <summary>
        /// Timestamp prefix for log file names, from the four-digit year down to ten-thousandths of
        /// a second.
        /// </summary>
        private static string DateFormat { get; set; } = "yyyyMMddHHmmssffff"; 

        public static LiveResponseObject ProcessLogRequestsMethod(bool logRequests, LiveRequestObject request, LiveClient client, SandboxClient sandboxClient, 
            string methodName, CloudCommerceProConnection.EnvironmentType environment, string file = "")
        {
            string filePath;
            // Taken once before the call, so the request, response and exception files of one call
            // share the same prefix.
            string currentDate = DateTime.Now.ToString(DateFormat);

            try
            {
                bool isSandbox = environment == CloudCommerceProConnection.EnvironmentType.Sandbox;
                // For example, a live call of Search with no file label gives "Live_Search", and a
                // sandbox call with file "getOrderById_7" gives "Sandbox_getOrderById_7". It is
                // assigned before anything can throw, so the catch block also uses the prefixed
                // label.
                file = string.Format("{0}_{1}", isSandbox ? "Sandbox" : "Live", !String.IsNullOrEmpty(file) ? file : methodName);

                if (isSandbox)
                {
                    Type type = sandboxClient.GetType();
                    SandboxRequestObject sandboxRequest = Quaberia.Ecommerce.CloudCommercePro.Helpers.SandboxHelper.Map<LiveRequestObject, SandboxRequestObject>(request);
                    // GetMethod matches on the name and the sandbox request type; if no method
                    // matches it returns null and Invoke throws into the catch. Exceptions raised
                    // inside the service method arrive wrapped in a TargetInvocationException.
                    SandboxResponseObject sandboxResponse = (SandboxResponseObject)type.GetMethod(methodName,
                                new Type[] { typeof(SandboxRequestObject) }).Invoke(sandboxClient, new object[] { sandboxRequest });

                    // The files are written only after the call returns, so a failed call leaves
                    // just an exception file. In this branch the files hold the sandbox-typed
                    // objects, not the mapped live ones.
                    if (logRequests)
                    {
                        // The path is passed through a QuaberiaObject of FileValue type and cast
                        // back to string before it is used.
                        filePath = (string)new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(ActiveWorkflow.WorkingDirectory, currentDate + "_" + file + "_request.xml"));
                        SerializeHelper.Serialize<SandboxRequestObject>(filePath, sandboxRequest);

                        filePath = (string)new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(ActiveWorkflow.WorkingDirectory, currentDate + "_" + file + "_response.xml"));
                        SerializeHelper.Serialize<SandboxResponseObject>(filePath, sandboxResponse);
                    }

                    return Quaberia.Ecommerce.CloudCommercePro.Helpers.SandboxHelper.Map<SandboxResponseObject, LiveResponseObject>(sandboxResponse);
                }
                else
                {
                    Type type = client.GetType();
                    LiveResponseObject response = (LiveResponseObject)type.GetMethod(methodName,
                                new Type[] { typeof(LiveRequestObject) }).Invoke(client, new object[] { request });

                    if (logRequests)
                    {
                        filePath = (string)new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(ActiveWorkflow.WorkingDirectory, currentDate + "_" + file + "_request.xml"));
                        SerializeHelper.Serialize<LiveRequestObject>(filePath, request);

                        filePath = (string)new QuaberiaObject(QuaberiaObjectType.FileValue, Path.Combine(ActiveWorkflow.WorkingDirectory, currentDate + "_" + file + "_response.xml"));
                        SerializeHelper.Serialize<LiveResponseObject>(filePath, response);
                    }

                    return response;
                }                
            }
            catch(Exception ex)
            {
                // The exception is wrapped so it can be serialized, then rethrown, so the caller
                // still sees the failure after the file is written.
                Objects.ClientException ce = new Objects.ClientException(ex);

                filePath = (string)new QuaberiaObject(QuaberiaObjectType.FileValue, 
                    Path.Combine(ActiveWorkflow.WorkingDirectory, currentDate + "_" + file + "_exception.xml"));
                SerializeHelper.Serialize<Objects.ClientException>(filePath, ce);

                throw ex;
            }
        }
    }
}
