using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Helpers;
using DatabaseTypeEnum = Quaberia.Core.Database.DatabaseTypeEnum;

namespace Quaberia.UI
{
    /// <summary>
    /// Copies the records of the SQL Server Compact Quaberia or log database into the SQLite or
    /// SQL Server database chosen in the options.
    /// </summary>
    public class DatabaseMigrationForm : Form
    {
        private readonly bool _quaberiaDb;
        private readonly DatabaseTypeEnum _target;
        private readonly string _connectionString;
        private readonly Label _lblStatus = new Label { Dock = DockStyle.Fill, Text = "Click Migrate to copy the records into the new database." };

        public DatabaseMigrationForm(bool quaberiaDb, DatabaseTypeEnum target, string connectionString)
        {
            _quaberiaDb = quaberiaDb;
            _target = target;
            _connectionString = connectionString;

            var btnMigrate = new Button { Text = "&Migrate", Dock = DockStyle.Bottom };
            btnMigrate.Click += (s, e) => Migrate();
            Controls.Add(_lblStatus);
            Controls.Add(btnMigrate);
            ClientSize = new Size(380, 100);
            StartPosition = FormStartPosition.CenterParent;
            Text = quaberiaDb ? "Migrate the Quaberia Database" : "Migrate the Log Database";
        }

        private void Migrate()
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            worker.ProgressChanged += (s, e) => _lblStatus.Text = e.UserState as string ?? _lblStatus.Text;
            try
            {
                var toSqlServer = _target == DatabaseTypeEnum.SqlServer;
                if (_quaberiaDb && toSqlServer) DatabaseMigrationHelper.MigrateQuaberiaDatabaseToSqlServer(_connectionString, worker, null);
                else if (_quaberiaDb) DatabaseMigrationHelper.MigrateQuaberiaDatabaseToSQLite(worker, null);
                else if (toSqlServer) DatabaseMigrationHelper.MigrateLogDatabaseToSqlServer(_connectionString, worker, null);
                else DatabaseMigrationHelper.MigrateLogDatabaseToSQLite(worker, null);
                _lblStatus.Text = "The records were copied.";
            }
            catch (Exception ex)
            {
                _lblStatus.Text = "The migration failed: " + ex.Message;
            }
        }
    }
}
