/*
 * EF Core context over two keyless tables, Setting and Version, whose provider and connection come
 * entirely from the constructor's options.
 */
using Microsoft.EntityFrameworkCore;

namespace Quaberia.Stargate.Client.Data.SettingsDb;

public class SettingsDbContext : DbContext
{
    public SettingsDbContext(DbContextOptions<SettingsDbContext> options)
        : base(options)
    {
    }

    public virtual DbSet<Setting> Settings { get; set; }

    public virtual DbSet<Version> Versions { get; set; }

    protected override void OnModelCreating( ModelBuilder modelBuilder ) {
        modelBuilder.Entity<Setting>( entity => {
            // Keyless entities are never tracked, so these rows can be queried but SaveChanges
            // cannot insert, update or delete them.
            entity.HasNoKey();

            entity.ToTable( "Setting" );
        } );

        modelBuilder.Entity<Version>( entity => {
            entity.HasNoKey();

            entity.ToTable( "Version" );

            entity.Property( e => e.VersionNumber ).HasColumnType( "INT" );
        } );
    }
}
