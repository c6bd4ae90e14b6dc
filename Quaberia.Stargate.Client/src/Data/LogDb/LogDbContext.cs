/*
 * EF Core model for four tables: Job, JobItem, Log and Setting. OnModelCreating binds each entity
 * to its table name and names its indexes. It also gives each listed property an explicit column
 * type string, so the column carries that declared type instead of one EF would infer.
 */
using Microsoft.EntityFrameworkCore;

namespace Quaberia.Stargate.Client.Data.LogDb;

public class LogDbContext : DbContext
{
    public LogDbContext(DbContextOptions<LogDbContext> options) : base(options)
    {
    }

    public virtual DbSet<Job> Jobs { get; set; }

    public virtual DbSet<JobItem> JobItems { get; set; }

    public virtual DbSet<Log> Logs { get; set; }

    public virtual DbSet<Setting> Settings { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Job>(entity =>
        {
            entity.ToTable("Job");

            // Index names and columns matter only when EF creates or migrates the schema; ordinary
            // queries do not read this metadata.
            entity.HasIndex(e => new { e.StartDate, e.EndDate }, "Job_job_date");

            entity.HasIndex(e => new { e.WorkflowId, e.StartDate }, "Job_job_reporting_1");

            entity.HasIndex(e => e.WorkflowId, "Job_job_workflow_id");

            // Type strings are used exactly as written, including spacing, so "NVARCHAR (4000)"
            // and "NVARCHAR(50)" both appear in this model.
            entity.Property(e => e.ArchivePath).HasColumnType("NVARCHAR (4000)");
            entity.Property(e => e.EndDate).HasColumnType("DATETIME");
            entity.Property(e => e.Result).HasColumnType("NVARCHAR(50)");
            entity.Property(e => e.RunType).HasColumnType("TINYINT");
            entity.Property(e => e.StartDate).HasColumnType("DATETIME");
            entity.Property(e => e.WorkflowId).HasColumnType("NVARCHAR(50)");
        });

        modelBuilder.Entity<JobItem>(entity =>
        {
            entity.ToTable("JobItem");

            // JobNumber is only indexed here; no relationship between JobItem and Job is
            // configured in this model.
            entity.HasIndex(e => e.JobNumber, "JobItem_jobNumber");

            entity.Property(e => e.EndDate).HasColumnType("DATETIME");
            entity.Property(e => e.ErrorCount).HasColumnType("INT");
            entity.Property(e => e.InCount).HasColumnType("INT");
            entity.Property(e => e.JobNumber).HasColumnType("INT");
            entity.Property(e => e.OutCount).HasColumnType("INT");
            entity.Property(e => e.Result).HasColumnType("NVARCHAR (100)");
            entity.Property(e => e.StartDate).HasColumnType("DATETIME");
            entity.Property(e => e.TaskId).HasColumnType("NVARCHAR (36)");
            entity.Property(e => e.TaskName).HasColumnType("NVARCHAR (100)");
            entity.Property(e => e.TaskType).HasColumnType("NVARCHAR(4000)");
        });

        modelBuilder.Entity<Log>(entity =>
        {
            entity.ToTable("Log");

            entity.HasIndex(e => e.JobNumber, "Log_jobNumber");

            entity.HasIndex(e => e.Date, "Log_logDate");

            // These composite indexes hold the same columns in different orders, and the order is
            // part of each index's definition.
            entity.HasIndex(e => new { e.WorkflowId, e.JobNumber, e.Date, e.Id }, "Log_log_reporting_1");

            entity.HasIndex(e => new { e.WorkflowId, e.Date, e.JobNumber, e.Id }, "Log_log_reporting_2");

            entity.HasIndex(e => new { e.JobNumber, e.Date, e.Id }, "Log_log_reporting_3");

            entity.HasIndex(e => e.WorkflowId, "Log_workflowId");

            entity.Property(e => e.Date).HasColumnType("DATETIME");
            entity.Property(e => e.JobNumber).HasColumnType("INT");
            entity.Property(e => e.LogType).HasColumnType("NVARCHAR (100)");
            entity.Property(e => e.Message).HasColumnType("NVARCHAR (4000)");
            entity.Property(e => e.TaskId).HasColumnType("NVARCHAR (50)");
            entity.Property(e => e.WorkflowId).HasColumnType("NVARCHAR (50)");
        });

        modelBuilder.Entity<Setting>(entity =>
        {
            // Setting is the only entity given an explicit key, the string Key; the other entities
            // rely on EF Core's key conventions.
            entity.HasKey(e => e.Key);

            entity.ToTable("Setting");

            entity.Property(e => e.Key).HasColumnType("NVARCHAR (255)");
            entity.Property(e => e.Value).HasColumnType("NVARCHAR (255)");
        });
    }
}
