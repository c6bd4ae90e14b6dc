/*
 * Exports Sage records of type Z to an XML file. A subclass builds an ODBC query, and each row is
 * turned into a record; records are written in batches of 100. User filters are added to the
 * query's WHERE clauses before it runs, and in UI mode a separate COUNT(*) query sizes the
 * progress bar. Each batch first passes through the ProcessBatch hook. Then, unless ExportType is
 * All, the truth table decides per record whether it is written, and skipped records are taken off
 * InCount. OutCount counts written records, and LastResult reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Objects;
using Quaberia.ERP.Sage50USV2023_0.Extensions;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using static Quaberia.Core.RunTime;
using Sage.Peachtree.API;
using ExportTypeEnum = Quaberia.Core.Objects.ExportTypeEnum;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseOdbcExportRuntime<Z> : BaseTaskRuntime
        where Z : BaseObject
    {
        /// <summary>
        /// Keeps the skipped-records message to at most one per run; it is reset at the start of
        /// RunSageInternal.
        /// </summary>
        private bool _recordsSkippedMessageLogged = false;

        #region Parameters
        public QuaberiaObject OutputFile { get; set; }

        public ExportTypeEnum ExportType { get; set; }
        public List<Where> Filters { get; set; }
        public int? QueryTimeout { get; set; }
        #endregion

        #region BaseTaskRuntime Overrides
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            _recordsSkippedMessageLogged = false;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Z));

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings
            {
                CloseOutput = true,
                Indent = true
            };

            using (Stream output = OutputFile.OpenWrite("Output File"))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(output, xmlWriterSettings))
                {
                    WriteStartList(xmlWriter, typeof(Z));

                    SelectQuery sageQuery = BuildQuery();

                    // A query with no WHERE clause gets an empty one so the user filters have
                    // somewhere to go.
                    if (sageQuery.WhereClause.Count == 0)
                        sageQuery.WhereClause.Add(new WhereClause());

                    // Filters are appended to each clause, so every clause carries the same extra
                    // conditions.
                    foreach (WhereClause whereClause in sageQuery.WhereClause)
                    {
                        whereClause.Where.AddRange(Filters);
                    }

                    using (OdbcConnection connection = new OdbcConnection(Connection.ConnectionString))
                    {
                        connection.Open();

                        int counter = 0;
                        int totalCount = 0;

                        // Counting is done only in UI mode, where progress is shown. Outside UI
                        // mode, InCount grows as rows are read and no progress updates are sent.
                        if (Quaberia.Core.RunTime.UIMode)
                        {
                            // Keeps the built query's clauses but selects only COUNT(*) and drops
                            // ORDER BY.
                            SelectQuery sageCountQuery = sageQuery.Clone();
                            sageCountQuery.Columns.Clear();
                            sageCountQuery.Columns.Add("COUNT(*)");
                            sageCountQuery.OrderBy.Clear();

                            using (OdbcCommand command = CreateOdbcCommand(connection, sageCountQuery.GenerateQuery()))
                            {
                                // In UI mode InCount starts as the raw row count, so rows that
                                // ProcessRow turns into null still count toward it.
                                InCount = totalCount = (int)command.ExecuteScalar();
                            }
                        }

                        // Records are collected in groups of 100 so ProcessBatch can work on
                        // several at once.
                        List<Z> batch = new List<Z>(100);

                        string query = sageQuery.GenerateQuery();
                        // The generated SQL is logged only for filtered exports.
                        if (Filters.Count > 0)
                            log.Debug(String.Format("Running custom export {0}", query), LogLevelEnum.Task);

                        using (OdbcCommand command = CreateOdbcCommand(connection, query))
                        {
                            using (OdbcDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    if (progress.Cancelled)
                                        break;

                                    // A null result skips the row: it is not added to the batch
                                    // and, outside UI mode, not counted.
                                    Z record = ProcessRow(reader);
                                    if (record != null)
                                    {
                                        batch.Add(record);

                                        if (!Quaberia.Core.RunTime.UIMode) InCount++;
                                    }

                                    // A full batch is processed and written before the next row is
                                    // read; clearing it keeps at most 100 records in memory.
                                    if (batch.Count == 100)
                                    {
                                        ProcessAndSerializeBatch(batch, xmlSerializer, xmlWriter);
                                        batch.Clear();
                                    }


                                    if (Quaberia.Core.RunTime.UIMode)
                                    {
                                        // counter counts every row read, including skipped ones,
                                        // against the COUNT(*) total. Example: row 25 of 200 gives
                                        // 12.5, truncated to 12.
                                        progress.Update((int)(((double)(++counter) / (double)totalCount) * 100.0));
                                    }
                                }

                                // Flushes the final partial batch. This also runs after a cancel,
                                // so rows already read are still written.
                                if (batch.Count > 0)
                                {
                                    ProcessAndSerializeBatch(batch, xmlSerializer, xmlWriter);
                                }
                            }
                        }
                    }

                    xmlWriter.WriteEndElement();
                }
            }

            // InCount here is net of records skipped by the truth table check. Outside UI mode, a
            // run whose records were all skipped therefore ends as SuccessNoData; in UI mode, rows
            // that ProcessRow rejected still count.
            if (!progress.Cancelled)
                LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            else
                LastResult = ResultCode.Cancelled;

            progress.Complete();

            // The output file is returned even when the run was cancelled.
            return OutputFile.ToTaskReturnFile();
        }
        #endregion

        #region Virtuals
        /// <summary>
        /// Builds the data query; its WHERE clauses receive the user filters before it runs.
        /// </summary>
        protected abstract SelectQuery BuildQuery();

        /// <summary>
        /// Maps the current row to a record, or returns null to skip it.
        /// </summary>
        protected abstract Z ProcessRow(OdbcDataReader row);
        /// <summary>
        /// Called on each batch before the truth table check; the default does nothing.
        /// </summary>
        protected virtual void ProcessBatch(List<Z> batch)
        { }
        #endregion

        #region Helpers
        /// <summary>
        /// Sets CommandTimeout only when QueryTimeout has a value; otherwise the command keeps its
        /// default.
        /// </summary>
        protected OdbcCommand CreateOdbcCommand(OdbcConnection connection, string query)
        {
            OdbcCommand result = connection.CreateCommand();
            if (QueryTimeout != null)
                result.CommandTimeout = (int)QueryTimeout;
            result.CommandText = query;
            return result;
        }

        private void ProcessAndSerializeBatch(List<Z> batch, XmlSerializer xmlSerializer, XmlWriter xmlWriter)
        {
            ProcessBatch(batch);

            foreach (Z record in batch)
            {
                // All writes every record. Otherwise Truth.HasChanged decides, with its flag true
                // for Modified and false for New. Example: if it returns false for 95 of a
                // 100-record batch, 5 records are written, OutCount rises by 5 and InCount falls
                // by 95.
                if (ExportType == ExportTypeEnum.All || Core.RunTime.Truth.HasChanged(record, record.Key, ExportType == ExportTypeEnum.Modified, profile: Parent.Id))
                {
                    // Each written record carries the external ID the truth table holds for its
                    // key.
                    record.ExternalId = Core.RunTime.Truth.GetExternalId(record, record.Key, Parent.Id);

                    xmlSerializer.Serialize(xmlWriter, record);

                    OutCount++;
                }
                else
                {
                    InCount--;

                    if (!_recordsSkippedMessageLogged)
                    {
                        // One info message per run, naming the record type and the export mode in
                        // lower case, such as new or modified.
                        Parent.Log.Info(String.Concat(
                            "One or more ",
                            typeof(Z).GetFriendlyName(),
                            " records found in Sage 50 US haven't been written to the output file, as they aren't ",
                            ExportType.ToString().ToLower(),
                            " according to the truth table."
                        ));

                        _recordsSkippedMessageLogged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Turns 16 raw bytes into a GUID string in .NET's Guid byte order. The first four bytes
        /// are reversed, then the next two, then the next two, and the last eight keep their order.
        /// Example: bytes 01 02 … 10 give 04030201-0605-0807-090a-0b0c0d0e0f10. Any length other
        /// than 16 bytes returns null.
        /// </summary>
        protected string ReadGuid(byte[] bytes)
        {
            // Lower-case hex digits with the separators removed, two characters per byte.
            string s = BitConverter.ToString(bytes).Replace("-", "").ToLower();
            if (s.Length == 32)
            {
                StringBuilder guid = new StringBuilder();
                guid.Append(s[6]); guid.Append(s[7]); guid.Append(s[4]); guid.Append(s[5]); guid.Append(s[2]); guid.Append(s[3]); guid.Append(s[0]); guid.Append(s[1]);
                guid.Append("-");
                guid.Append(s[10]); guid.Append(s[11]); guid.Append(s[8]); guid.Append(s[9]);
                guid.Append("-");
                guid.Append(s[14]); guid.Append(s[15]); guid.Append(s[12]); guid.Append(s[13]);
                guid.Append("-");
                guid.Append(s.Substring(16, 4));
                guid.Append("-");
                guid.Append(s.Substring(20, 12));

                return guid.ToString();
            }
            return null;
        }

        /// <summary>
        /// Reads values for enabled custom field definitions by position: definition i uses column
        /// CustomField(i + 1). Disabled definitions are skipped but still use up their number. Each
        /// value is labelled with the definition's Label.
        /// </summary>
        protected BaseObjectList<CustomField> GetCustomFields(CustomFieldDefinitionCollection customFields, OdbcDataReader row)
        {
            BaseObjectList<CustomField> result = new BaseObjectList<CustomField>();

            for (int i = 0; i < customFields.Count; i++)
            {
                CustomFieldDefinition customField = customFields[i];

                if (customField.Enabled)
                {
                    result.Add(new CustomField()
                    {
                        Name = customField.Label,
                        Value = row.GetString(String.Format("CustomField{0}", (i + 1)))
                    });
                }
            }

            return result;
        }
        #endregion
    }
}
