/*
 * Base for JobAdder tasks. RunInternal resolves the selected connection through the parent's
 * connection service, turns it into an API client, and then hands control to the derived task's
 * RunJobAdderInternal. The Connection field and the Client property are filled in just before that
 * call, so derived tasks can use both there but not earlier. Derived tasks pass Timeout and
 * Retries into each API request they make.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.JobAdder.ApiClient;

namespace Quaberia.SAAS.JobAdder
{
    /// <summary>
    /// Base Job Adder task that can be used to derive further Job Adder tasks.
    /// </summary>
    [SystemAttribute("Other", "JobAdder")]
    public abstract class JobAdderBase : Task, ILicense
    {
        //JobAdder connection associated with the current task.
        public JobAdderConnection Connection;

        /// <summary>
        /// The connection between this task and a JobAdder connection.
        /// </summary>
        [Category("JobAdder Connection"), DisplayName("Connection"),
        Description("The connection to JobAdder")]
        [Editor(typeof(ConnectionTypeEditor<JobAdderConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<JobAdderConnection> ConnectionPointer { get; set; }

        //JobAdder client to be used in derived tasks.
        protected ApiClient.JobAdderApiClient Client { get; private set; }

        /// <summary>
        /// Measured in minutes, so the default of 0.5 allows 30 seconds per request.
        /// </summary>
        [Category("Export Settings"), DisplayName("Timeout"),
        Description("The number of minutes to wait before the request times out.")]
        public double Timeout { get; set; } = 0.5;

        [Category("Export Settings"), DisplayName("Retries"),
        Description("The number of times to make a request to JobAdder where we receive unsucessful responses.")]
        public int Retries { get; set; } = 2;

        public JobAdderBase()
        {
            Name = "Job Adder";
            ConnectionPointer = new ConnectionPointer<JobAdderConnection>();
        }

        protected abstract QuaberiaObject RunJobAdderInternal(IProgress progress, ILog log, QuaberiaObject input);

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject();
            // A null result here means no usable connection is selected. That case takes the else
            // branch, and the task returns an empty object.
            Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

            if (Connection != null)
            {
                // Connect may first refresh and save the token. It throws when the connection
                // holds no access token, and that exception leaves this method before
                // progress.Complete is reached.
                Client = Connection.Connect(log, Parent.ConnectionService);
                Client.SaveAPIDataToFile = DebugLoggingEnabled;
                output = RunJobAdderInternal(progress, log, input);
            }
            else
            {
                Parent.Log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Job Adder"));
                LastResult = ResultCode.ConnectionFailed;
            }
            // Reached on both branches. Only an exception from Connect or the derived task skips
            // it.
            progress.Complete();
            return output;
        }
    }
}
