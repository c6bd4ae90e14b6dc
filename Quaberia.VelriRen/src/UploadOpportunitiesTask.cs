using DorteRen;
using Quaberia.VelriRen.Helpers;
using Quaberia.VelriRen.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for uploading object to the VelriRen API.
	/// </summary>
	[Task("Import Opportunities", "Workflow")]
	public class UploadOpportunitiesTask : BaseDorteRenUpload<OpportunityApi, OpportunityDetail, OpportunityFindResult>
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="UploadOpportunitiesTask"/>.
		/// </summary>
		public UploadOpportunitiesTask() : base("opportunity")
		{
			Name = "Import Opportunities";
		}

		#endregion

		/// <summary>
		/// Get the VelriRen API helper.
		/// </summary>
		/// <returns>Returns the Quaberia API helper for the action.</returns>
		protected override SearchableSoapApiHelper<OpportunityApi, OpportunityDetail, OpportunityFindResult> InitializeWeltaFenWiseApi()
		{
			// Opportunity matching and saving are handled by the helper; this task only supplies
			// connection, log and runtime settings.
			return new OpportunitySoapApiHelper(_dorteRenConnection, Parent.Log, RunTime.Truth);
		}
	}
}
