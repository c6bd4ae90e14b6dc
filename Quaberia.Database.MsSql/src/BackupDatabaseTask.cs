using System;
using System.ComponentModel;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Quaberia.Database.MsSql
{
    /// <summary>
    /// Task that writes a full backup of the selected connection's Database to OutputFile through
    /// SMO, connecting with the connection's Instance, Username and Password directly rather than
    /// through the base class's open connection.
    /// </summary>
    [Serializable]
    public class BackupDatabaseTask : BaseMsSqlTask
    {
        [Category("Backup Settings")]
        [DisplayName("Output File")]
        [Description("")]
        public QuaberiaObject OutputFile { get; set; }

        public BackupDatabaseTask()
        {
            Name = "MS SQL Backup Database";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "ms_sql_backup_database_output.bak");
        }

        /// <summary>
        /// Runs this task
        /// </summary>
        /// <param name="log">The log to write to</param>
        /// <param name="input">The input for this task</param>
        /// <returns>The result of this task</returns>
        protected override QuaberiaObject RunMsSqlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            // The implicit conversion gives the path as resolved from the task's settings; the
            // backup runs on the SQL Server side, so the path must be reachable by the server
            // process.
            string filename = OutputFile;

            // Connect to the SQL server
            ServerConnection serverConnection = new ServerConnection(MsSqlConnection.Instance, MsSqlConnection.Username, MsSqlConnection.Password);
            Server server = new Server(serverConnection);

            // The file is created and its permissions are set only when it does not already exist;
            // an existing file keeps whatever permissions it already has.
            if (!File.Exists(filename))
            {
                // Ensure the directory exists
                string directory = Path.GetDirectoryName(filename);
                if (!Directory.Exists(directory))
                {
                    // Creates all missing directories in the path.
                    Directory.CreateDirectory(directory);
                }

                // Create an empty backup file
                using (File.Create(filename))
                {
                    // Give the SQL Server service account access to the file
                    IdentityReference serviceAccount = GetServiceAccountIdentity(server);
                    // The access rule is added while the handle from File.Create is still open, so
                    // the file exists when its security descriptor is read and written back.
                    FileSecurity fileSecurity = File.GetAccessControl(filename);
                    fileSecurity.AddAccessRule(new FileSystemAccessRule(serviceAccount, FileSystemRights.FullControl, AccessControlType.Allow));
                    File.SetAccessControl(filename, fileSecurity);
                }
            }

            // Create the backup device
            BackupDeviceItem backupDevice = new BackupDeviceItem(filename, DeviceType.File);

            // Set up the backup
            Backup backupHead = new Backup();
            backupHead.Database = MsSqlConnection.Database;
            // Initialize overwrites any backup sets already in the file instead of appending to
            // them.
            backupHead.Initialize = true; // Overwrite existing backup files
            backupHead.Devices.Add(backupDevice);

            // Perform the backup
            backupHead.SqlBackup(server);

            LastResult = ResultCode.Success;

            progress.Complete();
            return result;
        }

        /// <summary>
        /// LocalSystem is not a resolvable account name, so it is mapped to its well-known SID; any
        /// other service account name is used as an NTAccount.
        /// </summary>
        private static IdentityReference GetServiceAccountIdentity(Server server)
        {
            string account = server.ServiceAccount;
            if (string.Equals(account, "LocalSystem", StringComparison.OrdinalIgnoreCase))
            {
                return new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
            }

            return new NTAccount(account);
        }
    }
}
