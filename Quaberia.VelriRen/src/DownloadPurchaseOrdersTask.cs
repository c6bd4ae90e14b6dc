using System.Collections.Generic;
using DorteRen;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for downloading Purchase Orders.
	/// </summary>
	[Task("Export Purchase Orders", "Workflow")]
	public class DownloadPurchaseOrdersTask : BaseDorteRenDownload<PurchasingApi, PurchaseOrder, PurchaseOrderFindResult>
	{
		#region Constructors
		/// <summary>
		/// Creates a new <see cref="DownloadPurchaseOrdersTask"/>.
		/// </summary>
		public DownloadPurchaseOrdersTask() : base("purchase_orders")
		{
			Name = "Export Purchase Orders";
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Initializes the connection to the VelriRen API.
		/// </summary>
		/// <returns>The connected VelriRen API.</returns>
		protected override PurchasingApi InstantiateAndConnectToAPI()
		{
			return new PurchasingApi(DorteRenConnection.VelriRenCredentials);
		}

		/// <summary>
		/// Get the find results for the VelriRen API.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API.</param>
		/// <param name="query">The query to filter the results by.</param>
		/// <returns>Returns all the results for the find.</returns>
		protected override List<PurchaseOrderFindResult> GetFindResults(PurchasingApi velriRenAPI, Objects.VelriRenQuery query)
		{
			return velriRenAPI.FindPurchaseOrders(query.GenerateQuery(), query.GenerateOrderBy(), query.Limit, query.Skip, GetReturnFields());
		}

		/// <summary>
		/// Get the Id from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The integer Id of the VelriRen object.</returns>
		protected override int GetIdFromFindResult(PurchaseOrderFindResult findResult)
		{
			return findResult.Id;
		}

		/// <summary>
		/// Get the last updated date from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The last updated date from VelriRen.</returns>
		protected override System.DateTime? GetLastUpdatedFromFindResult(PurchaseOrderFindResult findResult)
		{
			return findResult.LastUpdated;
		}

		/// <summary>
		/// Get the extended object and additional objects from the object via API call.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API object.</param>
		/// <param name="id">The VelriRen id to get an object for.</param>
		/// <returns>The object with additional object created.</returns>
		internal protected override PurchaseOrder GetObjectFromId(PurchasingApi velriRenAPI, int id)
		{
			// Purchase orders are exported as returned, with no extra lookups.
			return velriRenAPI.GetPurchaseOrder(id);
		}
		#endregion
	}
}
