using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Extensions;
using StringBuilder = System.Text.StringBuilder;

namespace Quaberia.Core.Objects
{
	/// <summary>
	/// Represent a database connection to the Truth database
	/// </summary>
	/// <remarks>For now we will not force specific blocks against specific database connection types (such as how we did for the Core database) so it is possible to provide for example a SQLite or SQL Server Express database connection too</remarks>
	public class TruthCoreDatabase : ITruthConnection, IDisposable
	{
		/// <summary>
		/// Default database connection/open timeout seconds
		/// </summary>
		private const short DefaultConnectionConnectingTimeout = 30;

		private const string TruthDateTimeColumnFormat = "yyyy-MM-dd HH:mm:ss";

		#region QUERIES

		// For now assume these are presist for all database types
		private const string InsertQuery	= "INSERT INTO Truth";
		private const string UpdateQuery	= "UPDATE Truth SET";
		private const string DeleteQuery	= "DELETE FROM Truth";
		private const string SelectQuery	= "SELECT * FROM Truth";

		#endregion

		/// <summary>
		/// Truth database connection or null if the connection could not be opened
		/// </summary>
		protected IDbConnection _truthDatabaseConnection;
		/// <summary>
		/// Connection connecting timeout
		/// </summary>
		private short _connectionConnectingTimeout;
		/// <summary>
		/// Collection of field names and ordinal numbers
		/// </summary>
		/// <remakrs>This helps performance so the ordinal number of each field does not have to be looked up constantly during the database queries</remakrs>
		private Dictionary<string, int> _fieldNameToOrdinalMap;

		/// <summary>
		/// The connection is opened in the constructor, so construction throws if the connection is
		/// null or cannot be prepared.
		/// </summary>
		public TruthCoreDatabase(IDbConnection truthDatabaseConnection, short connectionConnectingTimeout = DefaultConnectionConnectingTimeout)
		{
			//Initialize the object
			_truthDatabaseConnection = truthDatabaseConnection;
			_connectionConnectingTimeout = connectionConnectingTimeout;
			PrepareConnection();
			_fieldNameToOrdinalMap = new Dictionary<string, int>();
		}
		/// <summary>
		/// Formats an exception to include some information about a specific database query that was performed
		/// </summary>
		/// <param name="dbCommand">Database query that was performed when the error occurred</param>
		/// <param name="ex">Base exception to format</param>
		/// <returns>Formatted query that was performed when the error occurred</returns>
		/// <remarks>Generated strings are really useful for debugging problematic SQL queries, but be sure not to show them to users</remarks>
		private Exception FormatException(IDbCommand dbCommand, Exception ex)
		{
			string ExceptionMessage = "An error occurred while attempting to run the query " + dbCommand.CommandText;
			string ParameterInformation = string.Join(", ", dbCommand.Parameters.Cast<IDataParameter>()
				.Select(p => string.Format("`{0}` = '{1}'", p.ParameterName, p.Value)));
			// The parameter list is added only when the command has parameters, giving for example
			// "... with parameters `@Type` = 'X'".
			return new Exception((!string.IsNullOrEmpty(ParameterInformation) ? ExceptionMessage + " with parameters " + ParameterInformation : ExceptionMessage), ex);
		}
		/// <summary>
		/// Prepares the database connection so it is ready to be used
		/// </summary>
		private void PrepareConnection()
		{
			try
			{
				if (_truthDatabaseConnection != null)
				{
					//Open the connection
					if (_truthDatabaseConnection.State == ConnectionState.Closed)
					{
						_truthDatabaseConnection.Open();
					}

					//Wait till the connection is connected or attached (meaning it is now usable)
					DateTime Start = DateTime.Now;
					bool Timeout = false;
					// Some providers report Connecting for a while after Open returns; the loop
					// waits until the state changes or the time limit is passed.
					while (_truthDatabaseConnection.State == ConnectionState.Connecting)
					{
						System.Threading.Thread.Yield(); //Tell the operating system to allocate more time towards other threads so we do not hog the CPU and consume all cycles
						if ((DateTime.Now - Start).Seconds > DefaultConnectionConnectingTimeout)
						{
							Timeout = true;
							break;
						}
					}
					// An exception is raised only when the limit was reached and the connection
					// still is not open.
					if (Timeout && _truthDatabaseConnection.State != ConnectionState.Open)
					{
						throw new Exception("The maximum timeout was reached while waiting to connect to the Truth database connection");
					}
				}
				else
				{
					throw new Exception("The provided Truth database connection was null");
				}
			}
			catch (Exception e)
			{
				// Every failure while preparing, including the null connection, is rethrown
				// wrapped with this message and the cause as the inner exception.
				throw new Exception("An error occurred while attempting to prepare the connection to the Truth database connection", e);
			}
		}
		/// <summary>
		/// Creates a database command
		/// </summary>
		/// <returns>Database command</returns>
		private IDbCommand CreateCommand()
		{
			// The connection is checked and reopened if it has been closed, before every command.
			PrepareConnection(); //Be sure the connection is prepared properly before creating any commands

			return _truthDatabaseConnection.CreateCommand();
		}
		/// <summary>
		/// Prepares a database update query based on the truth record data
		/// </summary>
		/// <param name="truthObjectToPrepare">Truth record to prepare a database update query for</param>
		/// <returns>Database command object that can be used to commit a database update</returns>
		private IDbCommand PrepareUpdateCommand(TruthRecord truthObjectToPrepare)
		{
			//Prepare the query string
			IDbCommand Command = CreateCommand();
			Command.CommandText = UpdateQuery;

			//Prepare the query variables
			StringBuilder SetStatements = new StringBuilder();
			// Only non-null properties are written, so an update never clears a column to NULL; a
			// property left null keeps its stored value.
			if(truthObjectToPrepare.Profile != null)
			{
				SetStatements.Append(" Profile = @Profile");
				AddParameter(ref Command, "@Profile", truthObjectToPrepare.Profile, DbType.String, 255);
			}
			if (truthObjectToPrepare.Type != null)
			{
				if(SetStatements.Length > 0)
				{
					SetStatements.Append(",");
				}
				SetStatements.Append(" Type = @Type");
				AddParameter(ref Command, "@Type", truthObjectToPrepare.Type, DbType.String, 255);
			}
			if(truthObjectToPrepare.InternalId != null)
			{
				if (SetStatements.Length > 0)
				{
					SetStatements.Append(",");
				}
				SetStatements.Append(" InternalId = @InternalId");
				AddParameter(ref Command, "@InternalId", truthObjectToPrepare.InternalId, DbType.String, 255);
			}
			if (truthObjectToPrepare.ExternalId != null)
			{
				if (SetStatements.Length > 0)
				{
					SetStatements.Append(",");
				}
				SetStatements.Append(" ExternalId = @ExternalId");
				AddParameter(ref Command, "@ExternalId", truthObjectToPrepare.ExternalId, DbType.String, 4000);
			}
			if (truthObjectToPrepare.Hash != null)
			{
				if (SetStatements.Length > 0)
				{
					SetStatements.Append(",");
				}
				SetStatements.Append(" Hash = @Hash");
				AddParameter(ref Command, "@Hash", truthObjectToPrepare.Hash, DbType.Decimal);
			}
			if (truthObjectToPrepare.Collection != null)
			{
				if (SetStatements.Length > 0)
				{
					SetStatements.Append(",");
				}
				SetStatements.Append(" Collection = @Collection");
				AddParameter(ref Command, "@Collection", truthObjectToPrepare.Collection, DbType.String, 255);
			}
			if(truthObjectToPrepare.Purge != null)
			{
				if (SetStatements.Length > 0)
				{
					SetStatements.Append(",");
				}
				SetStatements.Append(" Purge = @Purge");
				AddParameter(ref Command, "@Purge", truthObjectToPrepare.Purge, DbType.Int16);
			}

			//Update the modified date/time
			truthObjectToPrepare.Modified = DateTime.Now;
			// Modified is always added, so the SET list is never empty; the comma is needed only
			// when an earlier field produced a parameter. With only Type set the text becomes
			// "UPDATE Truth SET Type = @Type, Modified = @Modified".
			if (Command.Parameters.Count > 0)
			{
				SetStatements.Append(",");
			}
			SetStatements.Append(" Modified = @Modified");
			AddDateTimeParameter(ref Command, "@Modified", truthObjectToPrepare.Modified);
			
			//Append the SET statements to the command text
			Command.CommandText += SetStatements.ToString();

			return Command;
		}
		/// <summary>
		/// Prepares a database insert query based on the truth record data
		/// </summary>
		/// <param name="truthObjectToPrepare">Truth record to prepare a database insert query for</param>
		/// <returns>Database command object that can be used to commit a database insert</returns>
		private IDbCommand PrepareInsertCommand(TruthRecord truthObjectToPrepare)
		{
			//Prepare the query string
			IDbCommand Command = CreateCommand();
			Command.CommandText = InsertQuery;

			//Prepare the query variables
			StringBuilder Fields = new StringBuilder();
			StringBuilder Values = new StringBuilder();
			if (truthObjectToPrepare.Profile != null)
			{
				if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
				Fields.Append("Profile");
				if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
				Values.Append("@Profile");
				AddParameter(ref Command, "@Profile", truthObjectToPrepare.Profile, DbType.String, 255);
			}
			// Type is the one required column on insert; null, empty or whitespace-only types
			// throw before any SQL is run.
			if (string.IsNullOrWhiteSpace(truthObjectToPrepare.Type))
			{
				throw new Exception("You must specify a Type when creating entries in the Workflow Truth database");
			}
			if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
			Fields.Append("Type");
			if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
			Values.Append("@Type");
			AddParameter(ref Command, "@Type", truthObjectToPrepare.Type, DbType.String, 255);
			if (truthObjectToPrepare.InternalId != null)
			{
				if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
				Fields.Append("InternalId");
				if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
				Values.Append("@InternalId");
				AddParameter(ref Command, "@InternalId", truthObjectToPrepare.InternalId, DbType.String, 255);
			}
			if (truthObjectToPrepare.ExternalId != null)
			{
				if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
				Fields.Append("ExternalId");
				if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
				Values.Append("@ExternalId");
				AddParameter(ref Command, "@ExternalId", truthObjectToPrepare.ExternalId, DbType.String, 4000);
			}
			if (truthObjectToPrepare.Hash != null)
			{
				if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
				Fields.Append("Hash");
				if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
				Values.Append("@Hash");
				AddParameter(ref Command, "@Hash", truthObjectToPrepare.Hash, DbType.Decimal);
			}
			if (truthObjectToPrepare.Collection != null)
			{
				if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
				Fields.Append("Collection");
				if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
				Values.Append("@Collection");
				AddParameter(ref Command, "@Collection", truthObjectToPrepare.Collection, DbType.String, 255);
			}
			if (truthObjectToPrepare.Purge != null)
			{
				if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
				Fields.Append("Purge");
				if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
				Values.Append("@Purge");
				AddParameter(ref Command, "@Purge", truthObjectToPrepare.Purge, DbType.Int16);
			}

			// Created and Modified share one DateTime.Now value, so a newly inserted record has
			// equal timestamps.
			truthObjectToPrepare.Created = truthObjectToPrepare.Modified = DateTime.Now;
			// Created and Modified are always appended, so Fields and Values are never empty and
			// the insert always has a column list such as "(Type,Created,Modified) VALUES
			// (@Type,@Created,@Modified)".
			if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
			Fields.Append("Created");
			if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
			Values.Append("@Created");
			AddDateTimeParameter(ref Command, "@Created", truthObjectToPrepare.Created);
			if (Fields.Length == 0) { Fields.Append("("); } else { Fields.Append(","); }
			Fields.Append("Modified");
			if (Values.Length == 0) { Values.Append("("); } else { Values.Append(","); }
			Values.Append("@Modified");
			AddDateTimeParameter(ref Command, "@Modified", truthObjectToPrepare.Modified);
			
			if (Fields.Length > 0) { Fields.Append(")"); }
			if (Values.Length > 0) { Values.Append(")"); }
			Command.CommandText += string.Format("{0} VALUES {1}", Fields.ToString(), Values);

			return Command;
		}
		/// <summary>
		/// Adds a parameter to a database command
		/// </summary>
		/// <param name="dbCommand">Database command to update</param>
		/// <param name="parameterName">Parameter name</param>
		/// <param name="parameterValue">Parameter value</param>
		/// <param name="dbType">Database parameter type</param>
		/// <param name="size">Size of the variable (null will use the defaults)</param>
		/// <returns>The index of the new parameter</returns>
		private int AddParameter(ref IDbCommand dbCommand, string parameterName, object parameterValue, DbType dbType = DbType.String, int? size = null)
		{
			IDbDataParameter dbParameter;
			dbParameter = dbCommand.CreateParameter();
			dbParameter.DbType = dbType;
			dbParameter.ParameterName = parameterName;
			// A null size leaves the parameter's own default size in place.
			dbParameter.Size = (size != null ? size.GetValueOrDefault() : dbParameter.Size);
			dbParameter.Value = parameterValue;
			return dbCommand.Parameters.Add(dbParameter);
		}
		/// <summary>
		/// Adds a date/time parameter to a database command
		/// </summary>
		private void AddDateTimeParameter(ref IDbCommand dbCommand, string parameterName, DateTime value)
		{
			AddParameter(ref dbCommand, parameterName, value, DbType.DateTime, null);
		}
		/// <summary>
		/// Adds a where condition to a command
		/// </summary>
		/// <param name="workflowId">Workflow Id search parameter</param>
		/// <param name="id">Truth Id search parameter</param>
		/// <param name="internalId">Truth InternalId search parameter</param>
		/// <param name="externalId">Truth ExternalId search parameter</param>
		/// <param name="typeName">Truth Type search parameter</param>
		/// <param name="compositeKey">Truth composite key search parameter</param>
		/// <param name="purge">Truth Purge search parameter</param>
		/// <param name="dbCommand">Database command to add the where clause to</param>
		private void AddWhereCondition(string workflowId, string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, ref IDbCommand dbCommand)
		{
			//Add the required starting positions
			StringBuilder WhereConditions = new StringBuilder();
			dbCommand.CommandText += " WHERE";

			//Prepare the where conditions
			int IntId;
			// A numeric id takes priority over every other filter: when it parses, the query
			// matches on Id alone and the other arguments, including workflowId, are ignored. A
			// non-numeric id falls through to the other criteria.
			if (!string.IsNullOrEmpty(id) && int.TryParse(id, out IntId))
			{
				//Use an integer search
				AddParameter(ref dbCommand, "@WhereId", IntId, DbType.Int32);
				dbCommand.CommandText += " Id = @WhereId";
			}
			else if (workflowId != null || internalId != null || externalId != null || typeName != null || compositeKey != null)
			{
				//Append the conditions
				if(workflowId != null)
				{
					// Profile is always the first condition when present, so it is the only one
					// written without a leading AND.
					WhereConditions.Append(" Profile = @WhereProfile");
					AddParameter(ref dbCommand, "@WhereProfile", workflowId, DbType.String, 255);
				}
				if (internalId != null)
				{
					if (WhereConditions.Length > 0)
					{
						WhereConditions.Append(" AND");
					}
					WhereConditions.Append(" InternalId = @WhereInternalId");
					AddParameter(ref dbCommand, "@WhereInternalId", internalId, DbType.String, 255);
				}
				if (externalId != null)
				{
					if (WhereConditions.Length > 0)
					{
						WhereConditions.Append(" AND");
					}
					WhereConditions.Append(" ExternalId = @WhereExternalId");
					AddParameter(ref dbCommand, "@WhereExternalId", externalId, DbType.String, 4000);
				}
                if (typeName != null)
                {
	                if (WhereConditions.Length > 0)
                    {
		                WhereConditions.Append(" AND");
	                }
                    WhereConditions.Append(" Type = @WhereType");
                    AddParameter(ref dbCommand, "@WhereType", typeName, DbType.String, 255);
                }
                if (compositeKey != null)
				{
					if (WhereConditions.Length > 0)
					{
						WhereConditions.Append(" AND");
					}
					WhereConditions.Append(" Collection = @WhereCollection");
					AddParameter(ref dbCommand, "@WhereCollection", compositeKey, DbType.String, 255);
				}
				if (purge != null)
				{
					if (WhereConditions.Length > 0)
					{
						WhereConditions.Append(" AND");
					}
					WhereConditions.Append(" Purge = @WherePurge");
					AddParameter(ref dbCommand, "@WherePurge", purge, DbType.Int16);
				}
            }
            else
			{
				// Refusing an empty filter keeps UPDATE and DELETE from touching every row in the
				// table.
				throw new Exception("You must provide either a Truth record id or provide some other criteria");
			}

			//Append the conditions to the command text
			dbCommand.CommandText += WhereConditions.ToString();
		}
		/// <summary>
		/// Retrieves the database size for a specific truth field
		/// </summary>
		/// <param name="field">Field to retrieve the size for</param>
		/// <returns>Size of the specific field or null if the size should not be used/changed</returns>
		private int? GetFieldDbSize(TruthFieldsEnum field)
		{
			// Null means the provider's default size is kept for non-string fields.
			int? Output = null;

			//Get the field type
			DbType FieldDbType = GetFieldDbType(field);

			//Check the type and apply the relevant size
			if (FieldDbType == DbType.String)
			{
				if (field == TruthFieldsEnum.ExternalId)
				{
					// ExternalId uses 4000 to match the size used for that column on insert,
					// update and the id-based search.
					Output = 4000; //External identifiers such as URLs can be longer
				}
				else
				{
					Output = 255;
				}
			}
			return Output;
		}
		/// <summary>
		/// Retrieves the database type for a specific truth field
		/// </summary>
		/// <param name="field">Field to retrieve the database type for</param>
		/// <returns>Dabase type</returns>
		private DbType GetFieldDbType(TruthFieldsEnum field)
		{
			// Any field not listed below is treated as a string.
			DbType FieldDbType = DbType.String; //Start with this
			switch (field)
			{
				case TruthFieldsEnum.Id:
					FieldDbType = DbType.Int32;
					break;
				case TruthFieldsEnum.Created:
					FieldDbType = DbType.DateTime;
					break;
				case TruthFieldsEnum.Modified:
					FieldDbType = DbType.DateTime;
					break;
				case TruthFieldsEnum.Hash:
					FieldDbType = DbType.Decimal;
					break;
			}
			return FieldDbType;
		}
		/// <summary>
		/// Adds a where condition to a command
		/// </summary>
		/// <param name="searches">List of truth field names and search values</param>
		/// <param name="dbCommand">Database command to add the where clause to</param>
		private void AddWhereCondition(List<TruthNameValueMatch> searches, ref IDbCommand dbCommand)
		{
			StringBuilder WhereConditions = new StringBuilder();
			dbCommand.CommandText += " WHERE";

			if (searches != null && searches.Count > 0)
			{
				int SearchIndex = 0;
				foreach (TruthNameValueMatch Search in searches)
				{
					// Each condition is written as "Name operator @WhereName", so a field may
					// appear only once per search list; a second search on the same field would
					// add a second parameter with the same name. IsNull and IsNotNull take no
					// placeholder and get no parameter.
					WhereConditions.Append(string.Format(" {0} {1} {2}", Search.Name.ToString(), Search.Match.GetTruthValueMatchTypeEnumSqlString(), (Search.Match != TruthValueMatchTypeEnum.IsNull && Search.Match != TruthValueMatchTypeEnum.IsNotNull ? string.Format("@Where{0}", Search.Name.ToString()) : string.Empty)));
					if (Search.Match != TruthValueMatchTypeEnum.IsNull && Search.Match != TruthValueMatchTypeEnum.IsNotNull)
					{
						//Be sure to specify a date format if required otherwise the database will try to parse the date formatted string
						if (GetFieldDbType(Search.Name) == DbType.DateTime)
						{
							DateTime Value;
							// Date fields are parsed here and bound as DateTime so the database
							// compares a typed value; a value that does not parse stops the whole
							// query with an exception rather than being sent as text.
							if (DateTime.TryParse((string)Search.Value, out Value))
							{
								AddDateTimeParameter(ref dbCommand, string.Format("@Where{0}", Search.Name.ToString()), Value);
							}
							else
							{
								throw new Exception(string.Format("The search value '{0}' for the '{1}' field is not a valid date/time", Search.Value, Search.Name));
							}
						}
						else
						{
							// For Contains on a string field the value is wrapped in percent
							// signs, so a Contains search for "abc" binds "%abc%"; every other
							// match type binds the value unchanged. The value is cast to string,
							// so Search.Value must hold a string here.
							AddParameter(ref dbCommand, string.Format("@Where{0}", Search.Name.ToString()), string.Format("{0}{1}{0}", (Search.Match == TruthValueMatchTypeEnum.Contains && GetFieldDbType(Search.Name) == DbType.String ? "%" : string.Empty), (string)Search.Value), GetFieldDbType(Search.Name), GetFieldDbSize(Search.Name));
						}
					}

					//Add an 'AND' command after each condition
					if(SearchIndex < (searches.Count - 1))
					{
						WhereConditions.Append(" AND");
					}

					SearchIndex++;
				}
			}
			else
			{
				throw new Exception("You must provide some search criteria when performing queries against the Truth");
			}

			//Append the conditions to the command text
			dbCommand.CommandText += WhereConditions.ToString();
		}
		/// <summary>
		/// Executes a SQL query such as UPDATE, INSERT or DELETE
		/// </summary>
		/// <remarks>This method will format any errors in a more useful format</remarks>
		/// <param name="dbCommand">Database command to execute</param>
		/// <returns>Return value</returns>
		private int ExecuteQuery(IDbCommand dbCommand)
		{
			try
			{
				return dbCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw FormatException(dbCommand, ex);
			}
		}
		/// <summary>
		/// Retrieves the ordinal (in this instance this is just a number that represents the relative position of the value within the request) value from a database reader based on the name of the column
		/// </summary>
		private int GetOrdinal(IDataReader dbReader, string fieldName)
		{
			int FieldOrdinal;
			// Ordinals are cached by column name for the life of this object; the cache assumes
			// every reader returns the columns in the same order, which holds for the fixed SELECT
			// * used here.
			if (!_fieldNameToOrdinalMap.ContainsKey(fieldName))
			{
				FieldOrdinal = dbReader.GetOrdinal(fieldName);
				_fieldNameToOrdinalMap.Add(fieldName, FieldOrdinal);
			}
			else
			{
				FieldOrdinal = _fieldNameToOrdinalMap[fieldName];
			}
			return FieldOrdinal;
		}

		private TruthRecord ReturnCurrentTruthRecord(IDataReader dbReader)
		{
			//Get the truth from the current row of the reader
			TruthRecord Return = new TruthRecord();
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Id")))
			{
				Return.Id = dbReader.GetInt32(GetOrdinal(dbReader, "Id"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Profile")))
			{
				Return.Profile = dbReader.GetString(GetOrdinal(dbReader, "Profile"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "InternalId")))
			{
				Return.InternalId = dbReader.GetString(GetOrdinal(dbReader, "InternalId"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "ExternalId")))
			{
				Return.ExternalId = dbReader.GetString(GetOrdinal(dbReader, "ExternalId"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Collection")))
			{
				Return.Collection = dbReader.GetString(GetOrdinal(dbReader, "Collection"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Type")))
			{
				Return.Type = dbReader.GetString(GetOrdinal(dbReader, "Type"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Created")))
			{
				Return.Created = dbReader.GetDateTime(GetOrdinal(dbReader, "Created"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Modified")))
			{
				Return.Modified = dbReader.GetDateTime(GetOrdinal(dbReader, "Modified"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Hash")))
			{
				// Hash is stored as a decimal column and returned as an int.
				Return.Hash = (int)dbReader.GetDecimal(GetOrdinal(dbReader, "Hash"));
			}
			if (!dbReader.IsDBNull(GetOrdinal(dbReader, "Purge")))
			{
				// Purge is read as a byte and widened to short.
				Return.Purge = (short)dbReader.GetByte(GetOrdinal(dbReader, "Purge"));
			}
			return Return;
		}

		#region TRUTH DATABASE QUERIES

		/// <summary>
		/// Performs clean up and frees resources
		/// </summary>
		public void Dispose()
		{
			// Dispose of the dictionary
			_fieldNameToOrdinalMap.Clear();
			_fieldNameToOrdinalMap = null;

			//Close the connection
			if (_truthDatabaseConnection != null)
			{
				// Only an open connection is closed here; the reference is dropped in any state.
				if (_truthDatabaseConnection.State == ConnectionState.Open)
				{
					_truthDatabaseConnection.Close();
				}
				_truthDatabaseConnection = null;
			}
		}
		/// <summary>
		/// Inserts a record in to the Truth database
		/// </summary>
		/// <param name="truthInsert">Truth record to insert (its Id is updated after the insert)</param>
		/// <returns>True/false success indication</returns>
		public bool InsertTruth(ref TruthRecord truthInsert)
		{
			bool Success = false; //Assume failure until proven otherwise
			IDbCommand DbQuery = null;

			try
			{
				//Prepare the database query so it is ready to be inserted
				DbQuery = PrepareInsertCommand(truthInsert);

				//Execute the query and return the success indication
				Success = (ExecuteQuery(DbQuery) != 0);

				if (Success)
				{
					//Retrieve the id that was last inserted
					DbQuery = CreateCommand();
					// The new id is read on the same connection straight after the insert; SQLite
					// uses last_insert_rowid() and any other connection type uses @@IDENTITY.
					DbQuery.CommandText = (_truthDatabaseConnection is System.Data.SQLite.SQLiteConnection ? "SELECT last_insert_rowid()" : "SELECT @@IDENTITY");
					object Result = DbQuery.ExecuteScalar();
					int Id;
					// If the scalar is null or not an integer the insert still counts as
					// successful and the record's Id is left unchanged.
					if(Result != null && int.TryParse(Result.ToString(), out Id))
					{
						//Update the record for the user
						truthInsert.Id = Id;
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if(DbQuery != null)
				{
					DbQuery.Dispose();
					DbQuery = null;
				}
			}
			return Success;
		}
		/// <summary>
		/// Updates the specified truth record based on the provided filters
		/// </summary>
		/// <param name="truthUpdate">Truth update object</param>
		/// <param name="id">Truth id</param>
		/// <param name="internalId">Truth InternalId</param>
		/// <param name="externalId">Truth ExternalId</param>
		/// <param name="typeName">Truth Type</param>
		/// <param name="compositeKey">Truth composite key</param>
		/// <param name="purge">Truth Purge</param>
		/// <param name="workflowId">Workflow id (if applicable)</param>
		/// <returns>True/false success indication</returns>
		public bool UpdateTruthRecord(ref TruthRecord truthUpdate, string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId)
		{
			bool Success = false; //Assume failure unless proven otherwise
			IDbCommand DbQuery = null;

			try
			{
				//Prepare the database query so it is ready to be updated
				DbQuery = PrepareUpdateCommand(truthUpdate);
				AddWhereCondition(workflowId, id, internalId, externalId, typeName, compositeKey, purge, ref DbQuery);

				//Execute the query and return the success indication
				Success = (ExecuteQuery(DbQuery) != 0);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (DbQuery != null)
				{
					DbQuery.Dispose();
					DbQuery = null;
				}
			}
			return Success;
		}
		/// <summary>
		/// Deletes the specified truth record based on the provided filters
		/// </summary>
		/// <param name="id">Truth id</param>
		/// <param name="internalId">Truth InternalId</param>
		/// <param name="externalId">Truth ExternalId</param>
		/// <param name="typeName">Truth type</param>
		/// <param name="compositeKey">Truth composite key</param>
		/// <param name="purge">Truth Purge</param>
		/// <param name="workflowId">Workflow id (if applicable)</param>
		/// <returns>True/false success indication</returns>
		public bool DeleteTruthRecord(string id, string internalId, string externalId, string typeName, string compositeKey, short? purge, string workflowId)
		{
			bool Success = false; //Assume failure unless proven otherwise
			// The command is created before the try, so a failure preparing the connection is
			// thrown before any command exists.
			IDbCommand DbQuery = CreateCommand();

			try
			{
				//Prepare the database query so it is ready to be deleted
				DbQuery.CommandText = DeleteQuery;
				AddWhereCondition(workflowId, id, internalId, externalId, typeName, compositeKey, purge, ref DbQuery);

				//Execute the query and return the success indication
				Success = (ExecuteQuery(DbQuery) != 0);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (DbQuery != null)
				{
					DbQuery.Dispose();
					DbQuery = null;
				}
			}
			return Success;
		}
		/// <summary>
		/// Retrieves specific truths for the provided filters
		/// </summary>
		/// <param name="id">Truth id</param>
		/// <param name="internalId">Truth InternalId</param>
		/// <param name="externalId">Truth ExternalId</param>
		/// <param name="typeName">Truth Type</param>
		/// <param name="compositeKey">Truth composite key</param>
		/// <param name="purge">Truth Purge</param>
		/// <param name="workflowId">Workflow id (if applicable)</param>
		/// <returns>List of zero or more truths or null</returns>
		public List<TruthRecord> GetTruthRecords(string id = null, string internalId = null, string externalId = null, string typeName = null, string compositeKey = null, short? purge = null, string workflowId = null)
		{
			List<TruthRecord> Output = null;
			// The command is built before the try, so a missing filter throws directly instead of
			// being wrapped with the query text.
			IDbCommand DbQuery = CreateCommand();
			DbQuery.CommandText = SelectQuery;
			AddWhereCondition(workflowId, id, internalId, externalId, typeName, compositeKey, purge, ref DbQuery);
			IDataReader DbReader = null;

			try
			{
				Output = new List<TruthRecord>();
				DbQuery.Prepare();
				DbReader = DbQuery.ExecuteReader();
                while (DbReader.Read())
				{
					Output.Add(ReturnCurrentTruthRecord(DbReader));
				}
				// No matching rows gives null rather than an empty list, so callers must check for
				// null.
				if (Output.Count == 0)
				{
					Output = null;
				}
			}
			catch (Exception ex)
			{
				throw FormatException(DbQuery, ex);
			}
			finally
			{
				if(DbReader != null)
				{
					DbReader.Close();
					DbReader.Dispose();
					DbReader = null;
				}
				if (DbQuery != null)
				{
					DbQuery.Dispose();
					DbQuery = null;
				}
			}

			return Output;
		}
		/// <summary>
		/// Retrieves a single specific truth for the provided filters
		/// </summary>
		/// <param name="id">Truth id</param>
		/// <param name="internalId">Truth InternalId</param>
		/// <param name="externalId">Truth ExternalId</param>
		/// <param name="typeName">Truth Type</param>
		/// <param name="compositeKey">Truth composite key</param>
		/// <param name="purge">Truth Purge</param>
		/// <param name="workflowId">Workflow id (if applicable)</param>
		/// <returns>Truth object or null</returns>
		public TruthRecord GetTruthRecord(string id = null, string internalId = null, string externalId = null, string typeName = null, string compositeKey = null, short? purge = null, string workflowId = null)
		{
			TruthRecord Return = null;

			// Without an id, InternalId or ExternalId no query is run and null is returned.
			if(id != null || internalId != null || externalId != null)
			{
				IDbCommand DbQuery = CreateCommand();
				DbQuery.CommandText = SelectQuery;
				AddWhereCondition(workflowId, id, internalId, externalId, typeName, compositeKey, purge, ref DbQuery);
				IDataReader DbReader = null;
		
				try
				{
					DbQuery.Prepare();
					DbReader = DbQuery.ExecuteReader();
					// Only the first matching row is read; any further rows are ignored.
					while (DbReader.Read())
					{
						Return = ReturnCurrentTruthRecord(DbReader);
						break;
					}
				}
				catch (Exception ex)
				{
					throw FormatException(DbQuery, ex);
				}
				finally
				{
					if (DbReader != null)
					{
						DbReader.Close();
						DbReader.Dispose();
						DbReader = null;
					}
					if (DbQuery != null)
					{
						DbQuery.Dispose();
						DbQuery = null;
					}
				}
			}
			return Return;
		}
		/// <summary>
		/// Checks if a truth record exists for the provided filers
		/// </summary>
		/// <param name="id">Truth id</param>
		/// <param name="internalId">Truth InternalId</param>
		/// <param name="externalId">Truth ExternalId</param>
		/// <param name="typeName">Truth Type</param>
		/// <param name="compositeKey">Truth composite key</param>
		/// <param name="purge">Truth Purge</param>
		/// <param name="workflowId">Workflow id (if applicable)</param>
		/// <returns>True/false success indication</returns>
		public bool TruthRecordExists(string id = null, string internalId = null, string externalId = null, string typeName = null, string compositeKey = null, short? purge = null, string workflowId = null)
		{
			bool Success = false;
			IDbCommand DbQuery = CreateCommand();
			DbQuery.CommandText = SelectQuery;
			// Purge is passed as null here, so the purge argument does not affect this check.
			AddWhereCondition(workflowId, id, internalId, externalId, typeName, compositeKey, null, ref DbQuery);
			IDataReader DbReader = null;

			try
			{
				DbReader = DbQuery.ExecuteReader();
				// True when at least one row matches.
				Success = DbReader.Read();
			}
			catch (Exception ex)
			{
				throw FormatException(DbQuery, ex);
			}
			finally
			{
				if (DbReader != null)
				{
					DbReader.Close();
					DbReader = null;
				}
			}

			return Success;
		}
		/// <summary>
		/// Retrieves specific truths for the provided filters
		/// </summary>
		/// <param name="searches">List of truth field names and search values</param>
		/// <returns>List of zero or more truths or null</returns>
		public List<TruthRecord> GetTruthRecords(List<TruthNameValueMatch> searches)
		{
			List<TruthRecord> Output = null;
			// The command is built before the try, so a null or empty search list throws directly
			// instead of being wrapped with the query text.
			IDbCommand DbQuery = CreateCommand();
			DbQuery.CommandText = SelectQuery;
			AddWhereCondition(searches, ref DbQuery);
			IDataReader DbReader = null;

			try
			{
				Output = new List<TruthRecord>();
				DbQuery.Prepare();
				DbReader = DbQuery.ExecuteReader();
				while (DbReader.Read())
				{
					Output.Add(ReturnCurrentTruthRecord(DbReader));
				}
				// No matching rows gives null rather than an empty list, so callers must check for
				// null.
				if (Output.Count == 0)
				{
					Output = null;
				}
			}
			catch (Exception ex)
			{
				throw FormatException(DbQuery, ex);
			}
			finally
			{
				if (DbReader != null)
				{
					DbReader.Close();
					DbReader.Dispose();
					DbReader = null;
				}
				if (DbQuery != null)
				{
					DbQuery.Dispose();
					DbQuery = null;
				}
			}

			return Output;
		}

		#endregion
	}
}
