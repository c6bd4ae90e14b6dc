/*
 * Copies the Quaberia and log databases from their SQL CE source into SQLite or SQL Server, and
 * deletes all rows from those destinations. Each public migrate method passes a destination
 * connection factory to a private driver. The driver checks that the destination is empty and
 * counts the rows to copy. It then calls MigrateTable once per table in a fixed order, adding each
 * table's returned count to a running offset so progress is reported across all tables as one
 * whole. MigrateTable copies a table in pages of PageSize rows, using fresh connections and
 * contexts for each page and checking the worker's cancellation flag between pages. The
 * BackgroundWorker needs WorkerReportsProgress set, since ReportProgress is called throughout.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Quaberia.Core.Database;
using Quaberia.Core.Forms;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.Helpers
{
    public static class DatabaseMigrationHelper
    {
        #region Quaberia Database Migration
        /// <summary>
        /// Rows per page in MigrateTable; a table of 2500 rows is copied in three pages of 1000,
        /// 1000 and 500.
        /// </summary>
        private const int PageSize = 1000;

        /// <summary>
        /// Destination is the SQLite connection from DatabaseConnectionHelper; recordsSince, when
        /// set, limits only the Truth rows copied.
        /// </summary>
        public static void MigrateQuaberiaDatabaseToSQLite(BackgroundWorker backgroundWorker, DateTime? recordsSince)
        {
            MigrateQuaberiaDatabase(
                () => DatabaseConnectionHelper.GetQuaberiaDatabaseSQLiteConnection(),
                backgroundWorker,
                recordsSince
            );
        }

        /// <summary>
        /// Each call of the lambda builds a new SqlConnection from the same string, because the
        /// driver and every page open their own connection.
        /// </summary>
        public static void MigrateQuaberiaDatabaseToSqlServer(
            string destinationConnectionString,
            BackgroundWorker backgroundWorker,
            DateTime? recordsSince
        )
        {
            MigrateQuaberiaDatabase(
                () => new SqlConnection(destinationConnectionString),
                backgroundWorker,
                recordsSince
            );
        }

        /// <summary>
        /// Opens one source and one destination connection only for the up-front checks and counts;
        /// the page copies in MigrateTable open their own. Throws if the destination Connection or
        /// Truth table holds any row, before anything is copied.
        /// </summary>
        private static void MigrateQuaberiaDatabase(Func<DbConnection> getToConnection, BackgroundWorker backgroundWorker, DateTime? recordsSince)
        {
            IDatabaseFactory<QuaberiaDatabase> databaseFactory = new QuaberiaDatabaseFactory();

            // Kept as a function rather than a single connection because MigrateTable invokes it
            // again for every page.
            Func<DbConnection> fromConnectionFunction = () => DatabaseConnectionHelper.GetQuaberiaDatabaseSqlCeConnection();

            using (DbConnection fromConnection = fromConnectionFunction.Invoke())
            {
                using (DbConnection toConnection = getToConnection.Invoke())
                {
                    fromConnection.Open();
                    toConnection.Open();

                    // Held as a double so that previouslyProcessed / grandTotal in MigrateTable
                    // divides in floating point rather than truncating to 0.
                    double grandTotal;
                    Func<QuaberiaDatabase, IOrderedQueryable<Truth>> selectTruthsQuery;

                    if (recordsSince.HasValue)
                    {
                        // The filter is strictly after recordsSince, so a row created at exactly
                        // that time is left out; ordering by Id gives Skip/Take a stable page
                        // order.
                        selectTruthsQuery = (x) => x.Truth.Where(i => i.Created > recordsSince.Value).OrderBy(i => i.Id);
                    }
                    else
                    {
                        selectTruthsQuery = (x) => x.Truth.OrderBy(i => i.Id);
                    }
                    using (QuaberiaDatabase source = databaseFactory.Create(fromConnection))
                    {
                        using (QuaberiaDatabase destination = databaseFactory.Create(toConnection, true))
                        {
                            if (destination.ConnectionTable.Count() + destination.Truth.Count() > 0)
                            {
                                throw new Exception("The destination database must be empty. Please remove the existing data or create a new database.");
                            }

                            // Connection rows are counted in full because they are copied without
                            // the date filter; Truth rows are counted through the same query used
                            // for copying, so the total matches what MigrateTable moves.
                            grandTotal = source.ConnectionTable.Count() + selectTruthsQuery.Invoke(source).Count();
                        }
                    }
                    // Running count of rows already copied by earlier tables, so each table's
                    // progress continues where the previous one ended; e.g. after 400 Connection
                    // rows, Truth progress starts from 400 / grandTotal.
                    int previouslyProcessed = 0;

                    // Connection is copied first, without IDENTITY_INSERT (false), and its query
                    // is never date-filtered.
                    previouslyProcessed += MigrateTable(
                        fromConnectionFunction,
                        getToConnection,
                        databaseFactory,
                        (x) => x.ConnectionTable.OrderBy(i => i.Id),
                        (x) => x.ConnectionTable,
                        previouslyProcessed,
                        grandTotal,
                        "Connection",
                        false,
                        backgroundWorker
                    );

                    // Truth is copied with IDENTITY_INSERT on for SQL Server destinations, so
                    // source Id values are written as they are.
                    previouslyProcessed += MigrateTable(
                        fromConnectionFunction,
                        getToConnection,
                        databaseFactory,
                        selectTruthsQuery,
                        (x) => x.Truth,
                        previouslyProcessed,
                        grandTotal,
                        "Truth",
                        true,
                        backgroundWorker
                    );

                    backgroundWorker.ReportProgress(100, "Migration complete");
                }
            }
        }
        #endregion

        #region Log Database Migration
        /// <summary>
        /// Copies the log database into SQLite; recordsSince, when set, filters all three log
        /// tables.
        /// </summary>
        public static void MigrateLogDatabaseToSQLite(BackgroundWorker backgroundWorker, DateTime? recordsSince)
        {
            MigrateLogDatabase(
                () => DatabaseConnectionHelper.GetLogDatabaseSQLiteConnection(),
                backgroundWorker,
                recordsSince
            );
        }

        public static void MigrateLogDatabaseToSqlServer(
            string destinationConnectionString,
            BackgroundWorker backgroundWorker,
            DateTime? recordsSince
        )
        {
            MigrateLogDatabase(
                () => new SqlConnection(destinationConnectionString),
                backgroundWorker,
                recordsSince
            );
        }

        /// <summary>
        /// Same flow as MigrateQuaberiaDatabase, but for Job, JobItem and Log. Here all three
        /// tables are date-filtered (Job and JobItem on StartDate, Log on Date), and all three are
        /// copied with the identity flag.
        /// </summary>
        private static void MigrateLogDatabase(Func<DbConnection> getToConnection, BackgroundWorker backgroundWorker, DateTime? recordsSince)
        {
            IDatabaseFactory<LogDatabase> databaseFactory = new LogDatabaseFactory();

            Func<DbConnection> fromConnectionFunction = () => DatabaseConnectionHelper.GetLogDatabaseSqlCeConnection();

            using (DbConnection fromConnection = fromConnectionFunction.Invoke())
            {
                using (DbConnection toConnection = getToConnection.Invoke())
                {
                    fromConnection.Open();
                    toConnection.Open();

                    double grandTotal;
                    Func<LogDatabase, IOrderedQueryable<Job>> selectJobsQuery;
                    Func<LogDatabase, IOrderedQueryable<JobItem>> selectJobItemsQuery;
                    Func<LogDatabase, IOrderedQueryable<LogEntry>> selectLogEntriesQuery;

                    if (recordsSince.HasValue)
                    {
                        selectJobsQuery = (x) => x.JobTable.Where(i => i.StartDate > recordsSince.Value).OrderBy(i => i.Id);
                        selectJobItemsQuery = (x) => x.JobItemTable.Where(i => i.StartDate > recordsSince.Value).OrderBy(i => i.Id);
                        selectLogEntriesQuery = (x) => x.LogTable.Where(i => i.Date > recordsSince.Value).OrderBy(i => i.Id);
                    }
                    else
                    {
                        selectJobsQuery = (x) => x.JobTable.OrderBy(i => i.Id);
                        selectJobItemsQuery = (x) => x.JobItemTable.OrderBy(i => i.Id);
                        selectLogEntriesQuery = (x) => x.LogTable.OrderBy(i => i.Id);
                    }

                    using (LogDatabase source = databaseFactory.Create(fromConnection))
                    {
                        using (LogDatabase destination = databaseFactory.Create(toConnection, true))
                        {
                            // Any existing row in any of the three tables aborts the migration
                            // before copying.
                            if (destination.JobTable.Count() + destination.JobItemTable.Count() + destination.LogTable.Count() > 0)
                            {
                                throw new Exception("The destination database must be empty. Please remove the existing data or create a new database.");
                            }

                            grandTotal = selectJobsQuery.Invoke(source).Count() + selectJobItemsQuery.Invoke(source).Count() + selectLogEntriesQuery.Invoke(source).Count();
                        }
                    }

                    int previouslyProcessed = 0;

                    // Tables are copied in the order Job, JobItem, Log, each continuing progress
                    // from the previous one's count.
                    previouslyProcessed += MigrateTable(
                        fromConnectionFunction,
                        getToConnection,
                        databaseFactory,
                        selectJobsQuery,
                        (x) => x.JobTable,
                        previouslyProcessed,
                        grandTotal,
                        "Job",
                        true,
                        backgroundWorker
                    );

                    previouslyProcessed += MigrateTable(
                        fromConnectionFunction,
                        getToConnection,
                        databaseFactory,
                        selectJobItemsQuery,
                        (x) => x.JobItemTable,
                        previouslyProcessed,
                        grandTotal,
                        "JobItem",
                        true,
                        backgroundWorker
                    );

                    previouslyProcessed += MigrateTable(
                        fromConnectionFunction,
                        getToConnection,
                        databaseFactory,
                        selectLogEntriesQuery,
                        (x) => x.LogTable,
                        previouslyProcessed,
                        grandTotal,
                        "Log",
                        true,
                        backgroundWorker
                    );

                    backgroundWorker.ReportProgress(100, "Migration complete");
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies the rows of selectQuery into the destination table page by page and returns how
        /// many rows were added. The loop runs while total is unset or larger than totalProcessed,
        /// and stops between pages once cancellation is requested. tableName is used both in the
        /// progress text and as the SQL table name for IDENTITY_INSERT.
        /// </summary>
        private static int MigrateTable<TRecord, TDatabase>(
            Func<DbConnection> fromConnectionFunction,
            Func<DbConnection> toConnectionFunction,
            IDatabaseFactory<TDatabase> databaseFactory,
            Func<TDatabase, IOrderedQueryable<TRecord>> selectQuery,
            Func<TDatabase, DbSet<TRecord>> table,
            int previouslyProcessed,
            double grandTotal,
            string tableName,
            bool hasIdentityColumn,
            BackgroundWorker backgroundWorker
        )
            where TRecord : class
            where TDatabase : BaseDatabase
        {
            int totalProcessed = 0;
            // -1 marks "not counted yet"; a count of 0 means an empty table and ends the loop
            // through break.
            int total = -1;
            int loop = 0;

            // If cancellation is already pending, nothing is reported and 0 is returned.
            if (!backgroundWorker.CancellationPending)
            {
                // Example: previouslyProcessed 400 of grandTotal 2000 reports 20%.
                backgroundWorker.ReportProgress(
                    (int)((previouslyProcessed / grandTotal) * 100),
                    $"Migrating {tableName} table"
                );

                while (!backgroundWorker.CancellationPending && (total <= 0 || total > totalProcessed))
                {
                    // New connections and contexts for each page, so entities added for an earlier
                    // page are not held by the context that saves the next page.
                    using (DbConnection fromConnection = fromConnectionFunction.Invoke())
                    {
                        using (DbConnection toConnection = toConnectionFunction.Invoke())
                        {
                            fromConnection.Open();
                            toConnection.Open();

                            using (var source = databaseFactory.Create(fromConnection))
                            {
                                using (var destination = databaseFactory.Create(toConnection, true))
                                {
                                    if (total < 0)
                                    {
                                        // Counted inside the loop because the source context
                                        // exists only here; this happens once, on the first pass.
                                        total = selectQuery.Invoke(source).Count();
                                        if (total == 0)
                                        {
                                            break;
                                        }
                                    }
                                    // SQL Server rejects explicit values for an identity column
                                    // unless IDENTITY_INSERT is on for that table in the session,
                                    // so it is set on this page's destination connection.
                                    if (hasIdentityColumn && toConnection is SqlConnection)
                                    {
                                        // Turn on the IDENTITY_INSERT flag for the page being inserted.
                                        destination.Database.ExecuteSqlCommand("SET IDENTITY_INSERT [" + tableName + "] ON");
                                    }
                                    try
                                    {
                                        // Change detection is off for both contexts; AddRange
                                        // still marks each row as Added.
                                        source.Configuration.AutoDetectChangesEnabled = false;
                                        destination.Configuration.AutoDetectChangesEnabled = false;

                                        // Skip(loop * PageSize) selects the current page; on loop
                                        // 2 this gives rows 2001-3000 in Id order. AsNoTracking
                                        // keeps the source context from tracking the rows it
                                        // reads.
                                        var query = selectQuery.Invoke(source).AsNoTracking()
                                            .Skip(loop * PageSize)
                                            .Take(PageSize);

                                        // AddRange enumerates the query, which is when this page
                                        // is read from the source.
                                        table.Invoke(destination).AddRange(query);

                                        // Runs the page query again as a count, so the last,
                                        // shorter page adds fewer than PageSize; e.g. 500 when
                                        // total is 2500.
                                        totalProcessed += query.Count();

                                        destination.SaveChanges();
                                    }
                                    finally
                                    {
                                        // Placed in finally so the flag is turned off even if
                                        // reading or SaveChanges throws, before the connection is
                                        // closed.
                                        if (hasIdentityColumn && toConnection is SqlConnection)
                                        {
                                            destination.Database.ExecuteSqlCommand("SET IDENTITY_INSERT [" + tableName + "] OFF");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Reported after each page; e.g. previouslyProcessed 400 plus totalProcessed
                    // 1000 of grandTotal 2000 gives 70%. The user state here is true rather than a
                    // message string.
                    backgroundWorker.ReportProgress(
                        (int)(((previouslyProcessed + totalProcessed) / grandTotal) * 100),
                        true
                    );

                    loop++;
                }
            }

            // May be below the table's count if cancellation stopped the loop early.
            return (totalProcessed);
        }

        #region Delete Data
        public static void DeleteAllSQLiteQuaberiaData()
        {
            DeleteAllQuaberiaData(() => DatabaseConnectionHelper.GetQuaberiaDatabaseSQLiteConnection());
        }

        public static void DeleteAllSqlServerQuaberiaData(string connectionString)
        {
            DeleteAllQuaberiaData(() => new SqlConnection(connectionString));
        }

        /// <summary>
        /// Deletes every row of Connection, then of Truth, using the one opened connection.
        /// </summary>
        private static void DeleteAllQuaberiaData(Func<DbConnection> connectionFunction)
        {
            using (DbConnection connection = connectionFunction.Invoke())
            {
                connection.Open();

                DeleteRows(connection, "Connection");
                DeleteRows(connection, "Truth");
            }
        }

        public static void DeleteAllSQLiteLogData()
        {
            DeleteAllLogData(() => DatabaseConnectionHelper.GetLogDatabaseSQLiteConnection());
        }

        public static void DeleteAllSqlServerLogData(string connectionString)
        {
            DeleteAllLogData(() => new SqlConnection(connectionString));
        }

        /// <summary>
        /// Deletes every row of Job, JobItem and Log, in that order, using the one opened
        /// connection.
        /// </summary>
        private static void DeleteAllLogData(Func<DbConnection> connectionFunction)
        {
            using (DbConnection connection = connectionFunction.Invoke())
            {
                connection.Open();

                DeleteRows(connection, "Job");
                DeleteRows(connection, "JobItem");
                DeleteRows(connection, "Log");
            }
        }

        /// <summary>
        /// Removes all rows of the named table; the table name is placed in the SQL text exactly as
        /// given.
        /// </summary>
        private static void DeleteRows(DbConnection connection, string table)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = "DELETE FROM " + table;

                cmd.ExecuteNonQuery();
            }
        }
        #endregion
    }
}
