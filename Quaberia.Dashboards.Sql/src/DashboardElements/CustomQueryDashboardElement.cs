using System;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Objects;
using Quaberia.Dashboards.Sql.UI;
using Quaberia.Database.MsSql;

namespace Quaberia.Dashboards.Sql.DashboardElements
{
	/// <summary>
	/// Dashboard element that displays the results of a custom SQL query. The result of the query expected to be an integer or floating point number.
	/// </summary>
	[DashboardElementName("Custom Query")]
	[DashboardElementEditor(typeof(CustomQueryDashboardElementEditor))]
	public class CustomQueryDashboardElement : NumericDashboardElement
	{
		#region Public Properties
		/// <summary>
		/// Gets or sets the custom SQL query to execute.
		/// </summary>
		public QuaberiaObject Query { get; set; }

		/// <summary>
		/// The database connection.
		/// </summary>
		[XmlIgnore]
		public IDatabaseConnection Connection { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public CustomQueryDashboardElement()
		{
			// Starts as an empty Script object so the query editor always has something to bind
			// to; the cast to string below depends on it.
			this.Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}
        #endregion
        #region Public Methods
        /// <summary>
        /// Executes the custom Sql query.
        /// </summary>
        /// <param name="parentTask">The parent task that is executing this dashboard element.</param>
        /// <param name="log">The log.</param>
        /// <returns>Returns the result code.</returns>
        public override ResultCode CalculateValue(Quaberia.Core.Task parentTask, ILog log, bool taskDebugLoggingEnabled)
        {
            // Ready is only kept if neither the success path nor the catch runs; one of them
            // always does.
            ResultCode result = ResultCode.Unknown;

            try
            {
				// Connection is XmlIgnore'd, so after loading it is null until the owning task
				// assigns it; a null connection ends up in the catch below and fails the element.
				var value = DatabaseHelper.ExecuteScalar(this.Connection.DbConnection, (string)this.Query, null, null);

				this.Value = Convert.ToDouble(value);

				result = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);

                result = ResultCode.Fail;
            }

            return result;
        }
        #endregion
    }
}
