/*
 * Exports records from Sage 50 over ODBC into an XML list file. The subclass supplies the SQL
 * query and turns each data reader row into a Z record. The user's filters are added to every
 * where clause, and the rows are collected in batches of 100. Each batch goes to ProcessBatch and
 * is then checked against the truth table before its records are written. In UI mode a COUNT(*)
 * query runs first so that progress can be shown row by row. ReadGuid and GetCustomFields are
 * helpers for subclasses reading rows.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using QuaberiaDB = Quaberia.Database.SqlBuilder;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.ERP.Sage50US.Lookups;
using Sage.Peachtree.API;
using CustomField = Quaberia.ERP.Sage50US.Objects.CustomField;


namespace Quaberia.ERP.Sage50US.Tasks
{
    public abstract class BaseOdbcExportRuntime<Z> : BaseTaskRuntime
        where Z : BaseObject
    {
        protected abstract QuaberiaDB.SelectQuery BuildQuery();
        protected abstract Z ProcessRow(OdbcDataReader row);

        /// <summary>
        /// Allows for processing more information about a batch (up to 100 records)
        /// of records being exported.
        /// </summary>
        /// <param name="batch">100 Record batch.</param>
        protected virtual void ProcessBatch(List<Z> batch)
        {
        }

        /// <summary>
        /// The file to save the exported records to.
        /// </summary>
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Whether new, modified, or all records should be exported.
        /// </summary>
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Filters used when executing the query.
        /// </summary>
        public List<QuaberiaDB.Objects.Where> Filters { get; set; }

        /// <summary>
        /// Query timeout for filtered export queries.
        /// </summary>
        public int? QueryTimeout { get; set; }

        /// <summary>
        /// Whether to log if any records were skipped.
        /// This prevents the infinite repeated logging for every export task that is run when records are missing from the truth table.
        /// </summary>
        private bool _recordsSkippedMessageLogged = false;

        /// <inheritdoc />
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // The flag is reset for each run, so the skipped-records message is logged at most
            // once per run, not once per instance.
            _recordsSkippedMessageLogged = false;

            var exportSerializer = new XmlSerializer(typeof(Z));

            var xmlWriterSettings = new XmlWriterSettings()
            {
                CloseOutput = true,
                Indent = true
            };

            using (var fileStream = OutputFile.OpenWrite("Output File"))
            using (var xmlWriter = XmlWriter.Create(fileStream, xmlWriterSettings))
            {
                // The list element opened here is closed by the WriteEndElement call after the
                // reader loop.
                WriteStartList(xmlWriter, typeof(Z));

                var query = BuildQuery();

                // A query without a where clause gets an empty one, so the user's filters below
                // always have a clause to go into.
                if (query.WhereClause.Count == 0)
                {
                    query.WhereClause.Add(new QuaberiaDB.Objects.WhereClause());
                }

                // The same filters are appended to every where clause, so each clause is narrowed
                // by all of them.
                foreach (var where in query.WhereClause)
                {
                    where.Where.AddRange(Filters);
                }

                using (var odbcConnection = new OdbcConnection(Connection.ConnectionString))
                {
                    odbcConnection.Open();

                    var counter = 0;
                    var total = 0;

                    // In UI mode, a copy of the query with its columns replaced by COUNT(*) and
                    // its ORDER BY removed gives the total. This total sets InCount and is the
                    // denominator for progress.
                    if (RunTime.UIMode)
                    {
                        var countQuery = query.Clone();
                        countQuery.Columns.Clear();
                        countQuery.Columns.Add("COUNT(*)");
                        countQuery.OrderBy.Clear();

                        using (var odbcCommand = CreateOdbcCommand(odbcConnection, countQuery.GenerateQuery()))
                        {
                            InCount = total = (int)odbcCommand.ExecuteScalar();
                        }
                    }

                    // The list is reused across batches: it is cleared after each full batch of
                    // 100 is written.
                    var records = new List<Z>(100);
                    var sql = query.GenerateQuery();
                    // The generated SQL is logged only when the user has set filters.
                    if (Filters.Count > 0)
                        log.Debug($"Running custom export {sql}");

                    using (var odbcCommand = CreateOdbcCommand(odbcConnection, sql))
                    using (var odbcDataReader = odbcCommand.ExecuteReader())
                    {
                        while (odbcDataReader.Read())
                        {
                            if (progress.Cancelled)
                            {
                                break;
                            }

                            // ProcessRow can return null to skip a row. A null row is not added to
                            // the batch, and outside UI mode it is not counted.
                            var record = ProcessRow(odbcDataReader);

                            if (record != null)
                            {
                                records.Add(record);
                                if (!RunTime.UIMode)
                                    InCount++;
                            }

                            // Records are written in batches of 100, which limits how many Z
                            // objects are held in memory at once.
                            if (records.Count == 100)
                            {
                                ProcessAndSerializeBatch(records, exportSerializer, xmlWriter); records.Clear();
                            }

                            if (RunTime.UIMode)
                            {
                                counter++;
                                // For example, after 250 of 1000 counted rows the progress is 25.
                                // If the count is zero, Read returns no rows, so no division
                                // happens.
                                progress.Update((int)((counter / (double)total) * 100));
                            }
                        }

                        // The last partial batch is written after the loop ends, including after a
                        // cancel, so rows read before cancelling still reach the file.
                        if (records.Count > 0)
                        {
                            ProcessAndSerializeBatch(records, exportSerializer, xmlWriter);
                        }
                    }
                }

                xmlWriter.WriteEndElement();
            }

            // InCount has already been reduced for records the truth table skipped, so those
            // records do not count toward Success.
            if (!progress.Cancelled)
            {
                LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            progress.Complete();

            return OutputFile.ToTaskReturnFile();
        }

        protected OdbcCommand CreateOdbcCommand(OdbcConnection connection, string query)
        {
            var command = connection.CreateCommand();
            // Without a value, the command keeps its default timeout.
            if (QueryTimeout.HasValue)
            {
                command.CommandTimeout = QueryTimeout.Value;
            }
            command.CommandText = query;
            return command;
        }

        private void ProcessAndSerializeBatch(List<Z> batch, XmlSerializer xmlSerializer, XmlWriter xmlWriter)
        {
            ProcessBatch(batch);

            foreach (var record in batch)
            {
                // With All, every record is written. Otherwise the truth table decides, and the
                // final argument tells it whether only new records qualify.
                if (ExportType == ExportTypeEnum.All ||
                    RunTime.Truth.HasChanged(record, record.Key, ExportType == ExportTypeEnum.New, Parent.Id))
                {
                    // Each written record carries the external ID the truth table holds for its
                    // key, which the records created by an import were stored with.
                    record.ExternalId = RunTime.Truth.GetExternalId(record, record.Key, Parent.Id);
                    xmlSerializer.Serialize(xmlWriter, record);
                    OutCount++;
                }
                else
                {
                    // A skipped record is taken back out of InCount, so InCount ends up matching
                    // what was written and not what was read.
                    InCount--;

                    // One summary message per run covers every skipped record, not one message per
                    // record.
                    if (!_recordsSkippedMessageLogged)
                    {
                        Parent.Log.Info($"One or more {typeof(Z).GetFriendlyName()} records found in Sage 50 US haven't been written to the output file, as they aren't {ExportType.ToString().ToLower()} according to the truth table.");
                        _recordsSkippedMessageLogged = true;
                    }
                }
            }
        }

        protected string ReadGuid(byte[] bytes)
        {
            // BitConverter gives uppercase hex with dashes, such as "0A-1B". Removing the dashes
            // and lowercasing leaves 32 characters for a 16-byte value; any other length returns
            // null.
            var result = BitConverter.ToString(bytes).Replace("-", "").ToLower();

            if (result.Length == 32)
            {
                // The first four bytes, the next two and the two after that are each reversed, and
                // the last eight stay in order. For example, the bytes 00 11 22 33 44 55 66 77 88
                // 99 aa bb cc dd ee ff become 33221100-5544-7766-8899-aabbccddeeff.
                return $"{result[6]}{result[7]}{result[4]}{result[5]}{result[2]}{result[3]}{result[0]}{result[1]}-{result[10]}{result[11]}{result[8]}{result[9]}-{result[14]}{result[15]}{result[12]}{result[13]}-{result.Substring(16, 4)}-{result.Substring(20, 12)}";
            }
            else return null;
        }

        protected BaseObjectList<CustomField> GetCustomFields(CustomFieldDefinitionCollection customFields, OdbcDataReader row)
        {
            var result = new BaseObjectList<CustomField>();

            for (int i = 0; i < customFields.Count; i++)
            {
                CustomFieldDefinition customField = customFields[i];
                // The column name comes from the definition's position, counted from 1. A disabled
                // definition is skipped but still uses up its number, so the definition at index 2
                // always reads CustomField3.
                if (customField.Enabled)
                {
                    result.Add(new CustomField()
                    {
                        Name = customField.Label,
                        Value = row.GetString($"CustomField{i + 1}")
                    });
                }
            }

            return result;
        }
    }
}
