using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.CRM.MagneticHQ.Enums;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.CRM.MagneticHQ.Settings;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// The base export task for Magnetic HQ data.
    /// </summary>
    /// <typeparam name="T"> The type of data you are exporting.</typeparam>
    public abstract class MagneticHQBaseExport<T> : MagneticHQBase
    {
        /// <summary>
        /// Determines the field to use when checking the status of the data.
        /// </summary>
        /// <returns>The string value represent the field.</returns>
        protected abstract string StatusField();

        /// <summary>
        /// Determines the value to use when checking the status of the data.
        /// </summary>
        /// <returns>The string value represent the value.</returns>
        protected abstract string StatusValue();

        /// <summary>
        /// Assigns the data for submission to Magnetic HQ.
        /// </summary>
        /// <param name="records"> The data to assign.</param>
        protected abstract void AssignData(List<T> records);

        /// <summary>
        /// Retrieves the records modified date.
        /// </summary>
        /// <param name="record"> The current record.</param>
        /// <returns>A long value that represents the records modified date.</returns>
        protected abstract long GetRecordModifiedDate(T record);

        /// <summary>
        /// Used to order the records correctly if required.
        /// </summary>
        /// <param name="records"> The records to sort.</param>
        /// <returns>A ordered list of records.</returns>
        protected abstract List<T> OrderRecords(List<T> records);

        /// <summary>
        /// Export specific settings.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Expand this setting to configure your export options.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        /// <summary>
        /// Defines the file to output the results to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Initialises a new instance of a <see cref="MagneticHQBaseExport{T}"/>.
        /// </summary>
        /// <param name="type"> The type of data being exported.</param>
        public MagneticHQBaseExport(string type)
        {
            ExportSettings = new ExportSettings();
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"magnetic_hq_export_{type}.xml");
        }

        /// <summary>
        /// Used to determine if the v2 api endpoint should be used.
        /// </summary>
        /// <returns>True or false.</returns>
        protected override bool V2Url()
        {
            return true;
        }

        /// <summary>
        /// Provides the Magnetic HQ task implementation custom code to the Run method.
        /// </summary>
        /// <param name="url">The url to use when connecting to Magnetic HQ.</param>
        /// <returns>The content returned from Magnetic HQ.</returns>
        protected override QuaberiaObject RunMagneticHQInternal(string url)
        {
            // The output file is opened before the request, so an unwritable path fails the run
            // before anything is downloaded.
            using (Stream exportOut = OutputFile.OpenWrite("Output File"))
            {
                // The date filter is added only for incremental exports; ExportAll fetches every
                // record that matches the status filter.
                if (!ExportSettings.ExportAll)
                {
                    Filter modifiedFilter = new Filter()
                    {
                        SearchField = "modifiedDate",
                        SearchOperator = OperatorEnum.GreaterThanOrEqualTo,
                        LiteralValue = true,
                        SearchValue = ExportSettings.ExportDate.ToString("yyyy-MM-dd"),
                    };

                    url += modifiedFilter.ToString();
                }

                Filter baseFilter = new Filter()
                {
                    SearchField = StatusField(),
                    SearchOperator = OperatorEnum.Equals,
                    LiteralValue = true,
                    SearchValue = StatusValue(),
                };

                // The status filter is always applied, so even ExportAll never returns records
                // with another status.
                url += baseFilter.ToString();

                foreach (Filter filter in ExportSettings.Filters)
                {
                    url += filter.ToString();
                }

                // The token is masked before logging because it is part of the URL.
                _log.Debug("GET: " + url.Replace(MagneticHQConnection.APIToken, "********"), LogLevelEnum.Task);

                string content = MagneticHQConnection.MagneticHQClient.DownloadString(url);

                // Records are sorted by modified date so that the last record kept carries the
                // newest date, which becomes the next export date.
                List<T> records = OrderRecords(JsonConvert.DeserializeObject<List<T>>(content));

                List<T> validRecords = new List<T>();

                DateTime lastExportDate = ExportSettings.ExportDate;

                foreach (T record in records)
                {
                    if (!ExportSettings.ExportAll)
                    {
                        long modifiedDate = GetRecordModifiedDate(record);

                        // Modified dates arrive as milliseconds since 1970-01-01; for example
                        // 86400000 becomes 1970-01-02 00:00. No time zone is applied to the
                        // result.
                        DateTime date = new DateTime(1970, 1, 1).AddMilliseconds(modifiedDate);

                        // Strictly greater than, so a record at exactly the stored date is not
                        // exported again on the next run.
                        if (date > ExportSettings.ExportDate)
                        {
                            validRecords.Add(record);
                            // Given the sorted order, this ends up as the newest modified date
                            // among the kept records.
                            lastExportDate = date;
                        }
                    }
                    else
                    {
                        validRecords.Add(record);
                    }

                    // Sometimes Magnetic HQ provide invalid characeters, prepare this data before moving on.

                    PropertyInfo[] props = record.GetType().GetProperties();

                    // The cleanup runs on every fetched record, kept or not, in both the
                    // incremental and the ExportAll mode.
                    foreach (PropertyInfo prop in props)
                    {
                        var value = prop.GetValue(record);

                        if (value != null)
                        {
                            string str = value.ToString();

                            if (!string.IsNullOrEmpty(str))
                            {
                                // Only strings that fail the check are rebuilt. Characters not
                                // allowed in XML are dropped, not replaced.
                                if (!ValidXml(str))
                                {
                                    char[] validChars = str.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray();

                                    // SetValue on a property that is not a string, or has no
                                    // setter, would throw here and fail the run.
                                    prop.SetValue(record, new string(validChars));
                                }
                            }
                        }
                    }
                }

                AssignData(validRecords);

                SerializeStreamHelper.Serialize<MagneticHQData>(exportOut, MagneticHQData);

                // OutCount comes from the data AssignData built, not from the number of records
                // fetched.
                OutCount = MagneticHQData.Total;

                // The date moves forward only after the file has been written; on an exception it
                // stays the same, so the next run fetches the same window again.
                ExportSettings.ExportDate = lastExportDate;
            }

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Determines if a given value is valid XML or not.
        /// </summary>
        /// <param name="value">The string value to check.</param>
        /// <returns>True or false.</returns>
        private bool ValidXml(string value)
        {
            try
            {
                // VerifyXmlChars throws on the first invalid character, so the exception is what
                // tells us the string is invalid.
                XmlConvert.VerifyXmlChars(value);
                return true;
            }
            catch (XmlException ex)
            {
                _log.Debug($"'{value}' the invalid XML characters will be removed from this string. {ex.Message}", LogLevelEnum.Task);
                return false;
            }
        }
    }
}
