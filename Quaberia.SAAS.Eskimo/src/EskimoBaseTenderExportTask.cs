using System;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Eskimo.Api;
using Quaberia.SAAS.Eskimo.Objects;

namespace Quaberia.SAAS.Eskimo
{
    /// <summary>
    /// Base for tender type exports; there is no date filter, so every run returns the full
    /// filtered list.
    /// </summary>
    public abstract class EskimoBaseTenderExportTask<T> : EskimoBase
    {
        /// <summary>
        /// Returns only credit card tender types.
        /// </summary>
        public FilterEnum CreditCardTenders { get; set; }

        /// <summary>
        /// Returns only tenders that classification types use a MagIC variable amount when a tender is configured against.
        /// </summary>
        public FilterEnum EskimoRangeTenders { get; set; }

        /// <summary>
        /// Returns only tender types that are not marked as inactive.
        /// </summary>
        public FilterEnum ActiveTenders { get; set; }

        /// <summary>
        /// The file to write the return data to.
        /// </summary>
        public QuaberiaObject OutputFile { get; set; }

        protected DateTime _workingExportDate;

        /// <inheritdoc />
        public EskimoBaseTenderExportTask(string type) : base()
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"eskimo_export_{type}.xml");
        }

        /// <summary>
        /// Exports tender types.
        /// </summary>
        /// <returns></returns>
        protected abstract EskimoApiResponse<System.Collections.Generic.List<T>> Export();

        /// <inheritdoc />
        protected override QuaberiaObject RunEskimoInternal()
        {
            var returnValue = new QuaberiaObject();
            var filename = (string)OutputFile;

            var apiResult = Export();

            // Writes straight to the path from OutputFile rather than through an opened stream.
            SerializeHelper.Serialize(filename, apiResult.Data);

            OutCount = apiResult.Data.Count;

            returnValue.Type = QuaberiaObjectType.FileValue;
            returnValue.Value = filename;

            return returnValue;
        }
    }
}
