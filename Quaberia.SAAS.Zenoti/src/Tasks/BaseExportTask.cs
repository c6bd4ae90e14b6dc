/*
 * Provides the shared flow for tasks that fetch one kind of record and write it to an XML file.
 * RunZenotiInternal opens the output file and writes a plural root element. It then calls the
 * subclass's GetRecords and serializes each returned record with XmlSerializer, counting them in
 * OutCount until progress is cancelled. Subclasses can hook ProcessRecord for each record. They
 * use GetCenters to resolve center names or IDs entered by the user, and ParseDate to read date
 * settings.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Editors;
using Quaberia.Core.Connections;
using Quaberia.Core;
using Quaberia.Core.Extensions;

#endregion

namespace Quaberia.SAAS.Zenoti.Tasks
{
    /// <summary>
    /// The new() constraint matches XmlSerializer's need for a public parameterless constructor on
    /// T.
    /// </summary>
    public abstract class BaseExportTask<T> : BaseZenotiTask where T : new()
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description(@"The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        public BaseExportTask(string dataType) : base()
        {
            // The default file is named after the data type; the sales export, for instance, gets
            // zenoti_export_sales.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"zenoti_export_{dataType}.xml");
        }

        protected override QuaberiaObject RunZenotiInternal(Quaberia.Core.Interfaces.IProgress progress, Quaberia.Core.Interfaces.ILog log, QuaberiaObject input)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            // CheckCharacters false lets text with characters that are invalid in XML be written
            // instead of throwing. CloseOutput makes disposing the writer also close the file
            // stream.
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var outputStream = OutputFile.OpenWrite("Output File", false, null, true))
            using (var xmlWriter = XmlWriter.Create(outputStream, settings))
            {
                // The root element is opened before records are fetched, so a null or empty result
                // still produces a file with an empty list.
                WriteStartList(xmlWriter, typeof(T));

                var apiResult = GetRecords();

                ProcessRecords(apiResult?.Data, xmlWriter, xmlSerializer);

                // Closes the root element from WriteStartList, which encloses every serialized
                // record.
                xmlWriter.WriteEndElement();
            }

            if (!progress.Cancelled)
                LastResult = ResultCode.Success;
            else
                LastResult = ResultCode.Cancelled;

            // The input count is derived rather than measured: records written plus errors.
            InCount = OutCount + ErrorCount;

            return OutputFile.ToTaskReturnFile();
        }

        private void ProcessRecords(IEnumerable<T> records, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
        {
            // A null list, as when GetRecords returns null, writes nothing.
            if (records == null)
                return;

            foreach (var record in records)
            {
                // Checked before each record, so a cancellation keeps the records already written
                // and stops before the next one.
                if (Parent.Progress.Cancelled)
                    break;

                ProcessRecord(record);

                xmlSerializer.Serialize(xmlWriter, record);

                OutCount++;
            }
        }

        protected virtual void ProcessRecord(T record)
        { }

        protected abstract Quaberia.SAAS.Zenoti.Model.BaseApiResponse<List<T>> GetRecords();

        /// <summary>
        /// Resolves the Centers setting into center objects from the full list the API returns. A
        /// list value is used as given. Text is split on commas, trimmed and cleared of blanks, so
        /// " A, ,B " gives A and B. An empty setting returns every center the API listed.
        /// </summary>
        protected List<Model.Center> GetCenters(QuaberiaObject centers)
        {
            var availableCenters = Client.Centers.GetCenters();

            var recordCenters = new List<Model.Center>();

            if (centers != null && centers.HasValue)
            {
                List<string> providedCenters;

                if (centers.Type == QuaberiaObjectType.ListValue)
                    providedCenters = (List<string>)centers;

                else
                {
                    var centersText = (string)centers;

                    providedCenters = new List<string>();
                    providedCenters.AddRange(centersText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).Where(c => c.Length > 0));
                }

                foreach (var currentCenter in providedCenters)
                {
                    // Tries Id first, then Name, then DisplayName, all ignoring case. An Id match
                    // wins even if another center's Name equals the same text. An entry given
                    // twice adds its center twice.
                    var center = availableCenters.Data.FirstOrDefault(c => string.Equals(c.Id, currentCenter, StringComparison.CurrentCultureIgnoreCase))
                    ?? availableCenters.Data.FirstOrDefault(c => string.Equals(c.Name, currentCenter, StringComparison.CurrentCultureIgnoreCase))
                    ?? availableCenters.Data.FirstOrDefault(c => string.Equals(c.DisplayName, currentCenter, StringComparison.CurrentCultureIgnoreCase));

                    // Unmatched entries are logged and skipped, so a setting where nothing matches
                    // returns an empty list, not all centers.
                    if (center != null)
                        recordCenters.Add(center);
                    else
                        Parent.Log.Error($"The center '{currentCenter}' was not found in Zenoti, it will not be present in the data returned by the task");
                }
            }
            else
                recordCenters = availableCenters.Centers;

            return recordCenters;
        }

        /// <summary>
        /// Parses the setting with DateTime.TryParse under the current culture. A value that is set
        /// but cannot be parsed throws, naming the setting. An empty setting returns defaultValue,
        /// or throws if none was given, so callers choose whether a date is required.
        /// </summary>
        protected DateTime ParseDate(QuaberiaObject date, string settingName, DateTime? defaultValue = null)
        {
            if (date.HasValue)
            {
                if (DateTime.TryParse((string)date, out DateTime dateValue))
                    return dateValue;
                else
                    throw new Exception($"The value '{date}' specified for the {settingName} setting is invalid.");
            }

            if (defaultValue.HasValue)
                return defaultValue.Value;

            throw new Exception($"A date must be provided for the {settingName} setting.");
        }
    }
}
