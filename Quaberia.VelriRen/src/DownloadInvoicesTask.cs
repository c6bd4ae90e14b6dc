using System.Collections.Generic;
using System.ComponentModel;
using DorteRen;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for downloading Invoices.
	/// </summary>
	[Task("Export Invoices", "Workflow")]
	public class DownloadInvoicesTask : BaseDorteRenDownload<InvoiceApi, Invoice, InvoiceFindResult>
	{
		#region Constructors
		/// <summary>
		/// Creates a new <see cref="DownloadInvoicesTask"/>.
		/// </summary>
		public DownloadInvoicesTask() : base("invoices")
		{
			Name = "Export Invoices";
		}
		#endregion
		#region Properties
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
		protected override InvoiceApi InstantiateAndConnectToAPI()
		{
			return new InvoiceApi(DorteRenConnection.VelriRenCredentials);
		}

		/// <summary>
		/// Get the find results for the VelriRen API.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API.</param>
		/// <param name="query">The query to filter the results by.</param>
		/// <returns>Returns all the results for the find.</returns>
		protected override List<InvoiceFindResult> GetFindResults(InvoiceApi velriRenAPI, Objects.VelriRenQuery query)
		{
			// A null IsOpen leaves open status out of the filter.
			return velriRenAPI.FindInvoices(query.GenerateQuery(), query.GenerateOrderBy(), query.Limit, query.Skip, IsOpen, GetReturnFields());
		}

		/// <summary>
		/// Get the Id from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The integer Id of the VelriRen object.</returns>
		protected override int GetIdFromFindResult(InvoiceFindResult findResult)
		{
			return findResult.Id;
		}

		/// <summary>
		/// Get the last updated date from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The last updated date from VelriRen.</returns>
		protected override System.DateTime? GetLastUpdatedFromFindResult(InvoiceFindResult findResult)
		{
			return findResult.LastUpdated;
		}

		/// <summary>
		/// Get the extended object and additional objects from the object via API call.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API object.</param>
		/// <param name="id">The VelriRen id to get an object for.</param>
		/// <returns>The object with additional object created.</returns>
		internal protected override Invoice GetObjectFromId(InvoiceApi velriRenAPI, int id)
		{
			// Invoices are exported as returned, with no extra lookups.
			return velriRenAPI.GetInvoice(id);
		}
		#endregion
	}
}
