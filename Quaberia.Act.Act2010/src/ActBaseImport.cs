/*
 * Imports records from an XML file into ACT! and splits them into a success file and a fail file,
 * each with the same root element as the input. The input is deserialized as a whole into a list,
 * then each record is pushed to ACT! through the API from InstantiateApi. A record succeeds when
 * the API returns an object and the record reports no errors. The in, out and error counters are
 * reset at the start and updated per record. Like exports, it runs inside ActBase.RunInternal,
 * which supplies the logged-on session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Act.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    public abstract class ActBaseImport<QuaberiaActType, ActType, ActListType> : ActBase
        where QuaberiaActType : BaseActObject, new()
        where ActListType : IList
    {
        #region Fields
        /// <summary>
        /// Root element name expected in the input and written to both output files.
        /// </summary>
        [XmlIgnore]
        protected string _rootElementName;

        protected abstract QuaberiaActApiExportableBase<QuaberiaActType, ActType, ActListType> InstantiateApi();
        #endregion

        #region Public Properties
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file location containing the data to import into ACT!.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The location to save the ACT! data that failed to import.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("TheThe location to save the ACT! data that was successfully imported")]
        public QuaberiaObject SuccessFile { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The general defaults for all ACT! tasks.
        /// </summary>
        public ActBaseImport(string rootElementName)
        {
            // Same singular rule as exports: "Companies" gives act_company_fail.xml and
            // act_company_success.xml, and an empty name throws.
            string displayName = rootElementName.EndsWith("ies") ? $"{ rootElementName.Substring(0, rootElementName.Length - 3) }y" : rootElementName.Substring(0, rootElementName.Length - 1);

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"act_{ displayName.ToLower() }_fail.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"act_{ displayName.ToLower() }_success.xml");
            Name = $"Import {rootElementName}";
            _rootElementName = rootElementName;
        }
        #endregion

        #region Protected Methods
        protected override QuaberiaObject RunActInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0); // initialize it at 0

            QuaberiaObject returnValue = new QuaberiaObject(QuaberiaObjectType.FileValue);
            InCount = OutCount = ErrorCount = 0;


            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = RunTime.DefaultEncoding;
                settings.CloseOutput = true;
                settings.CheckCharacters = false;

                // The writers are nested inside their streams, so they are disposed first.
                // Disposing an XmlWriter closes any open root element, so both files end
                // well-formed even after a cancel or an exception.
                using (Stream inputFileStream = InputFile.OpenRead("Input File"))
                {
                    using (Stream successFileStream = SuccessFile.OpenWrite("Success File", false, null, true))
                    {
                        using (Stream failFileStream = FailFile.OpenWrite("Fail File", false, null, true))
                        {
                            using (XmlWriter successFileWriter = XmlWriter.Create(successFileStream, settings))
                            {
                                using (XmlWriter failFileWriter = XmlWriter.Create(failFileStream, settings))
                                {
                                    failFileWriter.WriteStartElement(_rootElementName);

                                    successFileWriter.WriteStartElement(_rootElementName);

                                    _xmlSerializer = new XmlSerializer(typeof(QuaberiaActType));
                                    QuaberiaActApiExportableBase<QuaberiaActType, ActType, ActListType> quaberiaActApi = InstantiateApi();

                                    // first of all check to see if the input file can be deserialized
                                    // if it can't then any further empty results would be false
                                    IEnumerable<QuaberiaActType> records = SerializeStreamHelper.Deserialize<System.Collections.Generic.List<QuaberiaActType>>(inputFileStream, _rootElementName);
                                    // A null result leaves LastResult as it was and returns an
                                    // empty file value, and the two output files then hold only
                                    // their root elements.
                                    if (records != null)
                                    {
                                        foreach (QuaberiaActType item in records)
                                        {
                                            if (progress.Cancelled)
                                            {
                                                break;
                                            }

                                            InCount++;

                                            // The API result is only checked for null. HasErrors
                                            // lets the conversion flag problems on the record
                                            // itself, and either case routes the record to the
                                            // fail file. For example, 10 records with 2 flagged
                                            // give OutCount 8 and ErrorCount 2.
                                            object newActType = quaberiaActApi.SetActTypeFromQuaberiaType(item);
                                            if (newActType != null && !item.HasErrors())
                                            {
                                                OutCount++;

                                                SerializeRecord(successFileWriter, item);
                                            }
                                            else
                                            {
                                                ErrorCount++;

                                                SerializeRecord(failFileWriter, item);
                                            }
                                        }

                                        // Success is set even when some records went to the fail
                                        // file, and the return value points at the success file.
                                        returnValue = SuccessFile.ToTaskReturnFile();
                                        LastResult = Core.Objects.ResultCode.Success;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
                // Rethrown so that ActBase logs the failure, and the serializer is cleared either
                // way.
                LastResult = Core.Objects.ResultCode.Fail;
                throw;
            }
            finally
            {
                _xmlSerializer = null;
            }

            progress.Complete();
            return returnValue;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Serialization errors are logged and swallowed, so one bad record does not stop the
        /// import. Such a record then appears in neither output file, though it was already
        /// counted.
        /// </summary>
        private void SerializeRecord(XmlWriter writer, QuaberiaActType record)
        {
            // only serialize it if it can be deserialized later on
            try
            {
                _xmlSerializer.Serialize(writer, record);
                writer.Flush();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }
        #endregion
    }
}
