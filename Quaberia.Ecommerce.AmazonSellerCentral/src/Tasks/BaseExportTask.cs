/*
 * Streams paged Amazon records of type T into one XML output file. For each enabled region it
 * builds a fresh client and calls RegionChanged. It then asks the subclass for pages with
 * GetNextPage and serialises each record until MorePages returns false, so subclasses keep their
 * own paging state and must reset it in RegionChanged. Records from every region go under the
 * single list root opened by WriteStartList. Cancellation is checked before each page and each
 * record, and the result and counts are set after the file is closed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSellerCentral.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Tasks
{
    public abstract class BaseExportTask<T> : BaseAmazonSellerCentralTask where T : new()
    {
        #region Properties

        [System.ComponentModel.Category("File Settings")]
        [System.ComponentModel.DisplayName("Output File")]
        [System.ComponentModel.Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Replaced for each region in the run loop, so GetNextPage sees the client built for the
        /// region it is given.
        /// </summary>
        protected AmazonSellerCentralClient Client { get; private set; }

        #endregion Properties

        #region Constructor

        public BaseExportTask(string dataType) : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("amazon_seller_central_export_{0}.xml", dataType));
        }

        #endregion Constructor

        #region Methods

        protected override QuaberiaObject RunAmazonSellerCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var serializer = new XmlSerializer(typeof(T));
            var xmlWriterSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // The writer is created with CloseOutput set, so disposing it also closes this file
            // stream.
            using (var outputFileStream = OutputFile.OpenWrite("Output File", false, null, true))
            using (var xmlWriter = XmlWriter.Create(outputFileStream, xmlWriterSettings))
            {
                WriteStartList(xmlWriter, typeof(T));

                foreach (var region in Marketplaces.GetEnabledRegions())
                {
                    Client = new AmazonSellerCentralClient(Connection, region, GetRestrictedResources()) { SaveAPIDataToFile = DebugLoggingEnabled };

                    RegionChanged();

                    var page = 0;

                    // The do-while requests at least one page per region, even when MorePages
                    // would already return false.
                    do
                    {
                        if (progress.Cancelled)
                        {
                            // This leaves only the current region's loop. Later regions still get
                            // a client and a RegionChanged call, then break before their first
                            // page.
                            break;
                        }

                        log.Debug($"Downloading page {page + 1} of results from the {region} region", LogLevelEnum.Task);

                        var records = GetNextPage(region);

                        ProcessRecords(records, region, xmlWriter, serializer);

                        page++;
                    }
                    while (MorePages());
                }

                // Closes the list root opened by WriteStartList, also after a cancel.
                xmlWriter.WriteEndElement();
            }

            if (!progress.Cancelled)
            {
                LastResult = ResultCode.Success;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            // InCount is the sum of exported records and errors, e.g. 8 serialised records and 2
            // errors give 10.
            InCount = OutCount + ErrorCount;

            return OutputFile.ToTaskReturnFile();
        }

        private void ProcessRecords(IEnumerable<T> records, RegionEnum region, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
        {
            if (records != null)
            {
                foreach (var record in records)
                {
                    // Checks the parent's progress rather than the progress object passed to the
                    // run.
                    if (Parent.Progress.Cancelled)
                    {
                        return;
                    }

                    ProcessRecord(record, region);

                    xmlSerializer.Serialize(xmlWriter, record);

                    OutCount++;
                }
            }
        }

        protected virtual List<RestrictedResource> GetRestrictedResources()
        {
            return new List<RestrictedResource>();
        }

        protected virtual void RegionChanged()
        {

        }

        protected abstract IEnumerable<T> GetNextPage(RegionEnum region);

        protected virtual void ProcessRecord(T record, RegionEnum region)
        {

        }

        protected abstract bool MorePages();

        #endregion Methods
    }
}
