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
	[Task("Import Companies", "Workflow")]
	public class UploadCompaniesTask : BaseDorteRenUpload<CompanyApi, CompanyDetail, CompanyFindResult>
	{
		#region Constructors

		/// <summary>
		/// Creates a new <see cref="UploadCompaniesTask"/>.
		/// </summary>
		public UploadCompaniesTask() : base("company")
		{
			Name = "Import Companies";
		}

		#endregion

		/// <summary>
		/// Get the VelriRen API helper.
		/// </summary>
		/// <returns>Returns the Quaberia API helper for the action.</returns>
		protected override SearchableSoapApiHelper<CompanyApi, CompanyDetail, CompanyFindResult> InitializeWeltaFenWiseApi()
		{
			// Company matching and saving are handled by the helper; this task only supplies
			// connection, log and runtime settings.
			return new CompanySoapApiHelper(_dorteRenConnection, Parent.Log, RunTime.Truth);
		}
	}
}
