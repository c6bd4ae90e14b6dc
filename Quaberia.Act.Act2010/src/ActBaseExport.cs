/*
 * Writes ACT! records to an XML file as one root element holding one serialized item per record. A
 * derived class supplies the API wrapper through InstantiateApi, and the record list comes from
 * GetActRecords, which filterable exports override. A record is converted and serialized only when
 * the export is set to All or the record changed after ExportSetting.DateTimeModified. After a
 * successful run that watermark and the derived class's linked-record dates are advanced, so the
 * next incremental run starts where this one ended. It runs only inside ActBase.RunInternal, which
 * provides the logged-on manager.
 */
using Act.Framework;
using Act.Framework.Lookups;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Act.Act2010.QuaberiaApi.Settings;
using Quaberia.Act.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using ExportTypeEnum = Quaberia.Act.Act2010.QuaberiaApi.Settings.ExportTypeEnum;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    public abstract class ActBaseExport<QuaberiaActType, ActType, ActListType> : ActBase
        where QuaberiaActType : BaseActObject, new()
        where ActListType : IList
    {
        #region Fields
        /// <summary>
        /// Name of the XML root element, also the plural used for the task name and the default
        /// file name.
        /// </summary>
        protected string _rootElementName;

        protected abstract QuaberiaActApiExportableBase<QuaberiaActType, ActType, ActListType> InstantiateApi();
        protected abstract void UpdateModifiedDates();
        #endregion

        #region Public Properties
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The location to save the exported data from ACT!.")]
        public QuaberiaObject OutputFile { get; set; }

        public ExportSetting ExportSetting { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The general defaults for all ACT! tasks.
        /// </summary>
        public ActBaseExport(string rootElementName)
        {
            // Singular form from a plural: "Companies" gives "Company" and "Contacts" gives
            // "Contact", so the default file becomes act_company_export.xml. The name must be
            // non-empty, since Substring with a negative length throws.
            string displayName = rootElementName.EndsWith("ies") ? $"{rootElementName.Substring(0, rootElementName.Length - 3)}y" : rootElementName.Substring(0, rootElementName.Length - 1);

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"act_{ displayName.ToLower() }_export.xml");
            Name = $"Export {rootElementName}";
            _rootElementName = rootElementName;

            ExportSetting = new ExportSetting();
        }
        #endregion

        #region Protected Methods
        protected override QuaberiaObject RunActInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0); // initialize it at 0

            QuaberiaObject returnValue = new QuaberiaObject(QuaberiaObjectType.FileValue);

            QuaberiaActApiExportableBase<QuaberiaActType, ActType, ActListType> quaberiaActApi = null;

            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = RunTime.DefaultEncoding;
                settings.CloseOutput = true;
                // Invalid XML characters in record data are written without being checked, and
                // CloseOutput makes disposing the writer close the file stream.
                settings.CheckCharacters = false;

                using (Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
                {
                    using (XmlWriter writer = XmlWriter.Create(stream, settings))
                    {
                        writer.WriteStartElement(_rootElementName);

                        _xmlSerializer = new XmlSerializer(typeof(QuaberiaActType));

                        // instantiate it, so we won't have to go through this in the for loop
                        quaberiaActApi = InstantiateApi();
                        ActListType actRecords = GetActRecords(quaberiaActApi);

                        // Records is a float so that the progress division below is not integer
                        // division.
                        float records = InCount = actRecords.Count;
                        log.Info($"Exported { records } record(s) from ACT!");

                        // leaving no other options, since both ActType, and ActListType require SORT options
                        int itemCounter = 0;
                        bool recordFailed = false;
                        foreach (ActType item in actRecords)
                        {
                            if (progress.Cancelled)
                            {
                                break;
                            }

                            DateTime itemDateModified = quaberiaActApi.GetLastModifiedDateFromActType(item);

                            // Incremental filter: a record is exported when its modified date is
                            // strictly later than the saved watermark, so equal dates are skipped.
                            if (ExportSetting.ExportType == ExportTypeEnum.All ||
                                (ExportSetting.ExportType != ExportTypeEnum.All && itemDateModified > ExportSetting.DateTimeModified))
                            {
                                QuaberiaActType quaberiaItem = quaberiaActApi.GetQuaberiaTypeFromActType(item);

                                if (quaberiaItem != null)
                                {
                                    // only serialize it if it can be deserialized later on
                                    try
                                    {
                                        _xmlSerializer.Serialize(writer, quaberiaItem);
                                        writer.Flush();

                                        OutCount++;
                                    }
                                    catch (Exception ex)
                                    {
                                        _log.Error(ex);

                                        ErrorCount++;
                                        recordFailed = true;
                                    }
                                }
                            }

                            // Progress uses the count before the increment: with 4 records the
                            // updates are 0, 25, 50 and 75, and Complete sets the end.
                            progress.Update(Convert.ToInt32(((itemCounter++ / records) * 100)));
                        }

                        returnValue = OutputFile.ToTaskReturnFile();
                        LastResult = recordFailed ? Core.Objects.ResultCode.Fail : Core.Objects.ResultCode.Success;
                        OutCount = Convert.ToInt32(records);
                    }
                }
            }
            catch
            {
                // Any failure opening the file or reading records marks the run failed and
                // rethrows to ActBase, which logs it.
                LastResult = Core.Objects.ResultCode.Fail;
                ErrorCount++;
                throw;
            }
            finally
            {
                _xmlSerializer = null;
            }
            

            // The watermark moves only on success, so a failed run repeats the same records next
            // time. A value of MinValue means the API saw no dates, and the old value is kept.
            if (LastResult.Success())
            {
                if (quaberiaActApi != null && quaberiaActApi.WorkingLastDateTimeModified != DateTime.MinValue)
                {
                    ExportSetting.DateTimeModified = quaberiaActApi.WorkingLastDateTimeModified;
                }

                UpdateModifiedDates();

            }

            OutCount = InCount;
            progress.Complete();

            return returnValue;
        }

        /// <summary>
        /// Default source of records. ActBaseFilterableExport overrides it to apply a filter file.
        /// </summary>
        protected virtual ActListType GetActRecords(QuaberiaActApiExportableBase<QuaberiaActType, ActType, ActListType> quaberiaActApi)
        {
            return quaberiaActApi.GetActRecords();
        }
        #endregion
    }
}
