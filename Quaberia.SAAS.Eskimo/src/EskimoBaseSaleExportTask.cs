using System;
using System.Collections.Generic;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo
{
    /// <summary>
    /// Base for sale exports over a date range, with the same chunking and rolling start date as
    /// payments.
    /// </summary>
    public abstract class EskimoBaseSaleExportTask<T> : EskimoBase
    {
        /// <summary>
        /// Retrieve all items from the API.
        /// </summary>
        public bool ExportAll { get; set; }

        /// <summary>
        /// The start date/time from when to perform the export.
        /// </summary>
        public DateTime FromDate { get; set; }

        private DateTime? _toDate;

        /// <summary>
        /// The end date/time until when to perform the export.
        /// </summary>
        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                // MinValue means no end date; null makes Export use the current time and advance
                // FromDate afterwards.
                if (value.HasValue && value.Value == DateTime.MinValue)
                {
                    _toDate = null;
                }
                else
                {
                    _toDate = value;
                }
            }
        }

        /// <summary>
        /// A value indicating whether to include product details in the export data
        /// </summary>
        public bool IncludeProductDetails { get; set; }

        /// <summary>
        /// The three digit store number to export records from.
        /// </summary>
        public string StoreNumber { get; set; }

        /// <summary>
        /// The numeric ID of the sale to export.
        /// </summary>
        public int? ReceiptNumber { get; set; }

        /// <summary>
        /// The numeric id of the point of sale entity.
        /// </summary>
        public int? TillNumber { get; set; }

        /// <summary>
        /// The file to write the return data to.
        /// </summary>
        public QuaberiaObject OutputFile { get; set; }

        private int? _maxHoursBetweenApiRequest;

        /// <summary>
        /// Gets or sets the maximum hours between retrieving records.
        /// If a number of hours is entered, the export is split into multiple API requests, based on the time entered.
        /// </summary>
        /// <remarks>Default is off.</remarks>
        public int? MaxHoursBetweenApiRequest
        {
            get => _maxHoursBetweenApiRequest;
            set
            {
                // Non-positive values are dropped silently so the date splitting always makes
                // progress.
                if ((value.HasValue && value.Value > 0) || !value.HasValue)
                {
                    _maxHoursBetweenApiRequest = value;
                }
            }
        }

        /// <summary>
        /// Not read or written by the shown subclasses.
        /// </summary>
        protected DateTime _lastExportDate;

        /// <inheritdoc />
        public EskimoBaseSaleExportTask(string type) : base()
        {
            ExportAll = false;
            FromDate = DateTime.Now;
            ToDate = null;
            MaxHoursBetweenApiRequest = null;
            IncludeProductDetails = true;
            // Default store filter; the API expects a three digit store number.
            StoreNumber = "001";

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                $"eskimo_export_{type}.xml");
        }

        /// <summary>
        /// Exports sales.
        /// </summary>
        /// <returns></returns>
        protected abstract List<T> Export();

        /// <inheritdoc />
        protected override QuaberiaObject RunEskimoInternal()
        {
            // Get the output file stream.
            using (var outputFileStream = OutputFile.OpenWrite("OutputFile"))
            {
                var entities = Export();

                SerializeStreamHelper.Serialize(outputFileStream, entities);

                OutCount = entities.Count;
            }

            return OutputFile.ToTaskReturnFile();

        }
    }
}
