using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using DorteRen;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Base class for the VelriRen Reporting API tasks.
	/// </summary>
	[Serializable]
	public abstract class BaseVelriRenReportingAPITask<T> : BaseDorteRen<ReportingApi>
	{
		#region Properties

		/// <summary>
		/// The file to save the exported results to.
		/// </summary>
		[Category("Velriren Settings")]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseVelriRenReportingAPITask{T}" /> class.
		/// </summary>
		public BaseVelriRenReportingAPITask(string typeName)
		{
			// The display name set here is overwritten by derived constructors, which run after
			// this one.
			Name = "Reporting API Query";
			// The type name only shapes the default file name, for example "run_report" gives
			// velriren_report_api_run_report.xml.
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"velriren_report_api_{typeName}.xml");
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Calls out to the API to export the results.
		/// </summary>
		protected override QuaberiaObject RunInternalDorteRenBase(IProgress progress, ILog log, QuaberiaObject input)
		{
			var @return = new QuaberiaObject(QuaberiaObjectType.FileValue);
			// The output file is opened before the API call, so it is created or truncated even
			// when the call fails.
			using(var outputStream = OutputFile.OpenWrite("Output File"))
			{
				var api = new ReportingApi(DorteRenConnection.VelriRenCredentials);

				try
				{
					var results = GetDataFromReportingAPICall(api);

					// Results are written only after the whole list has come back; a failure part
					// way leaves the file without serialized results.
					SerializeStreamHelper.Serialize(outputStream, results);
					// Only on success does the task return the output file; otherwise it returns
					// the empty file object made above.
					@return = OutputFile.ToTaskReturnFile();
					LastResult = ResultCode.Success;
				}
				catch(Exception ex)
				{
					// The exception is logged and not rethrown, so callers see failure only
					// through LastResult.
					log.Error(new Exception("An error occurred while calling the VelriRen Reporting API", ex));
					LastResult = ResultCode.Fail;
				}
				finally
				{
					api = null;
				}
			}
			return @return;
		}

		/// <summary>
		/// Retrieve the data from the reporting API.
		/// </summary>
		/// <param name="velriRenReportingAPI">The reporting API call.</param>
		/// <returns>The data returned from the API.</returns>
		protected abstract List<T> GetDataFromReportingAPICall(ReportingApi velriRenReportingAPI);

		#endregion
	}
}
