using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quaberia.Core.Database
{
	/// <summary>
	/// The log database.
	/// </summary>
	public class LogDatabase : BaseDatabase, IDbModelCacheKeyProvider
	{
		/// <summary>
		/// The _allow identity insert.
		/// </summary>
		private readonly bool _allowIdentityInsert;

		/// <summary>
		/// Gets the model cache key, which keeps a separate model for each identity insert setting.
		/// </summary>
		string IDbModelCacheKeyProvider.CacheKey
		{
			get { return GetType().FullName + ":" + _allowIdentityInsert; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LogDatabase"/> class.
		/// </summary>
		/// <param name="connection">
		/// The connection.
		/// </param>
		public LogDatabase(DbConnection connection) : base(connection)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="LogDatabase"/> class.
		/// </summary>
		public LogDatabase() : base(DatabaseConnectionManager.Instance.OpenConnection(Helpers.DatabaseConnectionHelper.GetLogDatabaseConnection()))
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="LogDatabase"/> class.
		/// </summary>
		/// <param name="dbConnection">
		/// The db connection.
		/// </param>
		/// <param name="allowIdentityInsert">
		/// The allow identity insert.
		/// </param>
		public LogDatabase(DbConnection dbConnection, bool allowIdentityInsert) : this(dbConnection)
		{
			// The flag is set in the constructor, before the model is built on first use. EF
			// caches the model per context type and flag value, so each flag value gets its
			// own model.
			_allowIdentityInsert = allowIdentityInsert;
		}

		/// <summary>
		/// The on model creating.
		/// </summary>
		/// <param name="modelBuilder">
		/// The model builder.
		/// </param>
		protected override void OnModelCreating(DbModelBuilder modelBuilder)
		{
			if (_allowIdentityInsert)
			{
				// With identity turned off, the Ids the caller supplies are written as they are,
				// which allows rows to be copied with their original keys.
				modelBuilder.Entity<Job>().Property(x => x.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
				modelBuilder.Entity<JobItem>().Property(x => x.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
				modelBuilder.Entity<LogEntry>().Property(x => x.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
			}
		}

		/// <summary>
		/// Gets or sets the job table.
		/// </summary>
		public DbSet<Job> JobTable { get; set; }
		/// <summary>
		/// Gets or sets the job item table.
		/// </summary>
		public DbSet<JobItem> JobItemTable { get; set; }
		/// <summary>
		/// Gets or sets the log table.
		/// </summary>
		public DbSet<LogEntry> LogTable { get; set; }

		/// <summary>
		/// The sql ce upgrade if needed.
		/// </summary>
		public static void SqlCeUpgradeIfNeeded()
		{
			// The upgrade runs only when the .sdf file exists and the SQL Compact 4 engine is
			// installed.
			if (System.IO.File.Exists(RunTime.LogSdfFile) && Helpers.DatabaseConnectionHelper.IsSqlCe4Installed())
			{
				SqlCeUpgradeIfNeeded(Helpers.DatabaseConnectionHelper.GetLogDatabaseSqlCeConnection() as System.Data.SqlServerCe.SqlCeConnection);
			}
		}

		/// <summary>
		/// The upgrade.
		/// </summary>
		public override void Upgrade()
		{
			int version = GetCurrentDatabaseVersion();

			#region version 1 tables
			// A new or pre-versioned database gets the full version 1 to 4 schema in one step,
			// then jumps to version 4.
			if (version < 1)
			{
				CheckTable("Job", "Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR(50) NOT NULL, " + "StartDate DATETIME, EndDate DATETIME, Result NVARCHAR(50)");
				CheckTable("JobItem", "Id INTEGER IDENTITY PRIMARY KEY, JobNumber INT NOT NULL, TaskName NVARCHAR (100), " + "StartDate DATETIME, EndDate DATETIME, Result NVARCHAR (100), InCount INT, OutCount INT, ErrorCount INT");
				CheckTable("Log", "Id INTEGER IDENTITY PRIMARY KEY, WorkflowId NVARCHAR (50), TaskId NVARCHAR (50), LogType NVARCHAR (100) NOT NULL, Date DATETIME, " + "JobNumber INT, Message NVARCHAR (4000)");
				CheckIndex("job_workflow_id", "Job", "WorkflowId");
				CheckIndex("job_date", "Job", "StartDate, EndDate");
				CheckIndex("jobNumber", "JobItem", "JobNumber");
				// The same index name, "jobNumber", is used on both JobItem and Log.
				CheckIndex("jobNumber", "Log", "JobNumber");
				CheckIndex("workflowId", "Log", "WorkflowId");
				CheckIndex("logDate", "Log", "Date");

				//added index check
				version = 4;
				// Each step saves its version as soon as it finishes, so an interrupted upgrade
				// resumes at the next step.
				SetCurrentDatabaseVersion(version);
			}

			//remove truth and connection tables
			if (version < 5)
			{
				DropTable("Truth");
				DropTable("Connection");

				version = 5;
				SetCurrentDatabaseVersion(version);
			}

			if (version < 6)
			{
				// The default of 0 fills RunType for rows that already exist.
				CheckColumn("Job", "RunType", "TINYINT NOT NULL DEFAULT 0");
				CheckColumn("Job", "ArchivePath", "NVARCHAR (4000)");

				version = 6;
				SetCurrentDatabaseVersion(version);
			}

			if (version < 7)
			{
				CheckColumn("JobItem", "TaskId", "NVARCHAR (36)");

				version = 7;
				SetCurrentDatabaseVersion(version);
			}

			if (version < 8)
			{
				CheckIndex("job_reporting_1", "Job", "WorkflowId, StartDate");
				CheckIndex("log_reporting_1", "Log", "WorkflowId, JobNumber, Date, Id");
				CheckIndex("log_reporting_2", "Log", "WorkflowId, Date, JobNumber, Id");
				CheckIndex("log_reporting_3", "Log", "JobNumber, Date, Id");

				version = 8;
				SetCurrentDatabaseVersion(version);
			}

			if (version < 9)
			{
				CheckColumn("JobItem", "TaskType", "NVARCHAR(4000)");

				version = 9;
				SetCurrentDatabaseVersion(version);
			}
			#endregion
		}
	}

	/// <summary>
	/// The setting.
	/// </summary>
	[Table("Setting")]
	public class Setting
	{
		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		public string Key { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Schema.Column]
		public string Value { get; set; }
	}

	/// <summary>
	/// The serialized connection.
	/// </summary>
	[Table("Connection")]
	public class SerializedConnection
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>		
		[System.ComponentModel.DataAnnotations.Key]
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the data.
		/// </summary>
		public string Data { get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether is default.
		/// </summary>
		public bool IsDefault { get; set; }

		/// <summary>
		/// Gets or sets the expiry notification date.
		/// </summary>
		public DateTime? ExpiryNotificationDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether expiry notification sent.
		/// </summary>
		public bool ExpiryNotificationSent { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether is remote.
		/// </summary>
		public bool IsRemote { get; set; }
	}

	/// <summary>
	/// The truth.
	/// </summary>
	[Table("Truth")]
	public class Truth
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Truth"/> class.
		/// </summary>
		public Truth()
		{ Created = Modified = DateTime.Now; }

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the profile.
		/// </summary>
		public string Profile { get; set; }

		/// <summary>
		/// Gets or sets the internal id.
		/// </summary>
		public string InternalId { get; set; }

		/// <summary>
		/// Gets or sets the external id.
		/// </summary>
		public string ExternalId { get; set; }

		/// <summary>
		/// Gets or sets the hash.
		/// </summary>
		public decimal? Hash { get; set; }

		/// <summary>
		/// Gets or sets the created.
		/// </summary>
		public DateTime Created { get; set; }

		/// <summary>
		/// Gets or sets the modified.
		/// </summary>
		public DateTime Modified { get; set; }

		/// <summary>
		/// Gets or sets the purge.
		/// </summary>
		public short? Purge { get; set; }

		/// <summary>
		/// The _collection.
		/// </summary>
		private string _collection;
		/// <summary>
		/// Gets or sets the collection.
		/// </summary>
		public string Collection
		{
			get
			{
				// Collection never returns null; an unset value reads as an empty string.
				return this._collection ?? string.Empty;
			}
			set
			{
				this._collection = value;
			}
		}

		/// <summary>
		/// The _type.
		/// </summary>
		private string _type;

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		public string Type { get; set; }
	}

	/// <summary>
	/// The log entry.
	/// </summary>
	[Table("Log")]
	public class LogEntry
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LogEntry"/> class.
		/// </summary>
		public LogEntry()
		{
			// New entries are stamped with local time.
			Date = DateTime.Now;
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the workflow id.
		/// </summary>
		public string WorkflowId { get; set; }

		/// <summary>
		/// Gets or sets the task id.
		/// </summary>
		public string TaskId { get; set; }

		/// <summary>
		/// Gets or sets the log type.
		/// </summary>
		public string LogType { get; set; }

		/// <summary>
		/// Gets or sets the date.
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// Gets or sets the job number.
		/// </summary>
		public int JobNumber { get; set; }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		public string Message { get; set; }
	}
}
