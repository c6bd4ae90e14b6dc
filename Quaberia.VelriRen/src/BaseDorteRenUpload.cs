using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.VelriRen.Helpers;
using Quaberia.VelriRen.Interfaces;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
    /// <summary>
    /// Generic upload task that streams records of one SDK object type from an XML input file,
    /// pushes each through the helper, and splits them into a success file and a fail file. Each
    /// output file is an ArrayOf root holding serialized records of that type.
    /// </summary>
    public abstract class BaseDorteRenUpload<VelriRenAPI, VelriRenObject, VelriRenObjectFindResult> : BaseDorteRen<VelriRenAPI>
        where VelriRenObject : IVelriRenSearchableObject, new()
    {
        #region Private Properties

        /// <summary>
        /// The XmlSerializer instance used to serialize input records which are of the type
        /// specified by the instance of this class.
        /// </summary>
        private XmlSerializer _xmlSerializer;

        /// <summary>
        /// The Quaberia VelriRen API helper to use for inserting or updating records in the VelriRen API
        /// </summary>
        protected SearchableSoapApiHelper<VelriRenAPI, VelriRenObject, VelriRenObjectFindResult> _weltaFenWiseApi;

        /// <summary>
        /// The type of VelriRen data that this instance runs against
        /// </summary>
        private string _dataType;



        /// <summary>
        /// Instance of the current record of type VelriRenObject that is being processed.
        /// Used for exception handling when we fail validating an inbound VelriRenObject.
        /// </summary>
        protected VelriRenObject _currentRecord;
        #endregion

        #region Abstract Members

        /// <summary>
        /// Called once at the start of every run, so each run gets a fresh helper instance.
        /// </summary>
        protected abstract SearchableSoapApiHelper<VelriRenAPI, VelriRenObject, VelriRenObjectFindResult> InitializeWeltaFenWiseApi();

        #endregion

        #region Quaberia Workflow Task Properties

        /// <summary>
        /// Gets or sets the input file
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject Input { get; set; }

        /// <summary>
        /// Gets or sets the success file
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Gets or sets the failure file
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }
        #endregion

        #region Constructor

        public BaseDorteRenUpload(string dataType)
        {
            _dataType = dataType;
            Input = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // The data type name is pluralized by English rules to build default file
            // names, so a data type of "Company" gives "import_velriren_Companies_success.xml".
            string dataTypePlural = PluralizationService.CreateService(System.Globalization.CultureInfo.GetCultureInfo("en-US")).Pluralize(_dataType);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("import_velriren_{0}_success.xml", dataTypePlural));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("import_velriren_{0}_fail.xml", dataTypePlural));
        }
		#endregion

		#region SDK Sub Class Methods

        /// <summary>
        /// This method will load every <see cref="VelriRenObject" /> from the input file and syncronize them into VelriRen using the
        /// helper instance provided by <see cref="InitializeWeltaFenWiseApi" />
        /// </summary>
        /// <param name="progress">the QuaberiaMaster Progress object reference</param>
        /// <returns>The success file</returns>
        protected override QuaberiaObject RunInternalDorteRenBase(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            try
            {
                // The helper is created before any stream is opened, so a failure here lands in
                // the outer catch with no output files touched.
                _weltaFenWiseApi = InitializeWeltaFenWiseApi();

                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding
                };

                using (System.IO.Stream inputReadStream = Input.OpenRead("Input File"))
                {
                    using (System.IO.Stream successWriteStream = SuccessFile.OpenWrite("Success File", false, null, true))
                    {
                        using (System.IO.Stream failWriteStream = FailFile.OpenWrite("Fail File", false, null, true))
                        {
                            using (StreamReader inputStreamReader = new System.IO.StreamReader(inputReadStream, RunTime.DefaultEncoding))
                            {
                                using (XmlReader inputXmlReader = XmlReader.Create(inputStreamReader))
                                {
                                    using (XmlWriter successXmlWriter = XmlWriter.Create(successWriteStream, settings))
                                    {
                                        using (XmlWriter failXmlWriter = XmlWriter.Create(failWriteStream, settings))
                                        {
                                            // The serializer is built per run and cleared in the
                                            // finally block, so it never outlives a single run.
                                            _xmlSerializer = new XmlSerializer(typeof(VelriRenObject));

                                            //Write Success root element
                                            WriteDocumentRoot(successXmlWriter);
                                            //Write Fail root element
                                            WriteDocumentRoot(failXmlWriter);

                                            int numOfRecordsProcessed = 0;

                                            // The loop stops at end of input or on a reader error.
                                            // An error state leaves the loop without throwing, so
                                            // the counts written below cover only the records read
                                            // so far.
                                            while (!inputXmlReader.EOF && inputXmlReader.ReadState != System.Xml.ReadState.Error)
                                            {
                                                // Only elements the serializer recognises as the
                                                // object type are deserialized. Every other node is
                                                // skipped one at a time by the Read call at the
                                                // bottom of the loop.
                                                if (_xmlSerializer.CanDeserialize(inputXmlReader))
                                                {
                                                    try
                                                    {
                                                        //Deserialize and try to process
                                                        _currentRecord = (VelriRenObject)_xmlSerializer.Deserialize(inputXmlReader);
                                                        // The running record index is passed so the helper
                                                        // can identify the record in its messages. It counts
                                                        // both successes and failures.
                                                        VelriRenObject sdkObject = _weltaFenWiseApi.InsertOrUpdateVelriRenObject(RunTime.ActiveWorkflow.Id, _currentRecord, numOfRecordsProcessed);
                                                        //Write successful result
                                                        _xmlSerializer.Serialize(successXmlWriter, sdkObject);
                                                        //Increment OutCount
                                                        OutCount++;

                                                        // The current record is cleared so that a later
                                                        // failure is not blamed on this record.
                                                        _currentRecord = default(VelriRenObject);
                                                        numOfRecordsProcessed++;

                                                        // Deserialize has already moved the reader past the
                                                        // element, so skipping the Read call keeps the next
                                                        // sibling record from being lost.
                                                        continue;
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // This runs before the null check, so
                                                        // GetFriendlyRecordIdentifier must accept a null
                                                        // record and identify it by its index alone.
                                                        string friendlyIdentifier = _weltaFenWiseApi.GetFriendlyRecordIdentifier(_currentRecord, numOfRecordsProcessed);

                                                        // A null record means deserialization itself failed.
                                                        // There is no object to write, so the error is only
                                                        // logged and nothing goes to the fail file.
                                                        if (_currentRecord == null)
                                                        {
                                                            //Failed to deserialize, we must not know what type of object this is or it is malformatted.

                                                            string errorMessage = string.Format("An error occurred while attempting to deserialize {0}, please ensure that you have provided valid XML", friendlyIdentifier);
                                                            //It means we couldn't deserialize, therefore we don't know what kind of object this is
                                                            Parent.Log.Error(new Exception(errorMessage, ex));
                                                        }
                                                        else
                                                        {
                                                            string errorMessage = string.Format("An error occurred while attempting to process {0}, see the Messages collection in the Fail File for more information on the cause of the error", friendlyIdentifier);
                                                            Parent.Log.Error(new Exception(errorMessage, ex));
                                                            //Add the Excepion message to the append it Collection of Messages. Just in case the extend class didn't do this itself.
                                                            _currentRecord.Messages.Add(ex.Message);
                                                        }

                                                        if (_currentRecord != null)
                                                        {
                                                            // The failed record is written with its Messages,
                                                            // including the exception text added above, so the
                                                            // fail file can be corrected and fed back in.
                                                            _xmlSerializer.Serialize(failXmlWriter, _currentRecord);
                                                            _currentRecord = default(VelriRenObject);
                                                        }

                                                        ErrorCount++;
                                                        numOfRecordsProcessed++;

                                                        // After a failed Deserialize the reader position is
                                                        // left as the serializer left it, and the loop
                                                        // resumes from there without calling Read.
                                                        continue;
                                                    }
                                                }

                                                inputXmlReader.Read();
                                            }

                                            //Write Results
                                            InCount = ErrorCount + OutCount;
                                            // An input with no matching records is reported as
                                            // no data, not Success.
                                            LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A cancel result set elsewhere is kept, so a cancelled run is not reported as a
                // failure.
                if (LastResult != ResultCode.Cancelled)
                {
                    LastResult = ResultCode.Fail;
                }
                log.Error(ex);
            }
            finally
            {
                if (_xmlSerializer != null)
                {
                    _xmlSerializer = null;
                }
            }

            // The success file is returned even when the run failed.
            return SuccessFile;
        }

        private void WriteDocumentRoot(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartDocument();
            // The root name follows the XmlSerializer convention for arrays, so both files can be
            // read back as a list of the object type.
            xmlWriter.WriteStartElement(String.Format("ArrayOf{0}", typeof(VelriRenObject).Name));
        }

        #endregion

    }
}
