/*
 * EF Core context that exposes eight DbSets. In OnModelCreating it gives mapped properties an
 * explicit SQL column type, and sets table names, keys and indexes. EF Core runs OnModelCreating
 * once, when it first builds the model, and caches the result. These rules therefore apply to
 * every query, insert and schema creation through any instance of the context. Properties not
 * mentioned here keep EF Core's conventional mapping.
 */
using Microsoft.EntityFrameworkCore;

namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class QuaberiaDbContext : DbContext
{
    /// <summary>
    /// The provider and connection come only from the options, because the context configures none
    /// itself. Constructing it with options that name no provider fails on first database use.
    /// </summary>
    public QuaberiaDbContext(DbContextOptions<QuaberiaDbContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// The sets are virtual so that a subclass or test double can replace them.
    /// </summary>
    public virtual DbSet<Commit> Commits { get; set; }

    public virtual DbSet<Connection> Connections { get; set; }

    public virtual DbSet<GlobalSchedule> GlobalSchedules { get; set; }

    public virtual DbSet<Job> Jobs { get; set; }

    public virtual DbSet<JobItem> JobItems { get; set; }

    public virtual DbSet<Log> Logs { get; set; }

    public virtual DbSet<Setting> Settings { get; set; }

    public virtual DbSet<Truth> Truths { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Commit has no ToTable call, so by convention its table takes the DbSet name, Commits,
        // unlike the singular names set for the other entities below.
        modelBuilder.Entity<Commit>(entity =>
        {
            entity.Property(e => e.Author).HasColumnType("NVARCHAR(50)");
            entity.Property(e => e.CommitId).HasColumnType("NVARCHAR(50)");
            entity.Property(e => e.Committer).HasColumnType("NVARCHAR(50)");
            entity.Property(e => e.Date).HasColumnType("DATETIME");
            // HasColumnName renames the column to IP; without it the convention would use the
            // property name Ip.
            entity.Property(e => e.Ip)
                .HasColumnType("NVARCHAR(4000)")
                .HasColumnName("IP");
            entity.Property(e => e.Message).HasColumnType("NVARCHAR(4000)");
            entity.Property(e => e.WorkflowId).HasColumnType("NVARCHAR(50)");
        });

        modelBuilder.Entity<Connection>(entity =>
        {
            // Explicit singular table name; the convention would otherwise use the DbSet name
            // Connections.
            entity.ToTable("Connection");

            entity.Property(e => e.Id).HasColumnType("NVARCHAR(50)");
            entity.Property(e => e.Data).HasColumnType("NVARCHAR (4000)");
            entity.Property(e => e.ExpiryNotificationDate).HasColumnType("DATETIME");
            entity.Property(e => e.ExpiryNotificationSent).HasColumnType("BIT");
            entity.Property(e => e.IsDefault).HasColumnType("BIT");
            entity.Property(e => e.IsRemote).HasColumnType("BIT");
            entity.Property(e => e.Title).HasColumnType("NVARCHAR(255)");
            entity.Property(e => e.Type).HasColumnType("NVARCHAR(255)");
        });

        modelBuilder.Entity<GlobalSchedule>(entity =>
        {
            entity.ToTable("GlobalSchedule");
            entity.Property(e => e.Created).HasColumnType("DATETIME");
            entity.Property(e => e.XmlData).HasColumnType("NVARCHAR(4000)");
        });

        modelBuilder.Entity<Job>(entity =>
        {
            entity.ToTable("Job");

            entity.Property(e => e.EndDate).HasColumnType("DATETIME");
            entity.Property(e => e.Result).HasColumnType("NVARCHAR(50)");
            entity.Property(e => e.StartDate).HasColumnType("DATETIME");
            entity.Property(e => e.WorkflowId).HasColumnType("NVARCHAR(50)");
        });

        modelBuilder.Entity<JobItem>(entity =>
        {
            entity.ToTable("JobItem");

            entity.Property(e => e.EndDate).HasColumnType("DATETIME");
            entity.Property(e => e.ErrorCount).HasColumnType("INT");
            entity.Property(e => e.InCount).HasColumnType("INT");
            entity.Property(e => e.JobNumber).HasColumnType("INT");
            entity.Property(e => e.OutCount).HasColumnType("INT");
            entity.Property(e => e.Result).HasColumnType("NVARCHAR (100)");
            entity.Property(e => e.StartDate).HasColumnType("DATETIME");
            entity.Property(e => e.TaskName).HasColumnType("NVARCHAR (100)");
        });

        modelBuilder.Entity<Log>(entity =>
        {
            entity.ToTable("Log");

            entity.Property(e => e.Date).HasColumnType("DATETIME");
            entity.Property(e => e.JobNumber).HasColumnType("INT");
            entity.Property(e => e.LogType).HasColumnType("NVARCHAR (100)");
            entity.Property(e => e.Message).HasColumnType("NVARCHAR (4000)");
            entity.Property(e => e.TaskId).HasColumnType("NVARCHAR (50)");
            entity.Property(e => e.WorkflowId).HasColumnType("NVARCHAR (50)");
        });

        modelBuilder.Entity<Setting>(entity =>
        {
            // Key is not named Id or SettingId, so EF Core cannot find it by convention; it is
            // declared as the primary key here.
            entity.HasKey(e => e.Key);

            entity.ToTable("Setting");

            entity.Property(e => e.Key).HasColumnType("NVARCHAR (255)");
            entity.Property(e => e.Value).HasColumnType("NVARCHAR (255)");
        });

        modelBuilder.Entity<Truth>(entity =>
        {
            entity.ToTable("Truth");

            // Each index gets an explicit database name instead of the convention's generated IX_
            // name.
            entity.HasIndex(e => e.ExternalId, "Truth_quaberia_export_external_id");

            entity.HasIndex(e => e.Id, "Truth_quaberia_export_id");

            // Composite index with Profile and Type as leading columns, so filters on Profile
            // alone, or on Profile and Type, can also use it, as well as full Profile, Type and
            // InternalId lookups.
            entity.HasIndex(e => new { e.Profile, e.Type, e.InternalId }, "Truth_quaberia_export_ignore_collection");

            entity.HasIndex(e => e.InternalId, "Truth_quaberia_export_internal_id");

            entity.HasIndex(e => e.Profile, "Truth_quaberia_export_profile");

            // Same leading columns as the export index above, but ending in ExternalId for lookups
            // by the external identifier.
            entity.HasIndex(e => new { e.Profile, e.Type, e.ExternalId }, "Truth_quaberia_import_ignore_collection");

            entity.Property(e => e.Collection).HasColumnType("NVARCHAR(255)");
            entity.Property(e => e.Created).HasColumnType("DATETIME");
            entity.Property(e => e.ExternalId).HasColumnType("NVARCHAR(255)");
            // DECIMAL is given without precision or scale, so the database's default precision and
            // scale apply to Hash.
            entity.Property(e => e.Hash).HasColumnType("DECIMAL");
            entity.Property(e => e.InternalId).HasColumnType("NVARCHAR(255)");
            entity.Property(e => e.Modified).HasColumnType("DATETIME");
            entity.Property(e => e.Profile).HasColumnType("NVARCHAR(255)");
            entity.Property(e => e.Purge).HasColumnType("SMALLINT");
            entity.Property(e => e.Type).HasColumnType("NVARCHAR(255)");
        });
    }
}
