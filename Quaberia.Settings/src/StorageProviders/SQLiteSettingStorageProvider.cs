using System;
using System.Data.SQLite;
using System.IO;



////
//SQLiteSettingStorageProvider
////


namespace Quaberia.Settings.StorageProviders
{
    /// <seealso cref="Quaberia.Settings.ISettingStorageProvider" />
    /// <seealso cref="System.IDisposable" />
    public class SQLiteSettingStorageProvider : ISettingStorageProvider, IDisposable
    {
        /// <summary>
        /// Holds the single connection opened by Initialize and kept until Dispose. Every read and
        /// write uses it, so Initialize has to run before any other member.
        /// </summary>
        private string _databaseFile;
        private SQLiteConnection _connection;

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLiteSettingStorageProvider"/> class.
        /// </summary>
        /// <param name="databaseFile">The database file.</param>
        public SQLiteSettingStorageProvider(string databaseFile)
        {
            _databaseFile = databaseFile;
        }


        /// <summary>
        /// Initializes this setting storage provider instance (this is an operation that must be performed before attempting to do anything with the storage provider).
        /// If the underlying database, or any of the elements it requires (tables for example), do not exist, then they are created using this initialization routine.
        /// </summary>
        /// <returns>
        /// <para>This method returns a tuple with the result of the initialization. It contains a boolean flag that indicates whether the storage provider has just been created or not (in which case it is initialized), and an integer that indicates the version number of the database schema that this storage provider instance uses.</para>
        /// <para>The version number returned can be used to perform upgrades on the database schema if deemed necessary.</para>
        /// </returns>
        /// <exception cref="System.Exception">
        /// An error occurred when checking if the database version table exists. See inner exception for details.
        /// or
        /// An error occurred when creating the database version table. See inner exception for details.
        /// or
        /// An error occurred when checking if the setting table exists. See inner exception for details.
        /// or
        /// An error occurred when creating the setting table. See inner exception for details.
        /// </exception>
        public (bool created, int databaseVersion) Initialize()
        {
            bool created = false;
            int databaseVersion;

            lock (_databaseFile)
            {
                //Create database file if not present
                if(File.Exists(_databaseFile) == false)
                {
                    // Only a file that did not exist before this call counts as created. That flag
                    // decides whether WAL mode is set and is returned to the caller.
                    SQLiteConnection.CreateFile(_databaseFile);
                    created = true;
                }


                //Open connection to database
                _connection = new SQLiteConnection("Data Source = " + _databaseFile + "; Version = 3;");
                // The connection stays open for the life of the instance. Commands are created
                // against it and disposed one by one, but the connection itself is closed only in
                // Dispose.
                _connection.Open();


                //Set journal mode to WAL if storage has just been created
                if(created == true)
                {
                    // WAL journal mode is stored in the database file itself, so it only needs to
                    // be set once, when the file is new. Existing files keep whatever mode they
                    // already have.
                    using(var wrCommand = new SQLiteCommand("PRAGMA journal_mode=WAL;", _connection))
                    {
                        wrCommand.ExecuteNonQuery();
                    }
                }


                //Get version of database
                databaseVersion = this.GetDatabaseVersion();


                //See if we need to upgrade the database (or the version has been reset to 0 on accident)
                if(databaseVersion < 1)
                {
                    //Create main table if necessary
                    this.CreateTableIfNotExists("Setting", "Name TEXT NOT NULL, ScopeName TEXT NOT NULL, ScopeValue TEXT, Value TEXT, LastUpdatedAt TEXT, PRIMARY KEY (Name, ScopeName, ScopeValue)");


                    //Update version
                    databaseVersion = this.SetDatabaseVersion(databaseVersion, 1);
                }
            }


            // After a successful first run the version is 1. An existing file at version 1 or
            // above is left untouched and its version is returned as read.
            return (created, databaseVersion);
        }


        /// <summary>
        /// Gets the database version number.
        /// </summary>
        private int GetDatabaseVersion()
        {
            //Create version table if not present (yes we call it database version)
            if(this.CreateTableIfNotExists("Version", "VersionNumber INT, LastUpdatedAt TEXT") == true)
            {
                // A Version table that was only just created has no rows, so the schema counts as
                // version 0 and the Setting table gets created.
                return 0;
            }


            //Read version
            using (var wrCommand = new SQLiteCommand("SELECT VersionNumber FROM Version", _connection))
            {
                object wrResult = wrCommand.ExecuteScalar();


                // ExecuteScalar gives null when the Version table has no rows. That case is also
                // treated as version 0.
                if (wrResult != null)
                {
                    return (int) wrResult;
                }

                return 0;
            }
        }


        /// <summary>
        /// Sets the database version number.
        /// </summary>
        /// <param name="currentVersion">The current version.</param>
        /// <param name="newVersion">The new version.</param>
        private int SetDatabaseVersion(int currentVersion, int newVersion)
        {
            //Create query
            string wrQuery;


            // Version 0 means no version row has been written yet, so a row is inserted. Any other
            // version updates the existing row.
            if (currentVersion == 0)
            {
                wrQuery = "INSERT INTO Version (VersionNumber, LastUpdatedAt) VALUES (@newVersion, datetime('now'))";
            }
            else
            {
                // This statement has no WHERE clause, so it sets every row of Version. That relies
                // on the table holding a single row.
                wrQuery = "UPDATE Version SET VersionNumber = @newVersion, LastUpdatedAt = datetime('now')";
            }


            try
            {
                //Create command
                using(var wrCommand = new SQLiteCommand(wrQuery, _connection))
                {
                    wrCommand.Parameters.AddWithValue("@newVersion", newVersion);


                    //Execute the command
                    wrCommand.ExecuteNonQuery();
                }


                //Return new version number
                return newVersion;
            }
            catch(Exception ex)
            {
#pragma warning disable S3928
                throw new Exception(string.Format("An error occurred when setting the version of the database to '{0}'. See inner exception for details.", newVersion), ex);
#pragma warning restore S3928
            }
        }


        /// <summary>
        /// Creates a table if it does not yet exist.
        /// </summary>
        /// <param name="tableName">The name of the table to create.</param>
        /// <param name="tableStructure">The structure/fields of the table to create (this is what's between parenthesis in the table creation query).</param>
        /// <returns><c>true</c> if the table did not exist and was created, <c>false</c> otherwise.</returns>
        /// <exception cref="System.Exception">
        /// An error occurred when checking if the '" + tableName + "' table exists. See inner exception for details.
        /// or
        /// An error occurred when creating the '" + tableName + "' table. See inner exception for details.
        /// </exception>
        private bool CreateTableIfNotExists(string tableName, string tableStructure)
        {
            bool tableExists;
            bool tableCreated = false;


            //Check if table exists
            try
            {
                using (var wrCommand = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name = @table", _connection))
                {
                    wrCommand.Parameters.AddWithValue("@table", tableName);


                    // The lookup yields the table name when the table exists and null when it does
                    // not. The cast to string passes null through unchanged.
                    tableExists = (string)wrCommand.ExecuteScalar() != null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred when checking if the '" + tableName + "' table exists. See inner exception for details.", ex);
            }


            //Create table if necessary
            if (tableExists == false)
            {
                try
                {
                    // Table names and column definitions cannot be bound as parameters, so they
                    // are formatted straight into the SQL. Callers here pass only fixed strings.
                    using (var wrCommand = new SQLiteCommand(String.Format("CREATE TABLE {0} ({1})", tableName, tableStructure), _connection))
                    {
                        wrCommand.ExecuteNonQuery();
                    }


                    // Set only once CREATE TABLE has succeeded. A failure throws instead, so a
                    // false result always means the table was already there.
                    tableCreated = true;
                }
                catch (Exception ex)
                {
                    throw new Exception("An error occurred when creating the '" + tableName + "' table. See inner exception for details.", ex);
                }
            }


            return tableCreated;
        }


        /// <summary>
        /// Gets the setting value (and date of last update) corresponding to the setting name / scope name / scope value combination.
        /// </summary>
        /// <param name="settingName">Name of the setting to retrieve.</param>
        /// <param name="scopeName">Name of the scope of the setting to retrieve.</param>
        /// <param name="scopeValue">Value of the scope of the setting to retrieve. This can be null for scopes that don't have a variable value.</param>
        /// <returns>A tuple whose second member is the serialized setting value, and whose third member is the date at which the requested setting value was last updated (or <c>null</c> if it cannot be read). If the requested setting value does not exist in the underlying storage, then the tuple returned is <c>(false, null, null)</c>.</returns>
        public (bool Exist, string Value, DateTime? LastUpdatedAt) GetSetting(string settingName, string scopeName, string scopeValue)
        {
            //Build query
            string query = "SELECT Value, LastUpdatedAt FROM Setting WHERE Name = @settingName AND ScopeName = @scopeName";

            // In SQL, "ScopeValue = NULL" is never true. A null scope therefore has to be matched
            // with IS NULL, or settings without a scope value would never be found.
            if (scopeValue != null)
            {
                query += " AND ScopeValue = @scopeValue";
            }
            else
            {
                query += " AND ScopeValue IS NULL";
            }


            //Create command 
            using (var command = new SQLiteCommand(query, _connection))
            {
                command.Parameters.AddWithValue("@settingName", settingName);
                command.Parameters.AddWithValue("@scopeName", scopeName);


                if (scopeValue != null)
                {
                    command.Parameters.AddWithValue("@scopeValue", scopeValue);
                }


                //Execute query
                using (var reader = command.ExecuteReader())
                {
                    // At most the first matching row is read. Any further rows with the same key
                    // are ignored.
                    if (reader.Read() == true)
                    {
                        //Get setting in database
                        string dbSetting = reader.IsDBNull(0) == true ? null : reader.GetString(0);


                        //Get date at which this setting value was last updated
                        if (DateTime.TryParse(reader.GetString(1), out var lastUpdatedAt) == true)
                        {
                            // SQLite's datetime('now') stores UTC text without a zone marker. The
                            // parsed value is treated as UTC and converted, so a stored time of
                            // 12:00:00 is returned as 14:00 on a machine at UTC+2.
                            return (true, dbSetting, lastUpdatedAt.ToLocalTime());
                        }


                        //Date of last update could not be read so return no date
                        return (true, dbSetting, null);
                    }


                    // A missing row is reported through the flag rather than as an exception.
                    return (false, null, null);
                }
            }
        }


        /// <summary>
        /// Inserts the setting value corresponding to the setting name / scope name / scope value combination.
        /// </summary>
        /// <param name="settingName">Name of the setting to update.</param>
        /// <param name="scopeName">Name of the scope of the setting to update.</param>
        /// <param name="scopeValue">Value of the scope of the setting to update. This can be null for scopes that don't have a variable value.</param>
        /// <param name="settingValue">The serialized value to set to this setting.</param>
        /// <exception cref="System.Exception">
        /// An error occurred when inserting the setting. See inner exception for details.
        /// </exception>
        public void InsertSetting(string settingName, string scopeName, string scopeValue, string settingValue)
        {
            //Create query
            string query = "INSERT INTO Setting (Name, ScopeName, ScopeValue, Value, LastUpdatedAt) VALUES (@settingName, @scopeName, @scopeValue, @settingValue, datetime('now'))";


            try
            {
                //Create command 
                using (var command = new SQLiteCommand(query, _connection))
                {
                    command.Parameters.AddWithValue("@settingName", settingName);
                    command.Parameters.AddWithValue("@scopeName", scopeName);
                    // Unlike the lookups, the insert binds a null scope value directly, which
                    // stores NULL in ScopeValue.
                    command.Parameters.AddWithValue("@scopeValue", scopeValue);
                    command.Parameters.AddWithValue("@settingValue", settingValue);


                    //Execute query
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The scope is shown as "name/value" in the message. With a null scope value this
                // ends in a bare slash.
                throw new Exception("An error occurred when inserting the '" + settingName + "' setting within the '" + scopeName + "/" + scopeValue + "' scope into the database. See inner exception for details.", ex);
            }
        }


        /// <summary>
        /// Updates the setting value corresponding to the setting name / scope name / scope value combination.
        /// </summary>
        /// <param name="settingName">Name of the setting to update.</param>
        /// <param name="scopeName">Name of the scope of the setting to update.</param>
        /// <param name="scopeValue">Value of the scope of the setting to update. This can be null for scopes that don't have a variable value.</param>
        /// <param name="settingValue">The serialized value to set to this setting.</param>
        /// <exception cref="System.Exception">
        /// There is no '" + settingName + "' setting within the '" + scopeName + "/" + scopeValue + "' scope in the database - or - An error occurred when updating the setting. See inner exception for details.
        /// </exception>
        public void UpdateSetting(string settingName, string scopeName, string scopeValue, string settingValue)
        {
            //Build query
            string query = "UPDATE Setting SET Value = @settingValue, LastUpdatedAt = datetime('now') WHERE Name = @settingName AND ScopeName = @scopeName";

            // The same IS NULL handling as in GetSetting applies, so a null scope value updates
            // the unscoped row.
            if (scopeValue != null)
            {
                query += " AND ScopeValue = @scopeValue";
            }
            else
            {
                query += " AND ScopeValue IS NULL";
            }


            try
            {
                //Create command 
                int rowsAffected;

                using (var command = new SQLiteCommand(query, _connection))
                {
                    command.Parameters.AddWithValue("@settingName", settingName);
                    command.Parameters.AddWithValue("@scopeName", scopeName);
                    command.Parameters.AddWithValue("@scopeValue", scopeValue);
                    command.Parameters.AddWithValue("@settingValue", settingValue);


                    //Execute query
                    rowsAffected = command.ExecuteNonQuery();
                }


                // An update that matches no row is not an SQLite error, so the missing setting is
                // detected from the row count. A caller has to insert the setting first.
                if (rowsAffected == 0)
                {
                    throw new Exception("There is no '" + settingName + "' setting within the '" + scopeName + "/" + scopeValue + "' scope in the database");
                }
            }
            catch (Exception ex)
            {
                // The not-found exception thrown above is also caught here. Callers therefore
                // always get this outer exception, with the not-found message as its inner
                // exception.
                throw new Exception("An error occurred when updating the '" + settingName + "' setting within the '" + scopeName + "/" + scopeValue + "' scope in the database. See inner exception for details.", ex);
            }
        }


        /// <summary>
        /// Removes the setting value corresponding to the setting name / scope name / scope value combination from the underlying storage.
        /// </summary>
        /// <param name="settingName">Name of the setting to remove.</param>
        /// <param name="scopeName">Name of the scope of the setting to remove.</param>
        /// <param name="scopeValue">Value of the scope of the setting to remove. This can be null for scopes that don't have a variable value.</param>
        /// <returns><c>true</c> if the setting existed and was successfully removed, <c>false</c> otherwise.</returns>
        /// <exception cref="System.Exception">
        /// An error occurred when deleting the '" + settingName + "' setting within the '" + scopeName + "/" + scopeValue + "' scope from the database. See inner exception for details.
        /// </exception>
        public bool RemoveSetting(string settingName, string scopeName, string scopeValue)
        {
            //Build query
            string query = "DELETE FROM Setting WHERE Name = @settingName AND ScopeName = @scopeName";

            // The same IS NULL handling as in GetSetting applies, so a null scope value removes
            // the unscoped row.
            if (scopeValue != null)
            {
                query += " AND ScopeValue = @scopeValue";
            }
            else
            {
                query += " AND ScopeValue IS NULL";
            }


            try
            {
                //Create command 
                using (var command = new SQLiteCommand(query, _connection))
                {
                    // Unlike UpdateSetting, a missing setting is not an error here. The method
                    // simply returns false when no row was deleted.
                    command.Parameters.AddWithValue("@settingName", settingName);
                    command.Parameters.AddWithValue("@scopeName", scopeName);
                    command.Parameters.AddWithValue("@scopeValue", scopeValue);


                    //Execute query
                    return command.ExecuteNonQuery() > 0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("An error occurred when deleting the '" + settingName + "' setting within the '" + scopeName + "/" + scopeValue + "' scope from the database. See inner exception for details.", ex);
            }
        }


        /// <summary>
        /// Releases all resources used by this <see cref="SQLiteSettingStorageProvider" /> instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) releases everything, so a finalizer pass would have nothing left to
            // do.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases the unmanaged resources used by this <see cref="SQLiteSettingStorageProvider" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            //Close connection to database
            if(_connection != null)
            {
                try
                {
                    // Errors while closing are swallowed so that Dispose never throws.
                    _connection.Close();
                }
                catch
                {
                }

                // Clearing the field makes repeated Dispose calls do nothing.
                _connection = null;
            }
        }
    }
}
