using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.Interfaces;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    /// <summary>
    /// This task is an advancement of the BaseManoManoExportTask that allows the definition of ExportSettings.
    /// </summary>
    /// <typeparam name="TManoManoModel">The model type that should represent the data, i.e. Order, AuditTrail etc.</typeparam>
    public abstract class BaseManoManoExportDateFilterableTask<TManoManoModel> : BaseManoManoExportTask<TManoManoModel>
        where TManoManoModel : BaseManoManoModel, IExportDateFilterableObject, new()
    {
        #region Private Properties

        /// <summary>
        /// Newest dates seen in the current run. They are seeded from ExportSettings at the start
        /// and copied back only after a successful run.
        /// </summary>
        protected DateTime _workingCreatedSince;
        protected DateTime _workingModifiedSince;

        #endregion

        #region Public Properties

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("You can use these task settings to filter the data returned from Mano Mano.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }
        #endregion

        #region Constructors

        public BaseManoManoExportDateFilterableTask(string filename) : base(filename)
        {
            this.ExportSettings = new ExportSettings();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        ///     Gets the query parameters to be used when making the request.
        /// </summary>
        /// <returns></returns>
        protected override NameValueCollection GetQueryParameters()
        {
            // Call the base GetQueryParameters method to add the base parameters.
            NameValueCollection nvc = base.GetQueryParameters();

            // Depending on the exporty type chosen we need to add additional parameters to filter the records returned from Mano Mano.
            switch (this.ExportSettings.ExportType)
            {
                // Only the first request uses these parameters. Later pages take theirs from the
                // next link, so the working dates here still equal the saved settings. They are
                // sent in UTC, as the Z says.
                case Enums.ExportType.CreatedSince:
                    nvc.Add("created_at_start", this._workingCreatedSince.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                    break;

                case Enums.ExportType.ModifiedSince:
                    nvc.Add("status_updated_at_start", this._workingModifiedSince.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                    break;
            }

            return nvc;
        }
        /// <summary>
        /// This function processes the records being exported from Mano Mano.
        /// </summary>
        /// <param name="record">The object being exported.</param>
        protected override void ProcessRecord(ref TManoManoModel record)
        {
            // Get the CreatedAt and ModifiedAt dates from the object.
            DateTime createdAt = record.GetCreatedAt();
            DateTime modifiedAt = record.GetModifiedAt();

            // We want to record the most recent date for both CreatedSince and ModifiedSince,
            // compared in UTC, as the records' dates are.
            if (createdAt.ToUniversalTime() > this._workingCreatedSince.ToUniversalTime())
                this._workingCreatedSince = createdAt;

            // Each date is raised on its own, so the two can come from different records.
            if (modifiedAt.ToUniversalTime() > this._workingModifiedSince.ToUniversalTime())
                this._workingModifiedSince = modifiedAt;

            // Call the base so that the record can be written to the XML file.
            base.ProcessRecord(ref record);
        }

        /// <summary>
        /// A key feature of this export task is that it stores the most recent CreatedAt
        /// and ModifiedAt for using the next time. We need to store these dates before the base is called so that, once called we can directly
        /// update them. These dates are then available for the next export.
        /// </summary>
        /// <returns></returns>
        protected override QuaberiaObject RunManoManoInternal()
        {
            // Seeding from the saved settings means a run that sees no newer records leaves both
            // dates unchanged.
            this._workingCreatedSince = this.ExportSettings.CreatedSince;
            this._workingModifiedSince = this.ExportSettings.ModifiedSince;

            QuaberiaObject quaberiaObject = base.RunManoManoInternal();

            // Success here needs at least one record written and no cancellation. A cancelled,
            // empty or all-failed run keeps the previous dates, so the next run repeats the same
            // window.
            if (this.LastResult.Success())
            {
                this.ExportSettings.CreatedSince = this._workingCreatedSince;
                this.ExportSettings.ModifiedSince = this._workingModifiedSince;
            }

            return quaberiaObject;
        }
        #endregion
    }
}
