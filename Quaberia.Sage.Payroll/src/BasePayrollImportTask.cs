/*
 * Runs a file-to-payroll import. RunInternal opens the input, success and fail files, connects to
 * payroll, deserializes a Company from the input and takes one record collection from it through
 * the subclass's GetCollection. It then passes each record to the subclass's ImportRecord. Each
 * record lands in the success or the fail collection according to that result, and once the
 * connection is closed both collections are written out as Company documents through
 * SetCollection. InCount, OutCount, ErrorCount and LastResult are set along the way, and failed
 * records alone do not fail the run; only an exception or a refused connection does.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Sage.Payroll
{
    [Serializable]
    public abstract class BasePayrollImportTask<Type, CollectionType> : BasePayrollTask
        where Type : BasePayrollObject
        where CollectionType : WeltaFen.Objects.BaseCollection<Type>, new()
    {
        private const string InvalidFilePath = "The file path '{0}' provided in the {1} setting is not valid.";

        /// <summary>
        /// Per-run buffers: RunInternal recreates them at the start of each run and releases each
        /// one after its file is written.
        /// </summary>
        [XmlIgnore]
        private CollectionType _successImports;

        [XmlIgnore]
        private CollectionType _failImports;

        /// <summary>
        /// Set from the log passed to RunInternal so that subclass import methods can log
        /// per-record errors; it is null until the first run.
        /// </summary>
        [XmlIgnore]
        protected ILog _log;

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName(Consts.Setting.InputFile)]
        [System.ComponentModel.Description(Consts.Setting.InputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName(Consts.Setting.SuccessFile)]
        [System.ComponentModel.Description(Consts.Setting.SuccessFileDescription)]
        public QuaberiaObject SuccessFile { get; set; }

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName(Consts.Setting.FailFile)]
        [System.ComponentModel.Description(Consts.Setting.FailFileDescription)]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// GetCollection and SetCollection pick which Company collection this task reads and
        /// writes; the same pair serves the input file and both output files.
        /// </summary>
        protected abstract CollectionType GetCollection(WeltaFen.Objects.Company company);

        protected abstract void SetCollection(WeltaFen.Objects.Company company, CollectionType collection);

        protected abstract bool ImportRecord(Type recordToProcess);

        /// <summary>
        /// Must return a format string with a {0} slot, which callers fill with the validation or
        /// error message.
        /// </summary>
        protected abstract string GetErrorMessageFormatString(Type record);

        public BasePayrollImportTask(string defaultTaskName)
        {
            Name = defaultTaskName;
            // Example: "Import Employee Absences" becomes "import_employee_absences", so the
            // default success file is sage_50_payroll_import_employee_absences_success.xml.
            string defaultFileName = defaultTaskName.ToLower().Replace(' ', '_');

            // Unlike the two output files, the input file gets no default path.
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_50_payroll_{0}_success.xml", defaultFileName));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_50_payroll_{0}_fail.xml", defaultFileName));
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject output = new QuaberiaObject();
            _log = log;

            WeltaFen.Objects.Company inputCompany;
            CollectionType inputRecords = default;

            _successImports = new CollectionType();
            _failImports = new CollectionType();

            //Open the output files
            try
            {
                // All three files are opened before connecting, so a file that cannot be opened
                // ends the run in the outer catch without contacting payroll.
                using (Stream inputFile = InputFile.OpenRead(Consts.Setting.InputFile))
                using (Stream successFile = SuccessFile.OpenWrite(Consts.Setting.SuccessFile))
                using (Stream failFile = FailFile.OpenWrite(Consts.Setting.FailFile))
                {
                    // If Connect throws instead of returning false, the exception goes to the
                    // outer catch, and nothing is serialized to either output file.
                    if (Connect())
                    {
                        try
                        {
                            inputCompany = SerializeStreamHelper.Deserialize<WeltaFen.Objects.Company>(inputFile);

                            inputRecords = GetCollection(inputCompany);

                            InCount = inputRecords.Count;
                            var prg = 0;

                            foreach (Type recordToImport in inputRecords)
                            {
                                // Select records (no operation set) are processed as updates, so
                                // they take the update path in the subclass and are never inserted.
                                if (!recordToImport.IsRecordOperationSet())
                                {
                                    // The change is made on the record itself, so the operation is
                                    // Update wherever the record is written afterwards.
                                    recordToImport.RecordOperation = RecordOperationEnum.Update;
                                }

                                if (ImportRecord(recordToImport) == true)
                                {
                                    _successImports.Add(recordToImport);
                                }
                                else
                                {
                                    _failImports.Add(recordToImport);
                                }

                                prg++;

                                // Percentage of records processed. For example, after 1 of 3
                                // records the value 33.33 converts to 33, and after the last
                                // record it reaches 100. When InCount is 0 the loop body never
                                // runs, so there is no division by zero.
                                progress.Update(Convert.ToInt32(((float)prg / (float)InCount) * 100));
                            }

                            // Reached even when every record failed, because only an exception
                            // marks this stage as failed.
                            LastResult = ResultCode.Success;
                        }
                        catch (Exception ex)
                        {
                            // Records handled before the exception stay in their success or fail
                            // collection and are still written below; the remaining records appear
                            // in neither file.
                            log.Error(ex);
                            LastResult = ResultCode.Fail;
                        }
                        finally
                        {
                            // Runs after both success and exception, so the payroll connection is
                            // released before the output files are written.
                            Disconnect();
                        }
                    }
                    else
                    {
                        // Connect returned false; both output files are still written below, each
                        // with an empty collection.
                        log.Error(Consts.Error.NoConnection);
                        LastResult = ResultCode.Fail;
                    }

                    OutCount = _successImports.Count;
                    ErrorCount = _failImports.Count;

                    #region Output Success Records

                    // A new Company holds only the successful records, so this output file carries
                    // just this one collection.
                    inputCompany = new WeltaFen.Objects.Company();

                    SetCollection(inputCompany, _successImports);

                    SerializeStreamHelper.Serialize<WeltaFen.Objects.Company>(successFile, inputCompany);

                    _successImports.Clear();
                    _successImports = default;

                    inputCompany = null;

                    #endregion

                    #region Output Fail Records

                    // Same steps as for the success file, using a separate Company so the two
                    // outputs never share records.
                    inputCompany = new WeltaFen.Objects.Company();

                    SetCollection(inputCompany, _failImports);

                    SerializeStreamHelper.Serialize<WeltaFen.Objects.Company>(failFile, inputCompany);

                    _failImports.Clear();
                    _failImports = default;

                    inputCompany = null;

                    #endregion
                }
            }
            catch (Exception ex)
            {

                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            if (inputRecords != null)
            {
                inputRecords.Clear();
            }
            inputRecords = default;

            //No Output 
            return output;
        }
    }
}
