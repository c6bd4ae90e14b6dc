/*
 * Reads and writes customer (sales ledger) data in a Sage 50 workspace through SDO record objects.
 * Each lookup builds its own record object, sets a key field such as ACCOUNT_REF, calls Find and
 * reads fields back; most lookups catch exceptions and return a default instead.
 * GetAccountReference resolves the reference for an incoming customer in stages: the supplied
 * reference, then the Truth mapping by Id, then matching existing accounts on configured fields,
 * then generating an unused reference and recording it. CreateCustomerDeliveryAddress probes
 * numbered delivery references to find the existing addresses, then edits a matching one or adds a
 * new one. The Set...Details methods only fill a Fields set, and the caller saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SDO = SageDataObject120;
using WeltaFen.Objects;
using WeltaFen.Sage50.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;

namespace WeltaFen.Sage50.Helpers
{
	/// <summary>
	/// Holds no state. Every method creates its SDO objects from the workspace passed in, so calls
	/// do not share cursors or records.
	/// </summary>
	public static class CustomerHelper
	{
		/// <summary>
		/// Finds the sales record by ACCOUNT_REF, then loads a Customer object from the reference
		/// read back from that record. sageCustomer is assigned in every case, as an unloaded
		/// customer when nothing is found, so callers must check the return value before using its
		/// data.
		/// </summary>
		public static bool FindCustomer(SDO.WorkSpace ws, string accountReference, out SDO.Customer sageCustomer)
		{
			SDO.SalesRecord salesRecord = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
			FieldHelper.SetField(salesRecord.Fields, "ACCOUNT_REF", accountReference);
			bool found = salesRecord.Find(false);

			sageCustomer = (SDO.Customer)ws.CreateCustomer();
			if (found)
			{
				// The reference is read back from the found record and passed as an object by ref,
				// because that is the parameter type Load takes here.
				object oAccountRef = FieldHelper.GetString(salesRecord.Fields, "ACCOUNT_REF");
				sageCustomer.Load(ref oAccountRef);
			}	//	if (found)

			return found;
		}

		/// <summary>
		/// Sales ledger form of GetDefaultTaxCode. The purchase form below reads the supplier
		/// record instead.
		/// </summary>
		public static int? GetSalesDefaultTaxCode(SDO.WorkSpace ws, string accRef)
		{
			return GetDefaultTaxCode(ws, accRef, true);
		}

		public static int? GetPurchaseDefaultTaxCode(SDO.WorkSpace ws, string accRef)
		{
			return GetDefaultTaxCode(ws, accRef, false);
		}

		/// <summary>
		/// Returns the account's DEF_TAX_CODE only when the account exists and its
		/// OVERRIDE_PRODUCT_TAX byte is 1. isSales chooses between SalesRecord and PurchaseRecord.
		/// A missing account, a flag other than 1 and an exception from any SDO call all give null,
		/// so callers cannot tell these cases apart.
		/// </summary>
		public static int? GetDefaultTaxCode(SDO.WorkSpace ws, string accRef, bool isSales)
		{
			int? taxCode = null;

			try
			{
				if (isSales)
				{
					SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
					FieldHelper.SetField(sr.Fields, "ACCOUNT_REF", accRef);

					// The && short-circuits, so the flag and the code are read only from a record
					// that Find positioned on.
					if (sr.Find(false) && FieldHelper.GetByte(sr.Fields, "OVERRIDE_PRODUCT_TAX") == 1)
						taxCode = FieldHelper.GetInt(sr.Fields, "DEF_TAX_CODE");
				}
				else
				{
					SDO.PurchaseRecord pr = (SDO.PurchaseRecord)ws.CreateObject("PurchaseRecord");
					FieldHelper.SetField(pr.Fields, "ACCOUNT_REF", accRef);
					if (pr.Find(false) && FieldHelper.GetByte(pr.Fields, "OVERRIDE_PRODUCT_TAX") == 1)
						taxCode = FieldHelper.GetInt(pr.Fields, "DEF_TAX_CODE");
				}
			}
			catch { }

			return taxCode;
		}

		/// <summary>
		/// Unlike GetSalesDefaultTaxCode, this ignores OVERRIDE_PRODUCT_TAX and returns
		/// DEF_TAX_CODE whenever the sales account exists. It returns null when the account is not
		/// found or on an exception.
		/// </summary>
		public static int? GetTaxCode(SDO.WorkSpace ws, string accRef)
		{
			int? taxCode = null;

			try
			{
				SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
				FieldHelper.SetField(sr.Fields, "ACCOUNT_REF", accRef);

				if (sr.Find(false))
					taxCode = FieldHelper.GetInt(sr.Fields, "DEF_TAX_CODE");
			}
			catch { }

			return taxCode;
		}

		public static string GetSalesDefaultNominalCode(SDO.WorkSpace ws, string accRef)
		{
			return GetDefaultNominalCode(ws, accRef, true);
		}

		public static string GetPurchaseDefaultNominalCode(SDO.WorkSpace ws, string accRef)
		{
			return GetDefaultNominalCode(ws, accRef, false);
		}

		/// <summary>
		/// Same shape as GetDefaultTaxCode, but it tests OVERRIDE_PRODUCT_NOMINAL and reads
		/// DEF_NOM_CODE. It returns an empty string rather than null when there is no override, no
		/// account or an error.
		/// </summary>
		private static string GetDefaultNominalCode(SDO.WorkSpace ws, string accRef, bool isSales)
		{
			string nominalCode = string.Empty;

			try
			{
				if (isSales)
				{
					SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
					FieldHelper.SetField(sr.Fields, "ACCOUNT_REF", accRef);

					if (sr.Find(false) && FieldHelper.GetByte(sr.Fields, "OVERRIDE_PRODUCT_NOMINAL") == 1)
						nominalCode = FieldHelper.GetString(sr.Fields, "DEF_NOM_CODE");
				}
				else
				{
					SDO.PurchaseRecord pr = (SDO.PurchaseRecord)ws.CreateObject("PurchaseRecord");
					FieldHelper.SetField(pr.Fields, "ACCOUNT_REF", accRef);

					if (pr.Find(false) && FieldHelper.GetByte(pr.Fields, "OVERRIDE_PRODUCT_NOMINAL") == 1)
						nominalCode = FieldHelper.GetString(pr.Fields, "DEF_NOM_CODE");
				}
			}
			catch (Exception) { }

			return nominalCode;
		}

		/// <summary>
		/// True only when a country code record with this code is found. Errors count as not found.
		/// </summary>
		public static bool CountryExists(SDO.WorkSpace ws, string countryCode)
		{
			bool found = false;

			try
			{
				SDO.CountryCodeRecord ccr = (SDO.CountryCodeRecord)ws.CreateObject("CountryCodeRecord");
				FieldHelper.SetField(ccr.Fields, "COUNTRY_CODE", countryCode);

				found = ccr.Find(false);
			}
			catch { }

			return found;
		}

		/// <summary>
		/// True only when the country record exists and its EU_MEMBER value is 1. Unknown codes and
		/// errors give false.
		/// </summary>
		public static bool IsEuCountry(SDO.WorkSpace ws, string countryCode)
		{
			bool isEu = false;

			try
			{
				SDO.CountryCodeRecord ccr = (SDO.CountryCodeRecord)ws.CreateObject("CountryCodeRecord");
				FieldHelper.SetField(ccr.Fields, "COUNTRY_CODE", countryCode);

				if (ccr.Find(false))
					isEu = FieldHelper.GetInt(ccr.Fields, "EU_MEMBER") == 1;
			}
			catch { }

			return isEu;
		}

		/// <summary>
		/// Compares the code with the company setup COUNTRY_CODE using string.Equals, which is
		/// ordinal and case-sensitive. It starts as true, so a failure while reading the setup
		/// treats the country as the base country.
		/// </summary>
		public static bool IsBaseCountry(SDO.WorkSpace ws, string countryCode)
		{
			bool isBase = true;

			try
			{
				isBase = string.Equals(GeneralHelper.GetSetupValue(ws, "COUNTRY_CODE"), countryCode);
			}
			catch { }

			return isBase;
		}

		/// <summary>
		/// Starts from the base currency and replaces it with the account's CURRENCY when the
		/// account is found. The GetBaseCurrency call is outside the try, so an exception there
		/// reaches the caller; errors inside the try fall back to the base currency.
		/// </summary>
		public static int GetCurrency(SDO.WorkSpace ws, string AccountRef)
		{
			int mainCurrency = CurrencyHelper.GetBaseCurrency(ws);
			try
			{
				SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
				FieldHelper.SetField(sr.Fields, "ACCOUNT_REF", AccountRef);

				if (sr.Find(false))
					mainCurrency = FieldHelper.GetInt(sr.Fields, "CURRENCY");

				return mainCurrency;
			}
			catch (Exception)
			{
				return mainCurrency;
			}
		}

		/// <summary>
		/// The department is returned as a string and defaults to "0" when the account is not found
		/// or the lookup throws.
		/// </summary>
		public static string GetDepartment(SDO.WorkSpace ws, string accountRef)
		{
			string dept = "0";
			try
			{
				SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
				FieldHelper.SetField(sr.Fields, "ACCOUNT_REF", accountRef);

				if (sr.Find(false))
					dept = FieldHelper.GetString(sr.Fields, "DEPT_NUMBER");
			}
			catch (Exception) { }

			return dept;
		}

		/// <summary>
		/// Each stage runs only while AccRef is still empty: the supplied reference, then the Truth
		/// mapping for customer.Id under the profile, then field matching, then generation if it is
		/// enabled. If every stage fails or is skipped, the result is whatever the last stage left,
		/// which can be null or empty.
		/// </summary>
		public static string GetAccountReference(SDO.WorkSpace ws, Customer customer, string profile, List<MatchFieldsEnum> matchFields, bool matchCurrency, CurrencyCollection currencies, ReferenceGenerationSettings accountReferenceGenerationSettings, ILog log)
		{
			string AccRef = customer.AccountReference;

			// The length check runs before any lookup, so an over-long supplied reference fails
			// the import outright instead of falling through to matching or generation.
			if (!string.IsNullOrEmpty(AccRef) && AccRef.Length > Global.AccountReferenceLength)
			{
				throw new Exception(System.String.Format("Unable to import customer - account reference is too long: Id {0}", customer.Id));
			}

			//	Attempt to get the account reference from my mapping
			if (System.String.IsNullOrEmpty(AccRef) && !string.IsNullOrEmpty(customer.Id))
				AccRef = Quaberia.Core.RunTime.Truth.GetInternalId(customer, customer.Id, profile);

			// Match account on the minimal fields specified
			if (System.String.IsNullOrEmpty(AccRef) && matchFields.Count > 0)
			{
				// Matching failures, such as an unknown currency code or missing match values from
				// ValidateMatchFields, become a warning on customer.Errors and in the log. AccRef
				// stays empty, so generation can still run.
				try
				{
					int? matchCurrencyId = null;

					// Matching is limited to one currency only when this option is on, the
					// customer gives a currency code and a collection is supplied. Otherwise
					// matchCurrencyId stays null and CURRENCY is not compared.
					if (matchCurrency && !String.IsNullOrEmpty(customer.Currency) && currencies != null)
					{
						int iCurrencyCode;

						// Turns the customer's currency code into Sage's currency number. An
						// unknown code throws, and the catch below turns that into a warning, so
						// matching is skipped.
						if (!currencies.FindNumberByCode(customer.Currency, out iCurrencyCode))
						{
							throw new Exception(System.String.Format("Couldn't find a currency with code {0}", customer.Currency));
						}

						matchCurrencyId = iCurrencyCode;
					}

					AccRef = MatchAccount(ws, customer, matchFields, matchCurrencyId, log);
				}
				catch (Exception e)
				{
					customer.Errors.Add(new Error("Import Warning", e.Message));
					if (log != null)
					{
						log.Warning(e.Message);
					}
				}
			}

			// Does the customer exist with the required Account Code to be uploaded
			if (System.String.IsNullOrEmpty(AccRef) && accountReferenceGenerationSettings.AutoGenerateAccountReference)
			{
				// Chooses the text the generated reference is cut from, according to the
				// configured convention.
				string companyName = GetAccountReferenceConvention(customer, accountReferenceGenerationSettings.AccountReferenceConvention);

				// Throws when that text is blank. This call is outside the try above, so the
				// exception reaches the caller.
				AccRef = GenerateCustomerAccountRef(ws, companyName, accountReferenceGenerationSettings, customer.Id);

				// Records the generated reference against customer.Id under the profile, the same
				// key the GetInternalId lookup above reads. A reference found by matching is not
				// recorded here.
				if (!string.IsNullOrEmpty(customer.Id))
					Quaberia.Core.RunTime.Truth.InsertRecord(customer, AccRef, customer.Id, profile);
			}

			return AccRef;
		}

		/// <summary>
		///     Determine the part of the customer record we'll use to construct the Sage A/C from
		/// </summary>
		/// <param name="customer"></param>
		/// <param name="accountReferenceConvention"></param>
		/// <returns></returns>
		private static string GetAccountReferenceConvention(Customer customer, GenerateAccountReferenceConventionTypeEnum accountReferenceConvention)
		{
			// The company-first conventions use CompanyName only when it differs from the invoice
			// contact's FullName. For example, CompanyName "Jo Smith" equal to FullName "Jo Smith"
			// under CompanyOtherwiseSurnameFullname gives "Smith Jo".
			string prefix = string.Empty;
			string contactName = customer.CustomerInvoiceAddress.FullName;

			switch (accountReferenceConvention)
			{
				case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseFullname:
					prefix = customer.GetCompanyName();
					break;

				case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseForenameSurname:
					if (!string.IsNullOrEmpty(customer.CompanyName) && customer.CompanyName != contactName)
					{
						prefix = customer.CompanyName;
					}
					else
					{
						// String.Join treats null parts as empty, so a missing surname gives "Jo "
						// and a missing whole name gives " ". The whitespace check below catches
						// the second case.
						prefix = String.Join(" ", customer.CustomerInvoiceAddress.Forename,
							customer.CustomerInvoiceAddress.Surname);
					}
					break;

				case GenerateAccountReferenceConventionTypeEnum.CompanyOtherwiseSurnameFullname:
					if (!string.IsNullOrEmpty(customer.CompanyName) && customer.CompanyName != contactName)
					{
						prefix = customer.CompanyName;
					}
					else
					{
						prefix = String.Join(" ", customer.CustomerInvoiceAddress.Surname,
							customer.CustomerInvoiceAddress.Forename);
					}
					break;

				case GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
					prefix = String.Join(" ", customer.CustomerInvoiceAddress.Forename, customer.CustomerInvoiceAddress.Surname);
					break;

				case GenerateAccountReferenceConventionTypeEnum.SurnameForename:
					prefix = String.Join(" ", customer.CustomerInvoiceAddress.Surname, customer.CustomerInvoiceAddress.Forename);
					break;
			}

			//	Final fallback, we have to build an account reference, rather than throw an error
			if (string.IsNullOrWhiteSpace(prefix))
			{
				// A convention value with no case above also leaves prefix empty and ends up here.
				prefix = customer.GetCompanyName();
			}

			return prefix;
		}

		/// <summary>
		/// Throws when any configured match field has no value on the customer, naming every
		/// missing field in one message. The list only collects names for that message; matchFields
		/// itself is not changed.
		/// </summary>
		private static void ValidateMatchFields(List<MatchFieldsEnum> matchFields, Customer customer)
		{
			List<string> toRemove = new List<string>();

			foreach (MatchFieldsEnum matchField in matchFields)
			{
				string matchKeyValue = GetMatchValue(customer, matchField);

				if (string.IsNullOrEmpty(matchKeyValue))
					toRemove.Add(matchField.ToString());
			}

			if (toRemove.Count > 0)
			{
				string toRemoveString = string.Join(", ", toRemove);

				// The count only decides between the singular and the plural wording of the same
				// message.
				if (toRemove.Count == 1)
				{
					string toThrow = string.Format(
						"Matching skipped for customer with Id {0} as the match field {1} was not provided in the XML for this customer record.",
					   customer.Id, toRemoveString);

					toRemove.Clear();
					toRemove = null;

					throw new Exception(toThrow);
				}
				else
				{
					string toThrow = string.Format(
						"Matching skipped for customer with Id {0} as the match fields {1} were not provided in the XML for this customer record.",
					   customer.Id, toRemoveString);

					toRemove.Clear();
					toRemove = null;

					throw new Exception(toThrow);
				}
			}
		}

		/// <summary>
		/// Needs a non-empty matchFields, because it reads matchFields[0]; GetAccountReference
		/// checks Count before calling. It seeks SalesData on the first field's padded value, then
		/// walks every record with that value until one passes the full check. It returns an empty
		/// string when none passes.
		/// </summary>
		private static string MatchAccount(SDO.WorkSpace ws, Customer customer, List<MatchFieldsEnum> matchFields, int? matchCurrencyId, ILog log)
		{
			string accountRef = string.Empty;
			ValidateMatchFields(matchFields,customer);
			MatchFieldsEnum matchField = matchFields[0];

			// Acquire the value of the first match field into which we should pad trailing spaces.
			string matchKeyValue = GetMatchValue(customer, matchField);

			SDO.SalesData sd = (SDO.SalesData)ws.CreateObject("SalesData");

			// Check whether the value will fit into the match field (which are all required to be of the same length and type).
			object fieldName = matchField.ToString();
			// The Sage field object gives the stored width. That width is used both to reject
			// values that are too long and to pad the search value, for example "ab" in an 8-wide
			// field becomes "ab" followed by six spaces.
			SDO.Field sageField = sd.Fields.Item(ref fieldName);

			// A value longer than the field cannot equal any stored value, so the search is
			// skipped and an empty reference is returned.
			if (matchKeyValue.Length <= sageField.Length)
			{
				// Attempt to find by the first match field.
				bool found = sd.FindFirst(fieldName, matchKeyValue.PadRight(sageField.Length));

				if (found)
				{
					// The overload checks every match field again, the first one included, and
					// then the currency.
					accountRef = MatchAccount(sd, customer, matchFields, matchCurrencyId);

					// If the first record matched is not correct then still attempt to find one.
					if (string.IsNullOrEmpty(accountRef))
					{
						// FindNext runs first in the condition, so the loop ends when no further
						// record shares the value or once a match is found. The first record that
						// passes wins, so record order decides between duplicates.
						while (sd.FindNext(fieldName, matchKeyValue.PadRight(sageField.Length)) && string.IsNullOrEmpty(accountRef))
						{
							accountRef = MatchAccount(sd, customer, matchFields, matchCurrencyId);
						}
					}
				}
			}

			return accountRef;
		}

		/// <summary>
		/// Compares the current SalesData row with the customer using != on strings, which is exact
		/// and case-sensitive. Each Sage field is read by the enum member's name, so every
		/// MatchFieldsEnum member must be spelled like a SalesData field. The currency is compared
		/// only when an id was given. Returns ACCOUNT_REF, or an empty string.
		/// </summary>
		private static string MatchAccount(SDO.SalesData sd, Customer customer, List<MatchFieldsEnum> matchFields, int? matchCurrencyId)
		{
			string accountRef = string.Empty;
			// Does the match value match the remaining match fields?
			bool matched = true;

			foreach (MatchFieldsEnum matchField in matchFields)
			{
				string sageValue = FieldHelper.GetString(sd.Fields, matchField.ToString());
				string quaberiaValue = GetMatchValue(customer, matchField);

				if (sageValue != quaberiaValue)
				{
					matched = false;
					break;
				}
			}

			if (matched && matchCurrencyId.HasValue)
				matched = FieldHelper.GetInt(sd.Fields, "CURRENCY") == matchCurrencyId.Value;

			if (matched)
				accountRef = FieldHelper.GetString(sd.Fields, "ACCOUNT_REF");

			return accountRef;
		}

		/// <summary>
		///     Attempt to find the Account Reference for a customer given the specified match fields.
		/// </summary>
		/// <param name="ws">Sage WorkSpace object.</param>
		/// <param name="customer">Customer object for which the account is being matched.</param>
		/// <param name="matchFields">Fields that will be used to match the customer.</param>
		/// <returns>Account reference for the customer; empty if no customer could be found.</returns>
		private static string MatchAccountReference(SDO.WorkSpace ws, Customer customer, List<MatchFieldsEnum> matchFields)
		{
			// Unlike MatchAccount, each field is tried on its own. The first field whose value
			// finds any record wins, and no other field and no currency is checked.
			string accountRef = string.Empty;

			foreach (MatchFieldsEnum matchField in matchFields)
			{
				accountRef = MatchAccountReference(ws, matchField.ToString(), GetMatchValue(customer, matchField));

				if (!string.IsNullOrEmpty(accountRef))
				{
					break;
				}
			}

			return accountRef;
		}

		/// <summary>
		/// Returns the ACCOUNT_REF of the first SalesData record whose matchKey field equals the
		/// padded value. It returns an empty string when the value is too wide or nothing is found.
		/// </summary>
		private static string MatchAccountReference(SDO.WorkSpace ws, string matchKey, string matchValue)
		{
			string accountRef = string.Empty;

			SDO.SalesData sd = (SDO.SalesData)ws.CreateObject("SalesData");

			object fieldName = matchKey;
			SDO.Field sageField = sd.Fields.Item(ref fieldName);

			if (matchValue.Length <= sageField.Length)
			{
				if (sd.FindFirst(fieldName, matchValue.PadRight(sageField.Length)))
					accountRef = FieldHelper.GetString(sd.Fields, "ACCOUNT_REF");
			}

			return accountRef;
		}

		/// <summary>
		///     Return the match value from a customer object given a match field.
		/// </summary>
		/// <param name="customer"></param>
		/// <param name="matchField"></param>
		/// <returns></returns>
		private static string GetMatchValue(Customer customer, MatchFieldsEnum matchField)
		{
			// Enum values with no case return an empty string. The listed ones return the
			// customer's property as it stands, which may be null; only DUNS_NUMBER is turned into
			// an empty string. ValidateMatchFields treats null and empty the same, as missing.
			string matchValue = string.Empty;

			switch (matchField)
			{
				case MatchFieldsEnum.E_MAIL:
					// Placing this check here prevents breaking duplicate checking for existing customers with
					//  no root email set but a matched Primary Contact email
					matchValue = string.IsNullOrEmpty(customer.Email) ? customer.CustomerInvoiceAddress.Email : customer.Email;
					break;

				case MatchFieldsEnum.E_MAIL2:
					matchValue = customer.CustomerInvoiceAddress.Email2;
					break;
				case MatchFieldsEnum.E_MAIL3:
					matchValue = customer.CustomerInvoiceAddress.Email3;
					break;
				case MatchFieldsEnum.E_MAIL4:
					matchValue = customer.CustomerInvoiceAddress.Email4;
					break;
				case MatchFieldsEnum.E_MAIL5:
					matchValue = customer.CustomerInvoiceAddress.Email5;
					break;
				case MatchFieldsEnum.E_MAIL6:
					matchValue = customer.CustomerInvoiceAddress.Email6;
					break;

				case MatchFieldsEnum.NAME:
					matchValue = customer.GetCompanyName();
					break;

				case MatchFieldsEnum.ADDRESS_1:
					matchValue = customer.CustomerInvoiceAddress.Address1;
					break;

				// ADDRESS_5 holds the postcode, the same mapping SetContactDetails uses when
				// writing.
				case MatchFieldsEnum.ADDRESS_5:
					matchValue = customer.CustomerInvoiceAddress.Postcode;
					break;

				case MatchFieldsEnum.CONTACT_NAME:
					matchValue = customer.Name;
					break;

				case MatchFieldsEnum.DUNS_NUMBER:
					matchValue = customer.DUNSNumber != null ? customer.DUNSNumber : string.Empty;
					break;

				case MatchFieldsEnum.TELEPHONE:
					matchValue = customer.CustomerInvoiceAddress.Telephone;
					break;

				// TELEPHONE_2 holds the mobile number, as in SetContactDetails.
				case MatchFieldsEnum.TELEPHONE_2:
					matchValue = customer.CustomerInvoiceAddress.Mobile;
					break;
				case MatchFieldsEnum.TRADE_CONTACT:
					matchValue = customer.CustomerInvoiceAddress.TradeContact;
					break;

				case MatchFieldsEnum.ANALYSIS_1:
					matchValue = customer.Analysis1;
					break;

				case MatchFieldsEnum.ANALYSIS_2:
					matchValue = customer.Analysis2;
					break;

				case MatchFieldsEnum.ANALYSIS_3:
					matchValue = customer.Analysis3;
					break;

				case MatchFieldsEnum.ANALYSIS_4:
					matchValue = customer.Analysis4;
					break;

				case MatchFieldsEnum.ANALYSIS_5:
					matchValue = customer.Analysis5;
					break;

				case MatchFieldsEnum.ANALYSIS_6:
					matchValue = customer.Analysis6;
					break;
			}

			return matchValue;
		}

		/// <summary>
		/// Generates an account reference for a customer account with a default format of 4LettersNNNN where NNNN is a number that is increments to find an unused account reference.
		/// </summary>
		/// <param name="ws">Sage workspace object.</param>
		/// <param name="companyName">Company name as source for account reference prefix.</param>
		/// <param name="accountReferenceGenerationSettings">Settings for auto-generating account references.</param>
		/// <param name="customerId">Id of the customer for this import which may be empty.</param>
		/// <returns></returns>
		private static string GenerateCustomerAccountRef(SDO.WorkSpace ws, string companyName, ReferenceGenerationSettings accountReferenceGenerationSettings, string customerId)
		{
			//	First, let's clean up the account reference

			if(string.IsNullOrWhiteSpace(companyName))
			{
				throw new Exception(System.String.Format("Unable to import customer - No account reference was provided and no Company Name or Contact was present to auto generate the A/C from. Id {0}", customerId));
			}


			// Removes every match of the configured regex, then applies
			// GeneralHelper.CleanCompanyName. The result may be shorter than AlphabeticLength, and
			// the overload below handles that.
			companyName = accountReferenceGenerationSettings.Regex.Replace(companyName, "");
			companyName = GeneralHelper.CleanCompanyName(companyName);

			// The counter starts at 1, so the first candidate ends in 1 padded to the numeric
			// width, such as 0001 for four digits.
			return GenerateCustomerAccountRef(ws,companyName,
				accountReferenceGenerationSettings.AlphabeticLength,
				accountReferenceGenerationSettings.NumericLength,
				accountReferenceGenerationSettings.Mask,
				1);
		}

		/// <summary>
		/// Generates an account reference based on a company name with a given numeric and letter count.
		/// </summary>
		/// <param name="ws"></param>
		/// <param name="companyName"></param>
		/// <param name="alphabeticCount"></param>
		/// <param name="numericCount"></param>
		/// <param name="mask"></param>
		/// <param name="initialCounter"></param>
		/// <returns></returns>
		private static string GenerateCustomerAccountRef(SDO.WorkSpace ws, string companyName, int alphabeticCount, int numericCount, string mask, int initialCounter)
		{
			// Tries the prefix plus a zero-padded counter from initialCounter up to all nines,
			// shaped by the mask if one is set, and returns the first candidate no sales record
			// already uses, in upper case. When the range runs out, it calls itself with one more
			// digit and carries on counting from where it stopped.
			string accountReference = string.Empty;

			SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");

			string prefix;

			// A short name gives its unused letter places to digits. For example, "AB" with 4
			// letters and 4 digits gives prefix "AB" and 6 digits, so the first candidate is
			// "AB000001".
			if (companyName.Length < alphabeticCount)
			{
				prefix = companyName.Substring(0, companyName.Length);
				numericCount += (alphabeticCount - companyName.Length);
			}
			else
			{
				prefix = companyName.Substring(0, alphabeticCount);
			}

			int upperLimit = 1;

			if (numericCount > 0)
			{
				// The highest counter is a run of nines as long as the digit count, so 4 digits
				// gives 9999. With no digits the limit is 1, so the bare prefix is tried at most
				// once.
				upperLimit = Convert.ToInt32(new string('9', numericCount));
			}

			object fieldName = "ACCOUNT_REF";
			SDO.Field sageField = sr.Fields.Item(ref fieldName);
			int lastCounter = initialCounter;

			for (int i = initialCounter; i <= upperLimit; ++i)
			{
				lastCounter = i;
				string numeric = prefix;

				if (numericCount > 0)
				{
					// Zero-pads the counter to the digit count, so i = 7 with 4 digits gives
					// "0007".
					numeric = numeric + new string('0', numericCount - i.ToString().Length) + i.ToString();
				}

				if (!string.IsNullOrEmpty(mask))
				{
					// The mask reshapes the candidate before the lookup, so the masked text is
					// both what is checked and what is returned.
					numeric = numeric.FormatWithMask(mask, '?');
				}

				// The ACCOUNT_REF field object was fetched once before the loop. Setting its Value
				// changes the key that the next sr.Find searches for.
				sageField.Value = numeric;

				bool found = sr.Find(false);

				if (!found)
				{
					accountReference = numeric;
					break;
				}
			}

			// An empty result here means every counter up to the limit is already taken.
			if (accountReference.Length == 0)	//	Did we not find an account reference we could use?
			{
				int accountCodeCount = alphabeticCount + numericCount;

				// While the total length is below Global.AccountReferenceLength, one more digit is
				// added and the letters are kept. At the limit, one letter becomes one more digit.
				// For example, 4 letters and 4 digits at a limit of 8 continue with 3 letters, 5
				// digits and counter 10000. With no letters left at the limit, the result is
				// empty.
				if (alphabeticCount > 0 || accountCodeCount < Global.AccountReferenceLength)
				{
					if (accountCodeCount < Global.AccountReferenceLength)
					{
						accountReference = GenerateCustomerAccountRef(ws, companyName, alphabeticCount, numericCount + 1, mask, lastCounter + 1);
					}
					else
					{
						accountReference = GenerateCustomerAccountRef(ws, companyName, alphabeticCount - 1, numericCount + 1, mask, lastCounter + 1);
					}
				}
			}

			// An empty result stays empty after ToUpper.
			return accountReference.ToUpper();
		}

		/// <summary>
		///     Set bank details in a sage field set.
		/// </summary>
		/// <param name="fields"></param>
		/// <param name="bank"></param>
		public static void SetBankDetails(SDO.Fields fields, Bank bank)
		{
			// Only fills the fields and never saves them. Town, County and Postcode go to
			// BANK_ADDRESS_3 to 5, and OnlineReceipts goes to BACS.
			FieldHelper.SetField(fields, "BANK_NAME", bank.BankName);
			FieldHelper.SetField(fields, "BANK_ADDRESS_1", bank.Address1);
			FieldHelper.SetField(fields, "BANK_ADDRESS_2", bank.Address2);
			FieldHelper.SetField(fields, "BANK_ADDRESS_3", bank.Town);
			FieldHelper.SetField(fields, "BANK_ADDRESS_4", bank.County);
			FieldHelper.SetField(fields, "BANK_ADDRESS_5", bank.Postcode);
			FieldHelper.SetField(fields, "BANK_ACCOUNT_NAME", bank.AccountName);

			FieldHelper.SetField(fields, "BANK_SORT_CODE", bank.SortCode);

			FieldHelper.SetField(fields, "BANK_ACCOUNT_NUMBER", bank.AccountNumber);
			FieldHelper.SetField(fields, "BACS_REFERENCE", bank.BACSRef);
			FieldHelper.SetField(fields, "BANK_IBAN", bank.IBAN);
			FieldHelper.SetField(fields, "BANK_BICSWIFT", bank.BICSwift);
			FieldHelper.SetField(fields, "BANK_ROLL_NUMBER", bank.RollNumber);

			FieldHelper.SetField(fields, "BANK_ADDITIONAL_REF1", bank.AdditionalRef1);
			FieldHelper.SetField(fields, "BANK_ADDITIONAL_REF2", bank.AdditionalRef2);
			FieldHelper.SetField(fields, "BANK_ADDITIONAL_REF3", bank.AdditionalRef3);

			FieldHelper.SetField(fields, "BACS", bank.OnlineReceipts);
		}

		/// <summary>
		///     Set contact details in a sage field set.
		/// </summary>
		/// <param name="fields"></param>
		/// <param name="contact"></param>
		public static void SetContactDetails(SDO.Fields fields, Contact contact, int majorVersion)
		{
			// Only fills the fields; the caller saves the record. CONTACT_NAME takes the contact's
			// FullName.
			FieldHelper.SetField(fields, "CONTACT_NAME", contact.FullName);

			FieldHelper.SetField(fields, "ADDRESS_1", contact.Address1);
			FieldHelper.SetField(fields, "ADDRESS_2", contact.Address2);
			FieldHelper.SetField(fields, "ADDRESS_3", contact.Town);
			FieldHelper.SetField(fields, "ADDRESS_4", contact.County);
			FieldHelper.SetField(fields, "ADDRESS_5", contact.Postcode);

			// The contact's country name is converted to a code before it is stored.
			string countryCode = CountryHelper.NameToCode(contact.Country);

			FieldHelper.SetField(fields, "COUNTRY_CODE", countryCode);

			FieldHelper.SetField(fields, "FAX", contact.Fax);
			FieldHelper.SetField(fields, "TELEPHONE", contact.Telephone);
			FieldHelper.SetField(fields, "TELEPHONE_2", contact.Mobile);
			FieldHelper.SetField(fields, "E_MAIL", contact.Email);

			// E_MAIL2 and E_MAIL3 are written only when majorVersion is above 18, and E_MAIL4 to
			// E_MAIL6 only above 28. For lower versions those fields are left as they are.
			if (majorVersion > 18)
			{
				FieldHelper.SetField(fields, "E_MAIL2", contact.Email2);
				FieldHelper.SetField(fields, "E_MAIL3", contact.Email3);
			}
			if (majorVersion > 28)
			{
				FieldHelper.SetField(fields, "E_MAIL4", contact.Email4);
				FieldHelper.SetField(fields, "E_MAIL5", contact.Email5);
				FieldHelper.SetField(fields, "E_MAIL6", contact.Email6);
			}

		}

		/// <summary>
		///     Set delivery details in a sage field set.
		/// </summary>
		/// <param name="fields"></param>
		/// <param name="contact"></param>
		public static void SetDeliveryDetails(SDO.Fields fields, Contact contact)
		{
			// DEL_NAME takes the company and DEL_CONTACT_NAME the person. No country or email is
			// written, and nothing is saved.
			FieldHelper.SetField(fields, "DEL_NAME", contact.GetCompany());
			FieldHelper.SetField(fields, "DEL_CONTACT_NAME", contact.FullName);
			FieldHelper.SetField(fields, "DEL_ADDRESS_1", contact.Address1);
			FieldHelper.SetField(fields, "DEL_ADDRESS_2", contact.Address2);
			FieldHelper.SetField(fields, "DEL_ADDRESS_3", contact.Town);
			FieldHelper.SetField(fields, "DEL_ADDRESS_4", contact.County);
			FieldHelper.SetField(fields, "DEL_ADDRESS_5", contact.Postcode);
			FieldHelper.SetField(fields, "DEL_FAX", contact.Fax);
			FieldHelper.SetField(fields, "DEL_TELEPHONE", contact.Telephone);
		}
		/// <summary>
		/// Probes references made from the account plus a number, from 1 upward, and stops at 9999
		/// or after 100 misses in a row. The scan keeps the last ADDRESS_REF found, every
		/// description seen and the first non-default address matching the input. It then edits
		/// that address or adds a new one, refusing a description already in use, and saves with
		/// Update.
		/// </summary>
		public static void CreateCustomerDeliveryAddress(SDO.WorkSpace workspace, string accountReference, Contact deliveryAddress, List<DeliveryAddressMatchFieldsEnum> matchFields, ILog log)
		{
			SDO.SalesDeliveryRecord record = (SDO.SalesDeliveryRecord)workspace.CreateObject("SALESDELIVERYRECORD");

			// -1 means no matching address has been found yet.
			int foundAddressRef = -1;
			int lastAddressNumber = 1;
			int nextAddressRef = 0;
			int notFoundCounter = 0;
			// Gaps are tolerated until 100 misses come in a row. For example, with records at 1, 2
			// and 50, the 47 misses from 3 to 49 still reach 50, and misses from 51 to 150 end the
			// scan.
			const int maxNotFoundCounter = 100;
			List<string> seenDescriptions = new List<string>();

			object referenceFieldName = "REFERENCE";
			SDO.Field referenceField = record.Fields.Item(ref referenceFieldName);

			// Obtain the greatest address reference by trying to find references up to the limit L with a variability of V.
			// This is to reduce the number of database lookups an ideal maxNotFoundCounter would be L+V. We say 10,000 but
			// there is an absolute limit of 9999 additional addresses in Sage 50.
			for (; lastAddressNumber < 10000 && notFoundCounter < maxNotFoundCounter; ++lastAddressNumber)
			{
				referenceField.Value = CreateDeliveryAddressReference(accountReference, lastAddressNumber);

				if (record.Find(false))
				{
					notFoundCounter = 0;

					// After the scan this holds the ADDRESS_REF of the last record found, and a
					// new address takes the next number after it.
					nextAddressRef = FieldHelper.GetInt(record.Fields, "ADDRESS_REF");

					//keep track of the descriptions we've seen with the customer, so duplicates can be detected
					seenDescriptions.Add(FieldHelper.GetString(record.Fields, "DESCRIPTION"));

					// Default-type addresses are never matched, and only the first match is kept.
					if (foundAddressRef < 0 && FieldHelper.GetInt(record.Fields, "ADDRESS_TYPE") != (int)DeliveryAddressTypeEnum.Default && IsMatchingDeliveryAddress(record, deliveryAddress, matchFields))
					{
						foundAddressRef = nextAddressRef;
					}
				}
				else
				{
					notFoundCounter++;
				}
			}

			// The scan has moved the record past the match, so the reference is rebuilt from the
			// matched ADDRESS_REF and found again before editing.
			if (foundAddressRef >= 0)
			{
				//	Editing record found to be the same, let's just bind the same field as the data will be the same
				referenceField.Value = CreateDeliveryAddressReference(accountReference, foundAddressRef);
				record.Find(false);

				//accomodate descriptions that are supplied as blank
				string recordDescription = FieldHelper.GetString(record.Fields, "DESCRIPTION");
				// A blank incoming description takes the stored one, so the write below does not
				// blank it.
				if (string.IsNullOrEmpty(deliveryAddress.Description))
				{
					deliveryAddress.Description = recordDescription;
				}
				else if (deliveryAddress.Description != recordDescription)
				{
					// Renaming to a description another address already uses is refused.
					// List.Contains compares exactly, including case.
					if (seenDescriptions.Contains(deliveryAddress.Description))
					{
						log.Error($"Failed to import the delivery address for the customer {accountReference} with description '{deliveryAddress.Description}'. There is already another delivery address with the same description.");
						deliveryAddress.Errors.Add(new Error("Duplicate Description", "There is already another delivery address with the same description"));
						// Returning before Edit leaves the stored record unchanged, and the error
						// stays on the address.
						return;
					}
				}

				// Edit puts the found record into edit mode, so the field writes below change it
				// instead of making a new record.
				record.Edit();
			}
			else
			{
				if (string.IsNullOrEmpty(deliveryAddress.Description))
        {
					// For example, postcode "AB1 2CD" gives the description "Delivery Address [AB1
					// 2CD]".
					deliveryAddress.Description = "Delivery Address [" + deliveryAddress.Postcode + "]";
        }

				//Check Description isn't a duplicate of one already seen for this customer

				if (seenDescriptions.Any(d => d.Equals(deliveryAddress.Description, StringComparison.OrdinalIgnoreCase)))
				{
					// This duplicate check ignores case, so an existing "Home" also blocks "HOME".
					log.Error($"Failed to import the delivery address for the customer {accountReference} with description '{deliveryAddress.Description}'. There is already another delivery address with the same description.");
					deliveryAddress.Errors.Add(new Error("Duplicate Description", "There is already another delivery address with the same description"));
					return;
				}
				
				//	No such address reference found, let's add the address reference to use
				record.AddNew();

        // With no existing addresses nextAddressRef is still 0, so the first address is number 1.
        // For account "ACME01" its reference is "ACME01" followed by two spaces and "0001".
        int newAddressNumber = nextAddressRef + 1;
        
				FieldHelper.SetField(record.Fields, "REFERENCE", CreateDeliveryAddressReference(accountReference, newAddressNumber));
				FieldHelper.SetField(record.Fields, "ADDRESS_REF", newAddressNumber);
			}

			// These writes are shared by the edit path and the add path.
			FieldHelper.SetField(record.Fields, "ACCOUNT_REF", accountReference);
			FieldHelper.SetField(record.Fields, "DESCRIPTION", deliveryAddress.Description);
			// NAME uses the company when there is no full name, the same rule
			// IsMatchingDeliveryAddress applies to NAME.
			FieldHelper.SetField(record.Fields, "NAME", string.IsNullOrEmpty(deliveryAddress.FullName) ? deliveryAddress.GetCompany() : deliveryAddress.FullName);

			FieldHelper.SetField(record.Fields, "ADDRESS_1", deliveryAddress.Address1);
			FieldHelper.SetField(record.Fields, "ADDRESS_2", deliveryAddress.Address2);
			FieldHelper.SetField(record.Fields, "ADDRESS_3", deliveryAddress.Town);
			FieldHelper.SetField(record.Fields, "ADDRESS_4", deliveryAddress.County);
			FieldHelper.SetField(record.Fields, "ADDRESS_5", deliveryAddress.Postcode);

			string countryCode = CountryHelper.NameToCode(deliveryAddress.Country);

			FieldHelper.SetField(record.Fields, "COUNTRY_CODE", countryCode);
			FieldHelper.SetField(record.Fields, "TELEPHONE", deliveryAddress.Telephone);
			FieldHelper.SetField(record.Fields, "FAX", deliveryAddress.Fax);
			FieldHelper.SetField(record.Fields, "CONTACT_NAME", deliveryAddress.ContactName);
			FieldHelper.SetField(record.Fields, "EMAIL", deliveryAddress.Email);
			FieldHelper.SetField(record.Fields, "TAX_CODE", deliveryAddress.TaxCode);
			FieldHelper.SetField(record.Fields, "VAT_NUMBER", deliveryAddress.VatNumber);

			// Update saves the new record or the edited one.
			record.Update();
		}

		/// <summary>
		/// Pads the account reference with spaces to 8 characters and the number with zeros to 4
		/// digits, so "AB" and 12 give "AB" followed by six spaces and "0012".
		/// </summary>
		private static string CreateDeliveryAddressReference(string reference, int addressNumber)
		{
			string baseReference = reference.PadRight(8, ' ');   // the base reference is 8 characters
			string postAddressTag = addressNumber.ToString().PadLeft(4, '0');  // Sage 50 uses a 4 character post-pend, so should we...

			return $"{baseReference}{postAddressTag}";
		}

		/// <summary>
		///     Returns true if the delivery address record maps to the same values as the input address.
		/// </summary>
		/// <param name="sageDeliveryAddress"></param>
		/// <param name="quaberiaDeliveryAddress"></param>
		/// <returns></returns>
		private static bool IsMatchingDeliveryAddress(SDO.SalesDeliveryRecord sageDeliveryAddress, Contact quaberiaDeliveryAddress, List<DeliveryAddressMatchFieldsEnum> matchFields)
		{
			SDO.Fields fields = sageDeliveryAddress.Fields;

			// With no match fields, the description is compared (ignoring case) when one is
			// supplied, otherwise the postcode. With match fields, every listed field must match.
			// Each Sage value is read by the enum member's name, and an enum value with no case is
			// compared against null.
			if (matchFields == null || matchFields.Count == 0)
			{
				if (!string.IsNullOrEmpty(quaberiaDeliveryAddress.Description))
					return string.Equals(FieldHelper.GetString(fields, "DESCRIPTION"), quaberiaDeliveryAddress.Description, StringComparison.OrdinalIgnoreCase);

				// Default matching on just the Postcode for backwards compatibility...
				return string.Equals(FieldHelper.GetString(fields, "ADDRESS_5"), quaberiaDeliveryAddress.Postcode, StringComparison.OrdinalIgnoreCase);
			}

			foreach (DeliveryAddressMatchFieldsEnum matchField in matchFields)
			{
				string sageValue = FieldHelper.GetString(fields, matchField.ToString());
				string quaberiaValue = null;

				switch (matchField)
				{
					case DeliveryAddressMatchFieldsEnum.DESCRIPTION:
						quaberiaValue = quaberiaDeliveryAddress.Description;
						break;

					case DeliveryAddressMatchFieldsEnum.NAME:
						quaberiaValue = string.IsNullOrEmpty(quaberiaDeliveryAddress.FullName) ? quaberiaDeliveryAddress.GetCompany() : quaberiaDeliveryAddress.FullName;
						break;

					case DeliveryAddressMatchFieldsEnum.ADDRESS_1:
						quaberiaValue = quaberiaDeliveryAddress.Address1;
						break;

					case DeliveryAddressMatchFieldsEnum.ADDRESS_5:
						quaberiaValue = quaberiaDeliveryAddress.Postcode;
						break;

					case DeliveryAddressMatchFieldsEnum.CONTACT_NAME:
						quaberiaValue = quaberiaDeliveryAddress.ContactName;
						break;

					case DeliveryAddressMatchFieldsEnum.EMAIL:
						quaberiaValue = quaberiaDeliveryAddress.Email;
						break;

					case DeliveryAddressMatchFieldsEnum.TELEPHONE:
						quaberiaValue = quaberiaDeliveryAddress.Telephone;
						break;

					case DeliveryAddressMatchFieldsEnum.FAX:
						quaberiaValue = quaberiaDeliveryAddress.Fax;
						break;
				}

				// With OrdinalIgnoreCase, null equals only null, so a null input value never
				// matches a stored empty string.
				if (!string.Equals(sageValue, quaberiaValue, StringComparison.OrdinalIgnoreCase))
					return false;
			}

			return true;
		}

		/// <summary>
		/// True only for a non-null reference that a sales record has. A missing account or any
		/// exception gives false.
		/// </summary>
		public static bool IsValidSales(SDO.WorkSpace ws, string AccountRef)
		{
			try
			{
				if (AccountRef != null)
				{
					SDO.SalesRecord sr = (SDO.SalesRecord)ws.CreateObject("SalesRecord");
					FieldHelper.SetField(sr.Fields, "ACCOUNT_REF", AccountRef);

					if (sr.Find(false))
					{
						return true;
					}

				}

				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// A supplied reference is returned unchanged. Otherwise the Truth mapping for id is looked
		/// up, passing a new, empty Customer as the first argument. When both are blank, the blank
		/// input is returned.
		/// </summary>
		public static string GetAccountRefIfBlank(string accountReference, string id, string profile)
		{
			if (!string.IsNullOrEmpty(accountReference))
				return accountReference;

			// If we don't have an account reference from the input, try resolving the Quaberia ID via Truth
			if (!string.IsNullOrEmpty(id))
				accountReference = Quaberia.Core.RunTime.Truth.GetInternalId(new Customer(), id, profile);

			return accountReference;
		}

		/// <summary>
		/// Only null falls back to the setup SALES_NOMINAL value; an empty string is returned as it
		/// is.
		/// </summary>
		internal static string GetNominalCode(SDO.WorkSpace ws, string nominal)
		{
			if (nominal == null)
				nominal = GeneralHelper.GetSetupValue(ws, "SALES_NOMINAL");
				
				return nominal;
		}
	}
}
