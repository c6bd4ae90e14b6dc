using System;
using System.Collections.Generic;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Eskimo.Api.Clients;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo
{
    /// <summary>
    /// Base for payment exports over a date range, optionally split into chunks of
    /// MaxHoursBetweenApiRequest hours.
    /// </summary>
    public abstract class EskimoBasePaymentExportTask<T> : EskimoBase

    {
        /// <summary>
        /// The start date/time from when to perform the export.
        /// </summary>
        public DateTime DateFrom { get; set; }

        private DateTime? _dateTo;
        /// <summary>
        /// The end date/time until when to perform the export.
        /// </summary>
        public DateTime? DateTo
        {
            get => _dateTo;
            set
            {
                // MinValue stands for an unset date and is stored as null, meaning "until now" and
                // enabling the rolling start date.
                if (value.HasValue && value.Value == DateTime.MinValue)
                {
                    _dateTo = null;
                }
                else
                {
                    _dateTo = value;
                }
            }
        }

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
                // Zero or negative values are ignored and the previous value kept, because
                // GetDateFilters would not terminate with them.
                if ((value.HasValue && value.Value > 0) || !value.HasValue)
                {
                    _maxHoursBetweenApiRequest = value;
                }
            }
        }


        /// <inheritdoc />
        public EskimoBasePaymentExportTask(string type) : base()
        {
            this.DateFrom = DateTime.Now;
            this.DateTo = null;
            this.MaxHoursBetweenApiRequest = null;
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                $"eskimo_export_{type}.xml");
        }

        /// <summary>
        /// Exports payments.
        /// </summary>
        /// <returns></returns>
        protected abstract System.Collections.Generic.List<T> Export();

        /// <inheritdoc />
        protected override QuaberiaObject RunEskimoInternal()
        {
            var returnValue = new QuaberiaObject();
            // The output object is treated as a plain file path here, unlike the stream-based base
            // classes.
            var filename = (string)OutputFile;

            var entities = Export();

            SerializeHelper.Serialize(filename, entities);

            OutCount = entities.Count;

            returnValue.Type = QuaberiaObjectType.FileValue;
            returnValue.Value = filename;
            return returnValue;

        }
    }
}
