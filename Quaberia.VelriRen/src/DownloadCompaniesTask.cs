using System.Collections.Generic;
using DorteRen;
using Quaberia.VelriRen.Objects;
using Contact = Quaberia.VelriRen.Objects.Contact;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for downloading companies.
	/// </summary>
	[Task("Export Companies", "Workflow")]
	public class DownloadCompaniesTask : BaseDorteRenDownload<CompanyApi, CompanyDetail, CompanyFindResult>
	{
		#region Constructors
		/// <summary>
		/// Creates a new <see cref="DownloadCompaniesTask"/>.
		/// </summary>
		public DownloadCompaniesTask() : base("companies")
		{
			Name = "Export Companies";
		}
		#endregion

		#region Fields
		/// <summary>
		/// Set when the API is connected and used for contact lookups while each company is built.
		/// </summary>
		private ContactApi _contactApi;
		#endregion

		#region Overrides
		/// <summary>
		/// Initializes the connection to the VelriRen API.
		/// </summary>
		/// <returns>The connected VelriRen API.</returns>
		protected override CompanyApi InstantiateAndConnectToAPI()
		{
			// The contact API must exist before any company is fetched, because GetObjectFromId
			// uses it.
			_contactApi = new ContactApi(DorteRenConnection.VelriRenCredentials);
			return new CompanyApi(DorteRenConnection.VelriRenCredentials);
		}

		/// <summary>
		/// Get the find results for the VelriRen API.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API.</param>
		/// <param name="query">The query to filter the results by.</param>
		/// <returns>Returns all the results for the find.</returns>
		protected override List<CompanyFindResult> GetFindResults(CompanyApi velriRenAPI, Objects.VelriRenQuery query)
		{
			return velriRenAPI.FindCompanies(query.GenerateQuery(), query.GenerateOrderBy(), query.Limit, query.Skip, GetReturnFields());
		}

		/// <summary>
		/// Get the Id from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The integer Id of the VelriRen object.</returns>
		protected override int GetIdFromFindResult(CompanyFindResult findResult)
		{
			return findResult.Id;
		}

		/// <summary>
		/// Get the last updated date from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The last updated date from VelriRen.</returns>
		protected override System.DateTime? GetLastUpdatedFromFindResult(CompanyFindResult findResult)
		{
			return findResult.LastUpdated;
		}

		/// <summary>
		/// Get the extended object and additional objects from the object via API call.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API object.</param>
		/// <param name="id">The VelriRen id to get an object for.</param>
		/// <returns>The object with additional object created.</returns>
		internal protected override CompanyDetail GetObjectFromId(CompanyApi velriRenAPI, int id)
		{
			var company = new CompanyDetail(velriRenAPI.GetCompany(id));
			// A null or zero contact id means no contact is set, so no lookup is made and the
			// contact stays unset.
			if(company.DefaultBillingContactId != null && company.DefaultBillingContactId != 0)
				company.DefaultBillingContact = new Contact(_contactApi.GetContact(company.DefaultBillingContactId.Value));
			if(company.DefaultContactId != null && company.DefaultContactId != 0)
				company.DefaultContact = new Contact(_contactApi.GetContact(company.DefaultContactId.Value));
			return company;
		}
		#endregion
	}
}
