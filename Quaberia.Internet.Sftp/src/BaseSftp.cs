using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Internet.Sftp.Objects;

using Quaberia.Core;
using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Serializers;

using SBSimpleSftp;

namespace Quaberia.Internet.Sftp
{
    /// <summary>
    /// 	A base task for SFTP tasks
    ///    Contains all the common properties for the SFTP tasks
    /// </summary>
    [Serializable]
    public abstract class BaseSftp : Quaberia.Core.Task, Quaberia.Core.Interfaces.ILicense
    {
        /// <summary>
        /// The SFTP client
        /// </summary>
        protected TElSimpleSFTPClient Client;
        /// <summary>
        /// Key store file kept in the runtime data directory, so it is shared by every SFTP task
        /// that runs under the same runtime.
        /// </summary>
        private string KeyStorageFile
        {
            get { return Path.Combine(RunTime.DataDirectory, "SSHKeyStore.dat"); }
        }

        /// <summary>
        /// Gets or sets the SFTP connection to used by the task
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("SFTP Connection")]
        [Description("The connection to the SFTP server")]
        [Editor(typeof(ConnectionTypeEditor<SftpConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<SftpConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Gets or sets the directory.
        /// </summary>
        /// <value>
        /// The directory.
        /// </value>
        [Category("File Settings")]
        [DisplayName("Directory")]
        [Description("Full path to location from base of the SFTP account.")]
        public QuaberiaObject Directory { get; set; }

        /// <summary>
        /// Backing field for Retries; the setter keeps it at zero or above, so Retry always makes
        /// at least one attempt.
        /// </summary>
        private int _retries;

        /// <summary>
        /// Get or sets the number of times the task shold attempt to retry the operation if it fails
        /// </summary>
        /// <value>
        /// The retries.
        /// </value>
        [Category("Options")]
        [DisplayName("Retries")]
        [Description("The number of times to retry the operation if it fails")]
        public int Retries
        {
            get { return _retries; }
            set
            {
                // A negative value is stored as 0 rather than rejected, which means no retries,
                // only the single first attempt.
                if (value >= 0)
                    _retries = value;
                else
                    _retries = 0;
            }
        }

        #region Private old properties kept for upgrading to use a connection

        /// <summary>
        /// Gets or sets the SFTP server to list files from.
        /// </summary>
        /// <value>
        /// The SFTP server to list files from.
        /// </value>
        [Browsable(false)]
        public QuaberiaObject Server { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [Browsable(false)]
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        [Browsable(false)]
        public QuaberiaObject Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [Browsable(false)]
        public QuaberiaObject Password { get; set; }

        /// <summary>
        /// Gets or sets the type of authentication for the connection.
        /// </summary>
        [Browsable(false)]
        public Enums.AuthenticationType AuthType { get; set; }

        /// <summary>
        /// Gets or sets the private key file.
        /// </summary>
        /// <value>
        /// The private key file.
        /// </value>
        [Browsable(false)]
        public QuaberiaObject PrivateKeyFile { get; set; }

        /// <summary>
        /// Gets or sets the passphrase.
        /// </summary>
        /// <value>
        /// The passphrase.
        /// </value>
        [Browsable(false)]
        public QuaberiaObject Passphrase { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the BaseSftp class
        /// </summary>
        /// 
        public BaseSftp()
        {
            ConnectionPointer = new ConnectionPointer<SftpConnection>();
            // One retry by default, so each retried operation is attempted at most twice.
            this.Retries = 1;

            //default old properties
            Server = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Defaults for the legacy inline settings; Upgrade reads these when it builds a saved
            // connection for tasks serialized before 2.0.
            Port = 22;
            Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            PrivateKeyFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Passphrase = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Connect to the SFTP Server, using the Server, Port and account details from the task
        /// </summary>
        /// <returns> TRUE if the connection was successfully established </returns>
        /// 
        protected bool Connect()
        {
            // Stays false on every failure path, including exceptions, so callers only see a bool
            // and the error goes to the workflow log.
            var returner = false;

            try
            {
                // get our connection
                var sftpConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (sftpConnection == null)
                {
                    Parent.Log.Error("No SFTP connection has been specified");
                    return false;
                }

                // The client is taken from the connection object rather than created here, so its
                // lifetime belongs to the connection service, not to this task.
                if (sftpConnection.Connect(PersistentConnectionService.Instance, Parent.Log))
                {
                    Client = sftpConnection.Client;
                    // The progress handler is attached on every successful Connect; Disconnect
                    // must detach it, or later runs would stack up duplicate handlers on the same
                    // client.
                    Client.OnProgress += Client_OnProgress;
                    returner = true;
                }
            }
            catch (Exception exc)
            {
                Parent.Log.Error(exc);
            }

            return returner;
        }

        private void Client_OnProgress(object Sender, long Total, long Current, ref bool Cancel)
        {
            // Guards against dividing by zero when the total size is unknown or 0. Example:
            // Current 512 of Total 2048 reports 25.
            if (Total > 0)
                Parent.Progress.Update(Convert.ToInt32(((double)Current / Total) * 100));
        }

        /// <summary>
        /// Disconnect from the SFTP Server
        /// </summary>
        protected void Disconnect()
        {
            // Only detaches the progress handler; the session itself stays open for the connection
            // service to reuse.
            if (Client != null)
                Client.OnProgress -= Client_OnProgress;
        }

        /// <summary>
        /// Joins with exactly one slash. Example: "in/" and "/a.txt" give "in/a.txt", and an empty
        /// directory gives "a.txt". A directory of "/" trims to empty, so the result has no leading
        /// slash.
        /// </summary>
        public string GenerateUri(string directory, string file)
        {
            directory = directory.TrimEnd('/');
            file = file.TrimStart('/');

            string filename;
            if (!string.IsNullOrEmpty(directory))
                filename = string.Format("{0}/{1}", directory, file);
            else
                filename = file;

            return filename;
        }

        /// <summary>
        /// Retry the specified function
        /// </summary>
        /// <typeparam name="T">Return type of the function</typeparam>
        /// <param name="method">Method to retry</param>
        /// <param name="operationDescription">describe the action carried out by the function</param>
        /// <returns>The result of the specified function</returns>
        public T Retry<T>(Func<T> method, string operationDescription)
        {
            // Total attempts are Retries + 1. Example: Retries 2 gives three tries and two
            // warnings before the last exception is rethrown.
            var retries = Retries + 1;

            while (true)
            {
                try
                {
                    return method();
                }
                catch (Exception exc)
                {
                    // The warning reports how many attempts remain. With Retries 1 the first
                    // failure logs "retried 1 more time" with no plural s.
                    retries--;

                    // A bare throw rethrows with the original stack trace, so the caller's catch
                    // logs the real failure.
                    if (retries == 0)
                        throw;

                    var maybeS = retries != 1 ? "s" : string.Empty;
                    Parent.Log.Warning(string.Format("An error occurred when {0}: {1}{2}The operation will be retried {3} more time{4}", operationDescription, exc.Message, Environment.NewLine, retries, maybeS));
                }
            }
        }

        /// <summary>
        /// Retry the specified action
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="operationDescription">describe the action being carried out by the function</param>
        public void Retry(Action method, string operationDescription)
        {
            // Same attempt counting as the generic overload; break leaves the loop on the first
            // success.
            var retries = Retries + 1;

            while (true)
            {
                try
                {
                    method();
                    break;
                }
                catch (Exception exc)
                {
                    retries--;

                    if (retries == 0)
                        throw;

                    var maybeS = retries != 1 ? "s" : string.Empty;
                    Parent.Log.Warning(string.Format("An error occurred when {0}: {1}{2}The operation will be retried {3} more time{4}", operationDescription, exc.Message, Environment.NewLine, retries, maybeS));
                }
            }
        }

        /// <summary>
        /// Called when Upgrading tasks, used to upgrade from pre 2.0 to swich to persistent SFTP connections.
        /// </summary>
        /// <param name="serializedVersion">The TaskVersion specified when the task was originally serialized.</param>
        public override void Upgrade(Version serializedVersion)
        {
            // Only tasks saved before 2.0 are converted; later ones already hold a
            // ConnectionPointer.
            var upgradeVersion = new Version("2.0.0");
            if (!this.ShouldUpgrade(serializedVersion, upgradeVersion)) return;

            // we need to upgrade the connection settings to the new connection manager
            var svr = Server.GetObjectValue(true);
            // Values are resolved now and stored in the saved connection as fixed values.
            var username = Username.GetObjectValue(true);
            var password = Password.GetObjectValue(true);
            var privateKeyFile = PrivateKeyFile.GetObjectValue(true);
            var passphrase = Passphrase.GetObjectValue(true);

            var conn = new SftpConnection
            {
                Title = $"SFTP Connection to {svr}",
                Server = svr,
                Port = Port,
                Username = username,
                Password = password,
                AuthType = AuthType,
                PrivateKeyFile = privateKeyFile,
                Passphrase = passphrase
            };

            try
            {
                using (var svc = new ConnectionService())
                {
                    // A matching connection that already exists is reused, so upgrading several
                    // tasks pointing at one server does not create copies.
                    var saved = (SftpConnection) svc.SaveConnectionAvoidingDuplicates(conn);
                    ConnectionPointer = new ConnectionPointer<SftpConnection>(saved);
                }

                // only set if the upgrade was successful
                serializedVersion = upgradeVersion;
            }
            catch (Exception exception)
            {
                // A failed conversion is logged but not rethrown, so loading the task continues
                // with an empty connection pointer.
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Error(
                        new Exception("An error occurred which prevented the SFTP connection being converted to a newer format",
                            exception));
            }
        }
    }

    /// <summary>
    /// The type of authentication to use for the connection.
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// The type of authentication to use for the connection.
        /// </summary>
        public enum AuthenticationType
        {
            /// <summary>
            /// Connect to the SFTP using a password.
            /// </summary>
            Password = 0,
            /// <summary>
            /// Connect to the SFTP using a private key certificate.
            /// </summary>
            PublicKey = 1
        }
    }
}
