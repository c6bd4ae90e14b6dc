/*
 * Builds SQL text for checking and changing a database schema, with one subclass each for SQL
 * Server Compact, SQLite and SQL Server. The three existence checks are abstract and return a
 * query together with a parameter array of the matching provider type, so table, column and index
 * names are bound as parameters. The DDL builders are virtual and interpolate names straight into
 * the text. The base DDL uses syntax shared by the two SQL Server flavours, and the SQLite
 * subclass overrides the parts that differ: index naming, the DROP INDEX form and the
 * auto-increment key.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Microsoft.SqlServer.Server;
using System.Data.SQLite;

namespace Quaberia.Core.Database.QueryProviders
{
    public abstract class QueryProvider
    {
        /// <summary>
        /// Each existence query selects a name while filtering on it, so a row comes back only when
        /// the object exists.
        /// </summary>
        public abstract (string query, object[] parameters) IndexExists(string table, string indexName);
        public abstract (string query, object[] parameters) TableExists(string table);
        public abstract (string query, object[] parameters) ColumnExists(string table, string column);
        public virtual string CreateIndex(string indexName, string table, string columns)
        {
            return $"CREATE INDEX {indexName} ON {table} ({columns})";
        }
        public virtual string DropIndex(string table, string indexName)
        {
            // SQL Server and SQL CE accept the table.index form. SQLite overrides it because its
            // DROP INDEX takes only the index name.
            return $"DROP INDEX {table}.{indexName}";
        }
        public virtual string CreateTable(string tableName, string tableStructure)
        {
            return $"CREATE TABLE {tableName} ({tableStructure})";
        }
        public virtual string DropTable(string tableName)
        {
            return $"DROP TABLE {tableName}";
        }
        public virtual string CreateColumn(string tableName, string columnName, string columnType)
        {
            return $"ALTER TABLE {tableName} ADD {columnName} {columnType}";
        }
        public virtual string CheckColumnLength(string tableName, string columnName)
        {
            // Unlike the other builders, this one quotes the names as string literals and doubles
            // any single quote; for example, a table O'Rdr becomes 'O''Rdr'.
            return $"SELECT CHARACTER_MAXIMUM_LENGTH FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '{tableName?.Replace("'", "''")}' AND COLUMN_NAME = '{columnName?.Replace("'", "''")}'";
        }
        public virtual string AlterColumnLength(string tableName, string columnName, string columnType, int size)
        {
            // Example: Truth, ExternalId, NVARCHAR and 4000 give ALTER TABLE Truth ALTER COLUMN
            // ExternalId NVARCHAR(4000).
            return $"ALTER TABLE {tableName} ALTER COLUMN {columnName} {columnType}({size})";
        }
    }

    public class SqlCeQueryProvider : QueryProvider
    {
        public override (string query, object[] parameters) IndexExists(string table, string indexName)
        {
            SqlCeParameter[] parameters =
            {
                new SqlCeParameter("@table", table),
                new SqlCeParameter("@index", indexName),
            };
            // INFORMATION_SCHEMA.INDEXES is specific to SQL CE; the SQL Server provider queries
            // sys.indexes instead.
            return ($"SELECT INDEX_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE INDEX_NAME = @index AND TABLE_NAME = @table", parameters);
        }

        public override (string query, object[] parameters) TableExists(string table)
        {
            SqlCeParameter[] parameters =
            {
                new SqlCeParameter("@table", table),
            };
            return ($"SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @table", parameters);
        }

        public override (string query, object[] parameters) ColumnExists(string table, string column)
        {
            SqlCeParameter[] parameters =
            {
                new SqlCeParameter("@table", table),
                new SqlCeParameter("@column", column),
            };
            return ($"SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table AND COLUMN_NAME = @column", parameters);
        }
    }

    public class SQLiteQueryProvider : QueryProvider
    {
        public override (string query, object[] parameters) IndexExists(string table, string indexName)
        {
            // SQLite index names are per database, so the table name is added as a prefix, e.g.
            // Truth_quaberia_export_id; CreateIndex and DropIndex use the same prefix.
            indexName = $"{table}_{indexName}";
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@table", table),
                new SQLiteParameter("@index", indexName),
            };
            return ($"SELECT name FROM sqlite_master WHERE type = 'index' and name = @index and tbl_name = @table", parameters);
        }

        public override string CreateIndex(string indexName, string table, string columns)
        {
            return base.CreateIndex($"{table}_{indexName}", table, columns);
        }

        public override string DropIndex(string table, string indexName)
        {
            // There is no table qualifier, because SQLite's DROP INDEX names only the index. The
            // table is used here only to rebuild the prefixed name.
            return $"DROP INDEX {table}_{indexName}";
        }

        public override (string query, object[] parameters) TableExists(string table)
        {
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@table", table),
            };
            return ($"SELECT name FROM sqlite_master WHERE type = 'table' AND name = @table", parameters);
        }

        public override string CreateTable(string tableName, string tableStructure)
        {
            // Example: Id INTEGER IDENTITY PRIMARY KEY, Name NVARCHAR(50) becomes Id INTEGER
            // PRIMARY KEY AUTOINCREMENT, Name NVARCHAR(50). Text without that exact phrase passes
            // through unchanged.
            tableStructure = tableStructure.Replace("INTEGER IDENTITY PRIMARY KEY", "INTEGER PRIMARY KEY AUTOINCREMENT");
            return base.CreateTable(tableName, tableStructure);
        }

        public override (string query, object[] parameters) ColumnExists(string table, string column)
        {
            SQLiteParameter[] parameters =
            {
                new SQLiteParameter("@table", table),
                new SQLiteParameter("@column", column),
            };
            return ($"SELECT name FROM pragma_table_info(@table) WHERE name = @column", parameters);
        }
    }

    public class SqlServerQueryProvider : QueryProvider
    {
        public override (string query, object[] parameters) IndexExists(string table, string indexName)
        {
            SqlParameter[] parameters =
            {
                new SqlParameter("@table", table),
                new SqlParameter("@index", indexName),
            };
            // OBJECT_ID turns the table name into its object id and gives NULL for a table that
            // does not exist, in which case the query returns no rows.
            return ($"SELECT name FROM sys.indexes WHERE name = @index AND object_id = OBJECT_ID(@table)", parameters);
        }

        public override (string query, object[] parameters) TableExists(string table)
        {
            SqlParameter[] parameters =
            {
                new SqlParameter("@table", table),
            };
            return ($"SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @table", parameters);
        }

        public override (string query, object[] parameters) ColumnExists(string table, string column)
        {
            SqlParameter[] parameters =
            {
                new SqlParameter("@table", table),
                new SqlParameter("@column", column),
            };
            return ($"SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table AND COLUMN_NAME = @column", parameters);
        }
    }
}
