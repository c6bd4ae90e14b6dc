/*
 * Creates and updates companies through the company SOAP API within the generic insert-or-update
 * pipeline of its base class. Existing companies are matched by CompanyIdentifier, or by a query
 * string passed to FindCompanies. Saving is a two-step sequence. First the default and billing
 * contacts are detached and the company is saved. Then the contacts go through a separate contact
 * helper, carrying the CompanyIdentifier returned by the save. On updates, incoming addresses are
 * matched to the stored company's addresses by site name so they keep their existing Ids.
 */
using DorteRen;
using System.Collections.Generic;
using System.Linq;
using Quaberia.VelriRen.Objects;
using Contact = Quaberia.VelriRen.Objects.Contact;
using Quaberia.Core.Interfaces;

namespace Quaberia.VelriRen.Helpers
{
	public class CompanySoapApiHelper : SearchableSoapApiHelper<CompanyApi, CompanyDetail, CompanyFindResult>
	{
		/// <summary>
		/// Saves the default and billing contacts after their company is saved. It is built once in
		/// the constructor with the same connection, log and truth store.
		/// </summary>
		private ContactSoapApiHelper _contactHelper;

		#region Constructors

		/// <summary>
		/// "company" becomes the data type name used in log, error and record identifier messages.
		/// </summary>
		public CompanySoapApiHelper(VelriRenIntegratorSDKConnection connection, ILog log, ITruth truth) : base(connection, log, truth, "company")
		{
			_contactHelper = new ContactSoapApiHelper(connection, log, truth);
		}

		#endregion Constructors

		#region GenericSoapApiHelper Overrides

		protected override CompanyApi InstantiateAndConnectToApi(VelriRenIntegratorSDKConnection sdkConnection)
		{
			return new CompanyApi(sdkConnection.VelriRenCredentials);
		}

		/// <summary>
		/// Create and update take the same path; CreateOrUpdateCompany decides from Company.Id
		/// whether to load the stored company.
		/// </summary>
		protected override CompanyDetail CreateVelriRenRecord(CompanyApi velrirenApi, CompanyDetail objectToCreate, int recordIndexInInputDocument)
		{
			return CreateOrUpdateCompany(velrirenApi, objectToCreate, recordIndexInInputDocument);
		}

		protected override CompanyDetail UpdateVelriRenRecord(CompanyApi velrirenApi, CompanyDetail objectToUpdate, int recordIndexInInputDocument)
		{
			return CreateOrUpdateCompany(velrirenApi, objectToUpdate, recordIndexInInputDocument);
		}


		/// <summary>
		/// Requests only Id, CompanyIdentifier and CompanyName, which are all that matching and
		/// ValidateExistingVelriRenRecord read from a find result.
		/// </summary>
		public override List<CompanyFindResult> GetMatches(CompanyApi velriRenAPI, string query)
		{
			var fieldsList = new List<string>();
			fieldsList.Add("Id");
			fieldsList.Add("CompanyIdentifier");
			fieldsList.Add("CompanyName");

			return velriRenAPI.FindCompanies(query, string.Empty, default, default, fieldsList);
		}

		public override int GetIdFromFindResult(CompanyFindResult findResult)
		{
			return findResult.Id;
		}

		/// <summary>
		/// Prefers the company name, then the identifier, then the account number, skipping blank
		/// values. Otherwise it falls back to the base wording by Id, ExternalId or input position.
		/// </summary>
		public override string GetFriendlyRecordIdentifier(CompanyDetail processedRecord, int recordIndex)
		{
			if (processedRecord != null)
			{
				if (!string.IsNullOrWhiteSpace(processedRecord.CompanyName))
				{
					return $"company with Name [{processedRecord.CompanyName}]";
				}
				else if (!string.IsNullOrWhiteSpace(processedRecord.CompanyIdentifier))
				{
					return $"company with Identifier [{processedRecord.CompanyIdentifier}]";
				}
				else if (!string.IsNullOrWhiteSpace(processedRecord.AccountNumber))
				{
					return $"company with Account Number [{processedRecord.AccountNumber}]";
				}
			}

			return base.GetFriendlyRecordIdentifier(processedRecord, recordIndex);
		}

		#endregion GenericSoapApiHelper Overrides

		#region Private and Protected Methods

		/// <summary>
		/// Zeroes the Id and CompanyId of every address and of the default address, so each is sent
		/// as new and unattached. It never rejects a record.
		/// </summary>
		protected override bool ValidateNewVelriRenRecord(ref CompanyDetail objectToValidate, int recordIndexInInputDocument)
		{
			bool validationSuccess = true;

			if (objectToValidate.Addresses != null)
			{
				foreach (var address in objectToValidate.Addresses)
				{
					address.Id = 0;
					address.CompanyId = 0;
				}
			}

			if (objectToValidate.DefaultAddress != null)
			{
				objectToValidate.DefaultAddress.Id = 0;
				objectToValidate.DefaultAddress.CompanyId = 0;
			}

			return validationSuccess;
		}

		/// <summary>
		/// An incoming identifier that differs from the stored one adds a message and fails
		/// validation. A null identifier is filled in from the match. An empty string counts as
		/// different, so "" against "ACME" fails. A null name is likewise taken from the match.
		/// </summary>
		protected override bool ValidateExistingVelriRenRecord(CompanyFindResult findResult, ref CompanyDetail objectToValidate, int recordIndexInInputDocument)
		{
			bool validationSuccess = true;

			if (objectToValidate.CompanyIdentifier != null && objectToValidate.CompanyIdentifier != findResult.CompanyIdentifier)
			{
				objectToValidate.Messages.Add($"You cannot change an existing Company's Identifier via the VelriRen SOAP API. The Company with Id [{findResult.Id}] already has the Identifier [{findResult.CompanyIdentifier}]");
				validationSuccess = false;
			}
			else if (objectToValidate.CompanyIdentifier == null)
			{
				objectToValidate.CompanyIdentifier = findResult.CompanyIdentifier;
			}

			// This makes more sense as an error, however we are deliberately trying to maintain support for the old (now deprecated) output document
			if (objectToValidate.CompanyName == null)
			{
				objectToValidate.CompanyName = findResult.CompanyName;
			}

			return validationSuccess;
		}

		/// <summary>
		/// Returns the Id of the first address whose SiteName equals siteName exactly, case
		/// included. It returns null when the name is blank, the list is null or nothing matches.
		/// </summary>
		private int? GetAddressIdFromSiteName(List<CompanyAddress> addresses, string siteName)
		{
			int? addressId = null;

			if (!string.IsNullOrWhiteSpace(siteName) && addresses != null)
			{
				IEnumerable<CompanyAddress> matches = addresses.Where(t => t.SiteName == siteName);

				if (matches != null)
				{
					foreach (CompanyAddress address in matches)
					{
						addressId = address.Id;
						break;
					}
				}
			}

			return addressId;
		}

		/// <summary>
		/// The stored company is fetched only when Company.Id is non-zero; otherwise addresses are
		/// sent exactly as given.
		/// </summary>
		private CompanyDetail CreateOrUpdateCompany(CompanyApi velrirenApi, CompanyDetail objectToCreate, int recordIndexInInputDocument)
		{
			#region CompanyAddressTypes
			// With the exception of Shipping and Item Sales Tax addresses, if a default site is defined when creating the company VelriRen will assign all addresses as default as it's required exactly one of the following address exist at the site:
			// 1. Mailing
			// 2. Primary
			// 3. Remit To
			// Unfortunately VelriRen does not support specifying exactly what address has any of these types so VelriRen will assign it to the first of these addresses it gets to when importing the company or the last address if these types don't exist
			// As all AddressTypes will be true for the first address if one of the above types is not specified, VelriRen will assign all of these types to this address, which while not an error, can have unintended consequences so it is left to the user to fix this after import
			// If any of the above types are defined, it will be assigned and no others will be. All defines are valid for this rules and not just the first matching.
			#endregion

			// store default contacts for update later
			CompanyDetail returnCompanyDetail = new CompanyDetail();
			Contact defaultContact = objectToCreate.DefaultContact;
			Contact defaultBillingContact = objectToCreate.DefaultBillingContact;

			// The contacts are removed from the input and saved separately below, once the company
			// call has returned its CompanyIdentifier.
			objectToCreate.DefaultContact = null;
			objectToCreate.DefaultBillingContact = null;
			Company existingCompany = null;

			if (objectToCreate.Company.Id != 0)
			{
				existingCompany = velrirenApi.GetCompany(objectToCreate.Company.Id);
			}

			if (existingCompany != null)
			{
				if (objectToCreate.Addresses != null) // Attempt to update addresses if the id is not set and a sitename was supplied
				{
					foreach (CompanyAddress address in objectToCreate.Addresses)
					{
						address.CompanyId = objectToCreate.Id;
						int? foundMatch = GetAddressIdFromSiteName(existingCompany.Addresses, address.SiteName);
						// An address with no site-name match gets Id 0. For example, a site "Main"
						// found on the stored company keeps that address's Id, while an unknown
						// site is sent as a new address.
						address.Id = foundMatch != null ? (int)foundMatch : 0;
					}
				}

				if (objectToCreate.DefaultAddress != null)
				{
					objectToCreate.DefaultAddress.CompanyId = objectToCreate.Id;
					int? foundMatch = GetAddressIdFromSiteName(existingCompany.Addresses, objectToCreate.DefaultAddress.SiteName);
					objectToCreate.DefaultAddress.Id = foundMatch != null ? (int)foundMatch : 0;
				}
			}

			Company company = velrirenApi.AddOrUpdateCompany(objectToCreate.Company);

			// Add the companyIdentifier to the returned primary contact and insert
			if (defaultContact != null)
			{
				defaultContact.CompanyIdentifier = company.CompanyIdentifier;
				// Contacts go through the contact helper's full insert-or-update pipeline with the
				// same truth profile and record index 0, so they are matched and recorded in the
				// truth store like input records.
				returnCompanyDetail.DefaultContact = this._contactHelper.InsertOrUpdateVelriRenObject(_truthProfileId, defaultContact, 0);
			}

			// Add the companyIdentifier to the returned billing contact and insert
			if (defaultBillingContact != null)
			{
				defaultBillingContact.CompanyIdentifier = company.CompanyIdentifier;
				returnCompanyDetail.DefaultBillingContact = this._contactHelper.InsertOrUpdateVelriRenObject(_truthProfileId, defaultBillingContact, 0);
			}

			// The result is a new detail holding only the saved company and any saved contacts,
			// not the input detail.
			returnCompanyDetail.Company = company;

			return returnCompanyDetail;
		}

		#endregion Private and Protected Methods

		#region SearchableSoapApiHelper Overrides

		protected override List<CompanyFindResult> LookupExistingVelriRenObject(CompanyApi velriRenApi, CompanyDetail velriRenObject, int recordIndexInInputDocument)
		{
			// Single quotes are doubled, so identifier AB'C becomes the query CompanyIdentifier =
			// 'AB''C'. A null identifier yields an empty quoted value.
			return GetMatches(velriRenApi, $"CompanyIdentifier = '{velriRenObject.CompanyIdentifier?.Replace("'", "''")}'");
		}

		#endregion
	}
}
