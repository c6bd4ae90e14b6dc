/*
 * Entity Framework context for the main database, together with the schema upgrade that brings an
 * existing database up to version 9. Upgrade runs numbered steps in order through table, column
 * and index helpers inherited from BaseDatabase. Each step is guarded by the stored version and
 * records its new version as soon as it finishes. A flag passed at construction turns off database
 * generation for Truth.Id so that callers can write explicit ids, and the cache key keeps that
 * model separate from the normal one.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlServerCe;
using System.IO;
using Quaberia.Core.Database.Tables;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.Database
{
    public class QuaberiaDatabase : BaseDatabase, IDbModelCacheKeyProvider
    {
        private readonly bool _allowIdentityInsert;

        /// <summary>
        /// Entity Framework caches the built model per key. With a single key, whichever model was
        /// built first, with or without identity insert, would be reused for both kinds of context.
        /// </summary>
        string IDbModelCacheKeyProvider.CacheKey
        {
            get { return _allowIdentityInsert ? "QuaberiaDatabase.IdentityInsert" : "QuaberiaDatabase"; }
        }

        #region Constructor
        public QuaberiaDatabase(DbConnection connection) : base(connection) { }
        public QuaberiaDatabase() : base(DatabaseConnectionManager.Instance.OpenConnection(DatabaseConnectionHelper.GetQuaberiaDatabaseConnection())) { }
        public QuaberiaDatabase(DbConnection dbConnection, bool allowIdentityInsert) : this(dbConnection)
        {
            _allowIdentityInsert = allowIdentityInsert;
        }
        #endregion

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // OnModelCreating runs only when the model for the current cache key is first built,
            // so this setting applies to every context that shares the identity-insert key.
            if (_allowIdentityInsert)
            {
                modelBuilder.Entity<Truth>()
                    .Property(x => x.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            }
        }

        #region DbSets
        public DbSet<Truth> Truth { get; set; }
        public DbSet<SerializedConnection> ConnectionTable { get; set; }
        public DbSet<SerializedCommit> CommitTable { get; set; }
        #endregion

        public static void SqlCeUpgradeIfNeeded()
        {
            // Runs only when the SQL CE file exists and SQL CE 4 is installed. The as cast yields
            // null if the helper returns a different connection type.
            if (File.Exists(RunTime.QuaberiaSdfFile) && DatabaseConnectionHelper.IsSqlCe4Installed())
                SqlCeUpgradeIfNeeded(DatabaseConnectionHelper.GetQuaberiaDatabaseSqlCeConnection() as SqlCeConnection);
        }

        public override void Upgrade()
        {
            var databaseVersion = GetCurrentDatabaseVersion();
            // Example: a database at version 4 skips the first four blocks, runs steps 5 to 9 and
            // ends at version 9. A database below version 1 runs every step.
            if (databaseVersion < 1)
            {
                // These column lists use the INTEGER IDENTITY PRIMARY KEY form, which
                // SQLiteQueryProvider.CreateTable rewrites to AUTOINCREMENT.
                CheckTable("Truth", "Id INTEGER IDENTITY PRIMARY KEY, Profile NVARCHAR(255), Type NVARCHAR(255), InternalId NVARCHAR(255), ExternalId NVARCHAR(255), Hash DECIMAL, Collection NVARCHAR(255), Purge SMALLINT, Created DATETIME, Modified DATETIME");
                CheckTable("Connection", "Id NVARCHAR(50) PRIMARY KEY, Data NVARCHAR (4000)");
                CheckColumnCharacterLength("Truth", "ExternalId", "NVARCHAR", 255);
                CreateTruthIndexes();
                databaseVersion = 1;
                // Each block updates both the stored version and the local counter, so the next
                // guard sees the new value.
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 2)
            {
                // The Truth indexes are removed before ExternalId is widened from 255 to 4000
                // characters and are rebuilt afterwards, so the column is altered while no index
                // is on it.
                RemoveTruthIndexes();
                CheckColumnCharacterLength("Truth", "ExternalId", "NVARCHAR", 4000);
                CreateTruthIndexes();
                databaseVersion = 2;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 3)
            {
                CheckColumn("Connection", "Title", "NVARCHAR(255)");
                CheckColumn("Connection", "Type", "NVARCHAR(255)");
                databaseVersion = 3;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 4)
            {
                CheckColumn("Connection", "IsDefault", "BIT NOT NULL DEFAULT 0");
                databaseVersion = 4;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 5)
            {
                // Job, JobItem and Log are dropped before being recreated, so any rows they held
                // are lost at this step.
                DropTable("Job");
                DropTable("JobItem");
                DropTable("Log");
                CheckTable("Job", "Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR(50) NOT NULL, StartDate DATETIME, EndDate DATETIME, Result NVARCHAR(50)");
                CheckTable("JobItem", "Id INTEGER IDENTITY PRIMARY KEY, JobNumber INT NOT NULL, TaskName NVARCHAR (100), StartDate DATETIME, EndDate DATETIME, Result NVARCHAR (100), InCount INT, OutCount INT, ErrorCount INT");
                CheckTable("Log", "Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR (50), TaskId NVARCHAR (50), LogType NVARCHAR (100) NOT NULL, Date DATETIME, JobNumber INT, Message NVARCHAR (4000)");
                databaseVersion = 5;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 6)
            {
                // Job is dropped and recreated again with the same column list as in step 5, which
                // loses its rows once more.
                DropTable("Job");
                CheckTable("Job", "Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR(50) NOT NULL, StartDate DATETIME, EndDate DATETIME, Result NVARCHAR(50)");
                databaseVersion = 6;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 7)
            {
                CheckTable("Commits", "Id INTEGER IDENTITY PRIMARY KEY, CommitId NVARCHAR(50) NOT NULL, Author NVARCHAR(50), Committer NVARCHAR(50), Message NVARCHAR(4000), WorkflowId NVARCHAR(50), Date DATETIME, IP NVARCHAR(4000)");
                databaseVersion = 7;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 8)
            {
                CheckColumn("Connection", "ExpiryNotificationDate", "DATETIME");
                CheckColumn("Connection", "ExpiryNotificationSent", "BIT NOT NULL DEFAULT 0");
                databaseVersion = 8;
                SetCurrentDatabaseVersion(databaseVersion);
            }
            if (databaseVersion < 9)
            {
                CheckColumn("Connection", "IsRemote", "BIT NOT NULL DEFAULT 0");
                databaseVersion = 9;
                SetCurrentDatabaseVersion(databaseVersion);
            }
        }

        private void CreateTruthIndexes()
        {
            // Creates six indexes: two composite ones over Profile and Type, one with ExternalId
            // and one with InternalId, then single-column ones on Id, InternalId, ExternalId and
            // Profile.
            CheckIndex("quaberia_import_ignore_collection", "Truth", "Profile, Type, ExternalId");
            CheckIndex("quaberia_export_ignore_collection", "Truth", "Profile, Type, InternalId");
            CheckIndex("quaberia_export_id", "Truth", "Id");
            CheckIndex("quaberia_export_internal_id", "Truth", "InternalId");
            CheckIndex("quaberia_export_external_id", "Truth", "ExternalId");
            CheckIndex("quaberia_export_profile", "Truth", "Profile");
        }
        private void RemoveTruthIndexes()
        {
            DropIndex("Truth", "quaberia_import_ignore_collection");
            DropIndex("Truth", "quaberia_export_ignore_collection");
            DropIndex("Truth", "quaberia_export_id");
            DropIndex("Truth", "quaberia_export_internal_id");
            DropIndex("Truth", "quaberia_export_external_id");
            // Also drops an index named ExternalId, which CreateTruthIndexes does not create.
            DropIndex("Truth", "ExternalId");
            DropIndex("Truth", "quaberia_export_profile");
        }
    }
}
