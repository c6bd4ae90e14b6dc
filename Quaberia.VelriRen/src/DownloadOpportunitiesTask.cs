using System;
using System.Collections.Generic;
using System.ComponentModel;
using DorteRen;
using Quaberia.VelriRen.Objects;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for downloading Opportunities.
	/// </summary>
	[Task("Export Opportunities", "Workflow")]
	public class DownloadOpportunitiesTask : BaseDorteRenDownload<OpportunityApi, OpportunityDetail, OpportunityFindResult>
	{
		#region Constructors
		/// <summary>
		/// Creates a new <see cref="DownloadOpportunitiesTask"/>.
		/// </summary>
		public DownloadOpportunitiesTask() : base("opportunities")
		{
			Name = "Export Opportunities";
			// Product details are exported by default unless the setting is turned off.
			DownloadRelatedProductInformation = true;
		}

		#endregion

		#region Fields
		private ProductApi _productApi;
		/// <summary>
		/// Cleared after the first failed product lookup so later opportunities skip the product
		/// API.
		/// </summary>
		private bool _productApiAccessible;
		#endregion

		#region Properties

		/// <summary>
		/// Set this task to pull the related product information instead of returning the VelriRen Opportunity Item Id value as is.
		/// </summary>
		[Category("Export Settings")]
		[DisplayName("Export Related Product Information")]
		[Description("Specify true if you would like to export the related product information for each VelriRen Opportunity Item that is related to a product on VelriRen. (The VelriRen Integrator Login you are using must have access to the VelriRen Product Api).")]
		public bool DownloadRelatedProductInformation { get; set; }

		/// <summary>
		/// Open indicator
		/// </summary>
		[Category("Export Settings")]
		[DisplayName("Is Open")]
		[Description("Open indicator")]
		public bool? IsOpen { get; set; }

		#endregion

		#region Overrides
		/// <summary>
		/// Initializes the connection to the VelriRen API.
		/// </summary>
		/// <returns>The connected VelriRen API.</returns>
		protected override OpportunityApi InstantiateAndConnectToAPI()
		{
			// Reset on every connect, so each run tries the product API again.
			_productApiAccessible = true;
			_productApi = new ProductApi(DorteRenConnection.VelriRenCredentials);
			return new OpportunityApi(DorteRenConnection.VelriRenCredentials);
		}

		/// <summary>
		/// Get the find results for the VelriRen API.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API.</param>
		/// <param name="query">The query to filter the results by.</param>
		/// <returns>Returns all the results for the find.</returns>
		protected override List<OpportunityFindResult> GetFindResults(OpportunityApi velriRenAPI, Objects.VelriRenQuery query)
		{
			return velriRenAPI.FindOpportunities(query.GenerateQuery(), query.GenerateOrderBy(), query.Limit, query.Skip, IsOpen, GetReturnFields());
		}

		/// <summary>
		/// Get the Id from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The integer Id of the VelriRen object.</returns>
		protected override int GetIdFromFindResult(OpportunityFindResult findResult)
		{
			return findResult.Id;
		}

		/// <summary>
		/// Get the last updated date from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The last updated date from VelriRen.</returns>
		protected override System.DateTime? GetLastUpdatedFromFindResult(OpportunityFindResult findResult)
		{
			return findResult.LastUpdated;
		}

		/// <summary>
		/// Get the extended object and additional objects from the object via API call.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API object.</param>
		/// <param name="id">The VelriRen id to get an object for.</param>
		/// <returns>The object with additional object created.</returns>
		internal protected override OpportunityDetail GetObjectFromId(OpportunityApi velriRenAPI, int id)
		{
			// Starts true so that the plain constructor path never logs a warning.
			bool productUpdateSuccesful = true;
			var opportunity = velriRenAPI.GetOpportunity(id);
			// Product details are fetched only when asked for and the product API has not already
			// failed in this run.
			var returnObject = DownloadRelatedProductInformation && _productApiAccessible ? new OpportunityDetail(_productApi, opportunity, out productUpdateSuccesful) : new OpportunityDetail(opportunity);

			// The warning is logged once, since the flag below stops further product lookups.
			if(!productUpdateSuccesful)
			{
				Parent.Log.Warning("Failed to retrieve the related VelriRen Product information, please update the VelriRen Integrator Login you are using to have access to the VelriRen Product Api if you require the related product information");
				_productApiAccessible = false;
			}
			return returnObject;
		}
		#endregion
	}
}
