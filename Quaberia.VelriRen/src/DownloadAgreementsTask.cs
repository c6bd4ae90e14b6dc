using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DorteRen;
using Quaberia.VelriRen.Objects;
using AgreementDetail = Quaberia.VelriRen.Objects.AgreementDetail;
using Quaberia.Core.Attributes;

namespace Quaberia.VelriRen
{
	/// <summary>
	/// Task for downloading agreements.
	/// </summary>
	[Task("Export Agreements", "Workflow")]
	public class DownloadAgreementsTask : BaseDorteRenDownload<AgreementApi, AgreementDetail, AgreementFindResult>
	{
		#region Properties
		/// <summary>
		/// Open indicator
		/// </summary>
		[Category("Export Settings")]
		[DisplayName("Is Open")]
		[Description("Open indicator")]
		public bool? IsOpen { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new <see cref="DownloadAgreementsTask"/>.
		/// </summary>
		public DownloadAgreementsTask() : base("agreements")
		{
			Name = "Export Agreements";
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Initializes the connection to the VelriRen API.
		/// </summary>
		/// <returns>The connected VelriRen API.</returns>
		protected override AgreementApi InstantiateAndConnectToAPI()
		{
			return new AgreementApi(DorteRenConnection.VelriRenCredentials);
		}

		/// <summary>
		/// Get the find results for the VelriRen API.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API.</param>
		/// <param name="query">The query to filter the results by.</param>
		/// <returns>Returns all the results for the find.</returns>
		protected override List<AgreementFindResult> GetFindResults(AgreementApi velriRenAPI, Objects.VelriRenQuery query)
		{
			// Rows are grouped by Id and the first of each kept, so an agreement returned more
			// than once is exported only once.
			return velriRenAPI.FindAgreements(query.GenerateQuery(), query.GenerateOrderBy(), query.Limit, query.Skip, IsOpen, GetReturnFields())
				.GroupBy(t => t.Id)
				.Select(y => y.First())
				.ToList();
		}
		
		/// <summary>
		/// Get the Id from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The integer Id of the VelriRen object.</returns>
		protected override int GetIdFromFindResult(AgreementFindResult findResult)
		{
			return findResult.Id;
		}

		/// <summary>
		/// Get the last updated date from the VelriRen Find Result.
		/// </summary>
		/// <param name="findResult">The find result object from VelriRen.</param>
		/// <returns>The last updated date from VelriRen.</returns>
		protected override System.DateTime? GetLastUpdatedFromFindResult(AgreementFindResult findResult)
		{
			return findResult.LastUpdate;
		}

		/// <summary>
		/// Get the extended object and additional objects from the object via API call.
		/// </summary>
		/// <param name="velriRenAPI">The VelriRen API object.</param>
		/// <param name="id">The VelriRen id to get an object for.</param>
		/// <returns>The object with additional object created.</returns>
		internal protected override AgreementDetail GetObjectFromId(AgreementApi velriRenAPI, int id)
		{
			// Each agreement costs one get call plus one find per sub type and one get per sub
			// item found.
			var agreementDetail = new AgreementDetail();
			agreementDetail.AgreementInfo = velriRenAPI.GetAgreement(id);

			// Additions, adjustments, work roles, work types and sites are all found by their
			// AgreementId column and fetched one by one.
			foreach(var addition in GetAgreementSubType(id,
				velriRenAPI.FindAgreementAdditions,
				agreementAdditionFindResult => velriRenAPI.GetAgreementAddition(agreementAdditionFindResult.Id)))
			{
				agreementDetail.Additions.Add(addition);
			}

			foreach(var adjustment in GetAgreementSubType(id,
				velriRenAPI.FindAgreementAdjustments,
				agreementAdjustmentFindResult => velriRenAPI.GetAgreementAdjustment(agreementAdjustmentFindResult.Id)))
			{
				agreementDetail.Adjustments.Add(adjustment);
			}

			foreach(var workRole in GetAgreementSubType(id,
				velriRenAPI.FindAgreementWorkRoles,
				agreementWorkRoleFindResult => velriRenAPI.GetAgreementWorkRole(agreementWorkRoleFindResult.Id)))
			{
				agreementDetail.WorkRoles.Add(workRole);
			}

			foreach(var workType in GetAgreementSubType(id,
				velriRenAPI.FindAgreementWorkTypes,
				agreementWorkTypeFindResult => velriRenAPI.GetAgreementWorkType(agreementWorkTypeFindResult.Id)))
			{
				agreementDetail.WorkTypes.Add(workType);
			}

			foreach(var site in GetAgreementSubType(id,
				velriRenAPI.FindAgreementSites,
				agreementSiteFindResult => velriRenAPI.GetAgreementSite(agreementSiteFindResult.Id)))
			{
				agreementDetail.Sites.Add(site);
			}

			// Child agreements are found by a ParentAgreementId filter on the agreement id and only their
			// AgreementName is requested and kept, not a full object.
			foreach(var childAgreement in GetAgreementSubType(id,
				"ParentAgreementId", new List<string> { "AgreementName" },
				velriRenAPI.FindAgreements,
				agreementFindResult => agreementFindResult.AgreementName))
			{
				agreementDetail.ChildAgreements.Add(childAgreement);
			}


			return agreementDetail;
		}

		/// <summary>
		/// Checks the agreement has the requested sub type item and returns the result.
		/// If the item could not be found null is returned. The function assumes the return
		/// only contains matching values. (No additional filtering is done on the response.)
		/// </summary>
		/// <typeparam name="VelriRenObject">The object of the requested type.</typeparam>
		/// <param name="agreementId">The id of the agreement.</param>
		/// <param name="findAgreements">A function that will find the specified items.</param>
		/// <param name="getAgreement">A function that will return the specified agreement.</param>
		/// <returns>The result of the request.</returns>
		private IEnumerable<VelriRenObject> GetAgreementSubType<VelriRenObject, VelriRenFindResult>(int agreementId,
			System.Func<string, string, int?, int?, bool?, List<string>, IEnumerable<VelriRenFindResult>> findAgreements,
			System.Func<VelriRenFindResult, VelriRenObject> getAgreement)
		{
			// Sub items are matched on AgreementId and only their Id is requested, since each is
			// then fetched in full.
			return GetAgreementSubType(agreementId, "AgreementId", new List<string> { "Id" }, findAgreements, getAgreement);
		}

		/// <summary>
		/// Checks the agreement has the requested sub type item and returns the result.
		/// If the item could not be found null is returned. The function assumes the return
		/// only contains matching values. (No additional filtering is done on the response.)
		/// </summary>
		/// <typeparam name="VelriRenObject">The object of the requested type.</typeparam>
		/// <typeparam name="VelriRenFindResult">The API find result to request.</typeparam>
		/// <param name="agreementId">The id of the agreement.</param>
		/// <param name="identifierFilterColumnName">The field name for the agreement id.</param>
		/// <param name="findAgreements">A function that will find the specified items.</param>
		/// <param name="getAgreement">A function that will return the specified agreement.</param>
		/// <returns>The result of the request.</returns>
		private IEnumerable<VelriRenObject> GetAgreementSubType<VelriRenObject, VelriRenFindResult>(int agreementId, string identifierFilterColumnName, List<string> returnFields,
			System.Func<string, string, int?, int?, bool?, List<string>, IEnumerable<VelriRenFindResult>> findAgreements,
			System.Func<VelriRenFindResult, VelriRenObject> getAgreement)
		{
			// Builds a filter such as "AgreementId=42"; the id is an integer, so no quoting is
			// needed.
			var condition = $"{identifierFilterColumnName}={agreementId}";

			// Order, limit, skip and open flag are passed as null, so every matching item is
			// returned.
			foreach(var result in findAgreements(condition, null, null, null, null, returnFields))
			{
				VelriRenObject additional = getAgreement(result);
				// Null results are skipped, so an item that cannot be fetched leaves no entry
				// instead of a null one.
				if(additional != null)
				{
					yield return additional;
				}
			}
		}

		#endregion


		/// <summary>
		/// Names the field the base class uses for last updated filtering; agreements use
		/// LastUpdate rather than LastUpdated.
		/// </summary>
		protected override string GetLastUpdatedField()
		{
			return "LastUpdate";
		}
	}
}
