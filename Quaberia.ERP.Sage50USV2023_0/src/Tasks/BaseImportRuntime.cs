/*
 * Drives a generic XML-to-Sage import. It reads every record of type Z from the input file, turns
 * each into a Sage entity of type S, saves it, and writes the record to either a success or a fail
 * XML file. Subclasses supply ProcessRecord and may override PreValidate and BeforeValidate; the
 * loop calls them in that order and sends the record to the fail file at the first step that
 * rejects it. Each saved record's Sage key is stored in the truth table with its external ID and
 * the parent's Id. InCount, OutCount and ErrorCount track the run, and LastResult reports its
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using static Quaberia.Core.RunTime;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Exceptions;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    public abstract class BaseImportRuntime<Z, S> : BaseTaskRuntime
        where Z : BaseObject
        where S : Entity, ISaveableEntity
    {
        /// <summary>
        /// Source XML holding a serialized List&lt;Z&gt;, read in full before the first record is
        /// processed.
        /// </summary>
        public QuaberiaObject InputFile { get; set; }
        public QuaberiaObject SuccessFile { get; set; }
        public QuaberiaObject FailFile { get; set; }

        #region BaseTaskRuntime Overrides
        /// <summary>
        /// When the connection opens, returns the success file as the task result. When Connect
        /// fails, nothing is read or written, LastResult is Fail and an empty QuaberiaObject is
        /// returned.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject result = new QuaberiaObject();

            if (Connect())
            {
                // Serializer for single records, used for both outputs; reading the input uses a
                // separate List<Z> serializer.
                XmlSerializer sageSerializer = new XmlSerializer(typeof(Z));
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings
                {
                    CloseOutput = true,
                    Indent = true
                };

                using (Stream input_stream = InputFile.OpenRead("Input File"))
                {
                    using (Stream success_stream = SuccessFile.OpenWrite("Success File"))
                    {
                        using (Stream fail_stream = FailFile.OpenWrite("Fail File"))
                        {
                            using (XmlWriter success_writer = XmlWriter.Create(success_stream, xmlWriterSettings))
                            {
                                using (XmlWriter fail_writer = XmlWriter.Create(fail_stream, xmlWriterSettings))
                                {
                                    // Both outputs get a list element here that the
                                    // WriteEndElement calls after the loop close; every record is
                                    // written inside it.
                                    WriteStartList(success_writer, typeof(Z));
                                    WriteStartList(fail_writer, typeof(Z));

                                    // The whole input is deserialized into memory at once, so
                                    // InCount is known before the first record and can drive the
                                    // progress percentage.
                                    List<Z> records = (List<Z>)new XmlSerializer(typeof(List<Z>)).Deserialize(input_stream);

                                    InCount = records.Count;

                                    foreach (Z record in records)
                                    {
                                        // Cancelling stops before the next record; records already
                                        // handled stay in the output files, and the list elements
                                        // are still closed.
                                        if (progress.Cancelled)
                                            break;

                                        // A record that arrives with errors has its existing
                                        // messages cleared, so the messages written out with it
                                        // come from this run.
                                        if (record.HasErrors)
                                            record.ImportMessages.Clear();

                                        try
                                        {
                                            // If PreValidate returns false, the record goes
                                            // straight to the fail file without calling
                                            // ProcessRecord.
                                            if (PreValidate(record))
                                            {
                                                S entity = ProcessRecord(record);

                                                // Any error logged on the record during
                                                // ProcessRecord skips BeforeValidate, Validate and
                                                // Save, and the record goes to the fail file.
                                                if (!record.HasErrors)
                                                {
                                                    BeforeValidate(record, entity);

                                                    // A record whose entity fails Validate without
                                                    // throwing is written to the fail file and counted
                                                    // in ErrorCount.
                                                    if (entity.Validate())
                                                    {
                                                        // Save must come before reading the key, because the
                                                        // key comes from the saved entity and is then
                                                        // written to the truth table.
                                                        entity.Save();

                                                        record.Key = entity.Key.Guid.ToString();

                                                        // Stores the new key in the truth table together
                                                        // with the record's ExternalId and the parent's Id.
                                                        Core.RunTime.Truth.InsertRecord(record, record.Key, record.ExternalId, Parent.Id);

                                                        // Serialized after Key is set, so the success file
                                                        // carries the Sage GUID.
                                                        sageSerializer.Serialize(success_writer, record);

                                                        OutCount++;
                                                    }
                                                    else
                                                    {
                                                        sageSerializer.Serialize(fail_writer, record);

                                                        ErrorCount++;
                                                    }
                                                }
                                                else
                                                {
                                                    sageSerializer.Serialize(fail_writer, record);

                                                    ErrorCount++;
                                                }
                                            }
                                            else
                                            {
                                                sageSerializer.Serialize(fail_writer, record);

                                                ErrorCount++;
                                            }
                                        }
                                        catch (ValidationException valExc)
                                        {
                                            // Each Sage validation problem becomes an import
                                            // message, with its property name as the field and its
                                            // severity cast directly to ImportMessageTypeEnum, so
                                            // the two enums have to keep matching numeric values.
                                            foreach (ValidationProblem p in valExc.ProblemList)
                                            {
                                                LogImportError(record, new ImportMessage() { Type = (ImportMessageTypeEnum)p.Severity, Field = p.PropertyName, Message = p.Message });
                                            }

                                            sageSerializer.Serialize(fail_writer, record);

                                            ErrorCount++;
                                        }
                                        catch (Exception exc)
                                        {
                                            // Any other exception is logged under the field name
                                            // Exception with its message and stack trace, and the
                                            // loop moves on to the next record.
                                            LogImportError(record, new ImportMessage() { Field = "Exception", Message = String.Concat(exc.Message, Environment.NewLine, exc.StackTrace) });

                                            sageSerializer.Serialize(fail_writer, record);

                                            ErrorCount++;
                                        }
                                        finally
                                        {
                                            // Runs for every handled record. Example: with 8
                                            // records and 3 handled so far, 3 / 8 * 100 = 37.5,
                                            // truncated to 37. InCount is at least 1 inside the
                                            // loop, so the divisor is never zero.
                                            progress.Update((int)(((double)(OutCount + ErrorCount) / (double)InCount) * 100.0));
                                        }
                                    }

                                    success_writer.WriteEndElement();
                                    fail_writer.WriteEndElement();
                                }
                            }
                        }
                    }
                }

                // The success file is returned even when some or all records failed; the fail file
                // is not part of the result.
                result = SuccessFile.ToTaskReturnFile();

                // Success only means the input held records; per-record failures show in
                // ErrorCount, not in LastResult. Empty input gives SuccessNoData.
                if (!progress.Cancelled)
                    LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
                else
                    LastResult = ResultCode.Cancelled;
            }
            else
                LastResult = ResultCode.Fail;

            progress.Complete();

            return result;
        }
        #endregion

        #region Virtuals
        /// <summary>
        /// Builds or updates the Sage entity for one record. Errors it logs on the record route the
        /// record to the fail file; exceptions it throws are caught and logged by the loop.
        /// </summary>
        public abstract S ProcessRecord(Z record);
        /// <summary>
        /// The default accepts every record.
        /// </summary>
        public virtual bool PreValidate(Z record)
        {
            return true;
        }

        /// <summary>
        /// The last chance to adjust the entity after a clean ProcessRecord and before Validate and
        /// Save.
        /// </summary>
        public virtual void BeforeValidate(Z quaberiaRecord, S sageRecord)
        { }
        #endregion

        #region Helpers
        /// <summary>
        /// Copies custom field values from a Quaberia company record onto an existing Sage custom
        /// field collection, matching by name. Fields are never created here.
        /// </summary>
        internal void SetCustomFields(Objects.Company quaberiaAccount, CustomFieldValueCollection sageCustomFields)
        {
            CustomFieldValue sageCustomField = null;

            foreach (CustomField quaberiaCustomField in quaberiaAccount.CustomFields)
            {
                sageCustomField = null;

                // Linear search by exact, case-sensitive comparison of the Quaberia name with the
                // Sage key; the first match wins.
                foreach (CustomFieldValue cfv in sageCustomFields)
                {
                    if (quaberiaCustomField.Name == cfv.Key)
                    {
                        sageCustomField = cfv;
                        break;
                    }
                }

                if (sageCustomField != null)
                {
                    // Assigns only when the text differs from the current value's string form, so
                    // unchanged fields are left alone.
                    if (quaberiaCustomField.Value != sageCustomField.Value.ToString())
                    {
                        sageCustomField.Value = quaberiaCustomField.Value;
                    }
                }
                else
                {
                    // A name with no Sage counterpart is logged as an error on the company record,
                    // and the remaining fields are still processed.
                    LogImportError(quaberiaAccount, new ImportMessage()
                    {
                        Type = ImportMessageTypeEnum.Error,
                        Field = String.Format("Custom Field: {0}", quaberiaCustomField.Name),
                        Message = "Record not found"
                    });
                }
            }
        }
        #endregion
    }
}
