/*
 * Runs an import. After connecting, it reads the whole input file into a list of Z records. Each
 * record goes through PreValidate, the subclass's ProcessRecord, BeforeValidate, and the Sage
 * record's Validate and Save, and is then written to either the success XML list or the fail XML
 * list. A saved record gets its Sage key and is entered in the truth table, which the exports
 * compare against later. InCount, OutCount and ErrorCount drive the progress updates and the final
 * ResultCode. SetCustomFields is a helper that subclasses can call to copy custom field values
 * onto a Sage collection.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50US.Extensions;
using Quaberia.ERP.Sage50US.Objects;
using Quaberia.Core.Extensions;
using Company = Quaberia.ERP.Sage50US.Objects.Company;
using CustomField = Quaberia.ERP.Sage50US.Objects.CustomField;
using NameAndAddress = Quaberia.ERP.Sage50US.Objects.NameAndAddress;
using ImportMessage = Quaberia.ERP.Sage50US.Objects.ImportMessage;
using Contact = Sage.Peachtree.API.Contact;
using Sage.Peachtree.API;
using Sage.Peachtree.API.Exceptions;

namespace Quaberia.ERP.Sage50US.Tasks
{
    /// <summary>
    /// Z is the record type read from and written to the XML files. S is the Sage entity that
    /// ProcessRecord builds, and it must be saveable so that Validate, Save and Key can be used on
    /// it.
    /// </summary>
    public abstract class BaseImportRuntime<Z, S> : BaseTaskRuntime
        where Z : BaseObject
        where S : Entity, ISaveableEntity
    {
        /// <summary>
        /// Process a record.
        /// </summary>
        /// <param name="record">Record to process.</param>
        /// <returns>Resultant sage record.</returns>
        public abstract S ProcessRecord(Z record);

        /// <summary>
        /// The file containing the records to import into Sage.
        /// </summary>
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// The file to save successfully imported records to.
        /// </summary>
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// The file to save records which failed to import into Sage.
        /// </summary>
        public QuaberiaObject FailFile { get; set; }

        /// <inheritdoc />
        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // This stays an empty object when Connect fails, so the caller gets an empty result
            // instead of the success file.
            var successOutput = new QuaberiaObject();

            if (Connect())
            {
                // This serializer writes single records into the open lists; the input is read
                // with a separate List<Z> serializer below.
                var importSerializer = new XmlSerializer(typeof(Z));

                // With CloseOutput set, each writer also closes its file stream when it is
                // disposed.
                var xmlWriterSettings = new XmlWriterSettings()
                {
                    CloseOutput = true,
                    Indent = true
                };

                // Disposal runs in reverse order, so both XML writers are flushed and closed
                // before their streams are disposed.
                using (var inputFileStream = InputFile.OpenRead("Input File"))
                using (var successFileStream = SuccessFile.OpenWrite("Success File"))
                using (var failFileStream = FailFile.OpenWrite("Fail File"))
                using (var successXmlWriter = XmlWriter.Create(successFileStream, xmlWriterSettings))
                using (var failXmlWriter = XmlWriter.Create(failFileStream, xmlWriterSettings))
                {
                    // Each file gets its list start element before any record is written. The
                    // WriteEndElement calls after the loop close these elements, so both files are
                    // complete lists even when no record goes to one of them.
                    WriteStartList(successXmlWriter, typeof(Z));
                    WriteStartList(failXmlWriter, typeof(Z));

                    // The whole input is loaded into memory at once. A malformed file throws here,
                    // outside the per-record try, so no record is processed.
                    var records = (List<Z>)new XmlSerializer(typeof(List<Z>)).Deserialize(inputFileStream);

                    // InCount is the number of records read. It is the denominator for progress
                    // and decides between Success and SuccessNoData.
                    InCount = records.Count;

                    foreach (var quaberiaRecord in records)
                    {
                        // Cancelling stops the loop before the next record. Records already
                        // written stay in the files, and both lists are still closed below.
                        if (progress.Cancelled)
                        {
                            break;
                        }

                        // When an incoming record is already flagged with errors, its messages are
                        // cleared before it is processed again, so those earlier messages are not
                        // carried into this run's output.
                        if (quaberiaRecord.HasErrors)
                        {
                            quaberiaRecord.ImportMessages.Clear();
                        }

                        try
                        {
                            // Every failure path below, including both catch blocks, writes the
                            // record to the fail file and adds one to ErrorCount. OutCount plus
                            // ErrorCount therefore counts the records handled so far.
                            if (PreValidate(quaberiaRecord))
                            {
                                var sageRecord = ProcessRecord(quaberiaRecord);

                                // ProcessRecord can report problems on the record instead of
                                // throwing. Such a record skips BeforeValidate, Validate and Save.
                                if (!quaberiaRecord.HasErrors)
                                {
                                    BeforeValidate(quaberiaRecord, sageRecord);
                                    // When Validate returns false without throwing, the record
                                    // goes to the fail file and is counted as an error.
                                    if (sageRecord.Validate())
                                    {
                                        // Save comes before the key is read and before the truth
                                        // table insert, so only records that have been saved get a
                                        // key and a truth entry.
                                        sageRecord.Save();

                                        // The Sage GUID becomes the record's Key. It is stored in
                                        // the truth table with the external ID and the parent task
                                        // ID, and the record is then written to the success file
                                        // with that key.
                                        quaberiaRecord.Key = sageRecord.Key.Guid.ToString();
                                        RunTime.Truth.InsertRecord(quaberiaRecord, quaberiaRecord.Key, quaberiaRecord.ExternalId, Parent.Id);

                                        // Write the success file after the record is saved and validated.
                                        importSerializer.Serialize(successXmlWriter, quaberiaRecord);

                                        OutCount++;
                                    }
                                    else
                                    {
                                        // Write the fail file.
                                        importSerializer.Serialize(failXmlWriter, quaberiaRecord);
                                        ErrorCount++;
                                    }
                                }
                                else
                                {
                                    // Write the fail file.
                                    importSerializer.Serialize(failXmlWriter, quaberiaRecord);
                                    ErrorCount++;
                                }
                            }
                            else
                            {
                                // Write the fail file.
                                importSerializer.Serialize(failXmlWriter, quaberiaRecord);
                                ErrorCount++;
                            }
                        }
                        catch (ValidationException e)
                        {
                            // Each Sage validation problem becomes one import message on the
                            // record. Severity is cast by its numeric value, so
                            // ImportMessageTypeEnum must keep the same numbering as Sage's
                            // severities.
                            foreach (ValidationProblem problem in e.ProblemList)
                            {
                                LogImportError(
                                    quaberiaRecord,
                                    new ImportMessage
                                    {
                                        Type = (ImportMessageTypeEnum)problem.Severity,
                                        Field = problem.PropertyName,
                                        Message = problem.Message
                                    });
                            }

                            // Write the fail file.
                            importSerializer.Serialize(failXmlWriter, quaberiaRecord);
                            ErrorCount++;
                        }
                        catch (Exception e)
                        {
                            // Any other exception is recorded under the field name "Exception",
                            // with its message and stack trace joined, so the fail file shows
                            // where the exception was thrown.
                            LogImportError(
                                quaberiaRecord,
                                new ImportMessage
                                {
                                    Field = "Exception",
                                    Message = $"{e.Message}{Environment.NewLine}{e.StackTrace}"
                                });

                            // Write the fail file.
                            importSerializer.Serialize(failXmlWriter, quaberiaRecord);
                            ErrorCount++;
                        }
                        finally
                        {
                            // Progress is updated after every record, whatever the outcome. For
                            // example, with InCount 8 and 3 saved plus 1 failed, the value is 4 /
                            // 8.0 * 100 = 50. With no records the loop does not run, so there is
                            // no division by zero.
                            progress.Update((int)((OutCount + ErrorCount) / (double)InCount * 100));
                        }
                    }

                    successXmlWriter.WriteEndElement();
                    failXmlWriter.WriteEndElement();
                }

                // The success file is returned even after a cancel; only a failed connection
                // leaves the output empty.
                successOutput = SuccessFile.ToTaskReturnFile();

                if (!progress.Cancelled)
                {
                    // Success needs at least one record read, not one record saved. A run where
                    // every record failed still reports Success.
                    LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
                }
                else
                {
                    LastResult = ResultCode.Cancelled;
                }
            }
            else
            {
                LastResult = ResultCode.Fail;
            }

            // Progress is completed on every path, including a failed connection.
            progress.Complete();

            return successOutput;
        }

        /// <summary>
        /// Custom pre-validation code.
        /// </summary>
        /// <param name="record">The record to check.</param>
        /// <returns>True if the record passes Pre-Validation, False otherwise.</returns>
        public virtual bool PreValidate(Z record)
        {
            // The default accepts every record. A subclass that returns false sends the record
            // straight to the fail file, and ProcessRecord is not called.
            return true;
        }

        /// <summary>
        /// Runs before Validate. Allows you to perform custom validation or upgrades required.
        /// </summary>
        /// <param name="quaberiaRecord">Quaberia record.</param>
        /// <param name="sageRecord">Sage record.</param>
        public virtual void BeforeValidate(Z quaberiaRecord, S sageRecord)
        {
        }

        /// <summary>
        /// Each custom field on the account is matched by name against the Sage collection's keys.
        /// A matched field gets the new value, and a name with no match adds an error to the
        /// account without throwing.
        /// </summary>
        internal void SetCustomFields(Company quaberiaAccount, CustomFieldValueCollection sageCustomFields)
        {
            CustomFieldValue sageRecord = null;
            foreach (CustomField quaberiaRecord in quaberiaAccount.CustomFields)
            {
                // The match is reset for each field, so a match found for the previous field
                // cannot be reused.
                sageRecord = null;
                foreach (CustomFieldValue custom in sageCustomFields)
                {
                    if (quaberiaRecord.Name == custom.Key)
                    {
                        sageRecord = custom;
                        break;
                    }
                }

                if (sageRecord != null)
                {
                    // Values are compared as strings, and the Sage value is only assigned when the
                    // text differs.
                    if (quaberiaRecord.Value != sageRecord.Value.ToString())
                    {
                        sageRecord.Value = quaberiaRecord.Value;
                    }
                }
                else
                {
                    // A name with no match is logged and skipped; the remaining fields are still
                    // processed.
                    LogImportError(
                        quaberiaAccount,
                        new ImportMessage
                        {
                            Type = ImportMessageTypeEnum.Error,
                            Field = $"Custom Field: {quaberiaRecord.Name}",
                            Message = "Record not found"
                        });
                }
            }
        }
    }
}
