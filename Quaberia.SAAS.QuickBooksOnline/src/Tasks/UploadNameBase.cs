/*
 * Shared import logic for QuickBooks name entities such as customers, used by tasks whose type
 * derives from NameBase. The MatchFields setting drives the query that finds an existing record.
 * PreValidateData applies length, colon and email rules to the name fields. The account, currency
 * and term helpers are protected so subclasses can resolve references between Initialise and
 * Deinitialise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Intuit.Ipp.Data;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.QuickBooksOnline.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Tasks
{
	public abstract class UploadNameBase<T> : BaseUploadTask<T>, ITaskDeserializationCallback where T : NameBase, IEntity, new()
	{
		/// <summary>
		/// The constructor seeds this with DisplayName, and OnXmlDeserialization adjusts it after
		/// settings are loaded.
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Match Records On")]
		[Description(
			"Select the fields to use when matching customers/vendors in Quickbooks. Used when an Id and ExternalId are not provided in the input file.")]
		[TypeConverter(typeof(MatchFieldsListTypeConverter))]
		public List<MatchFieldsEnum> MatchFields { get; set; }

		protected LookupHelper<Account> AccountLookupHelper { get; private set; }
		protected LookupHelper<Currency> CurrencyLookupHelper { get; private set; }
		protected LookupHelper<Term> TermLookupHelper { get; private set; }

		public UploadNameBase(string dataType) : base(dataType)
		{
			MatchFields = new List<MatchFieldsEnum>
				{MatchFieldsEnum.DisplayName};
		}

		/// <summary>
		/// Remove deletes only the first DisplayName. If loading appends saved values after the
		/// constructor default, a saved [DisplayName] becomes [DisplayName, DisplayName] and then
		/// [DisplayName], while a saved list without it ends up without the default.
		/// </summary>
		public void OnXmlDeserialization()
		{
			MatchFields.Remove(MatchFieldsEnum.DisplayName);
		}

		#region MODULE LIFECYCLE METHODS

		/// <summary>
		/// Called when the module should prepare itself before doing any work.  This is
		/// useful for opening connections or files that will be used during the life of
		/// the task.
		/// </summary>
		protected override void Initialise()
		{
			AccountLookupHelper = new LookupHelper<Account>(Context);
			CurrencyLookupHelper = new LookupHelper<Currency>(Context);
			TermLookupHelper = new LookupHelper<Term>(Context);
		}

		/// <summary>
		/// Called when the module reaches the end of its life and is about to be destroyed.
		/// Useful for closing open files or connections that were opened in the Initialise
		/// method.
		/// </summary>
		protected override void Deinitialise()
		{
			AccountLookupHelper = null;
			CurrencyLookupHelper = null;
			TermLookupHelper = null;
		}

		#endregion

		protected override ValidationResult PreValidateData(T record)
		{
			var validationResult = base.PreValidateData(record);

			// DisplayName is the only field required to be non-empty. The ValidationResult values
			// are combined with +, so every failing check adds to the same result.
			validationResult += record.DisplayName.CheckNotEmpty("DisplayName") + record.DisplayName.CheckLength("DisplayName", 100);

			// https://developer.intuit.com/docs/api/accounting/customer
			validationResult += record.Title.CheckCharacters("Title", ":") + record.Title.CheckLength("Title", 15);
			validationResult += record.GivenName.CheckCharacters("GivenName", ":") + record.GivenName.CheckLength("GivenName", 25);
			validationResult += record.MiddleName.CheckCharacters("MiddleName", ":") + record.MiddleName.CheckLength("MiddleName", 25);
			validationResult += record.FamilyName.CheckCharacters("FamilyName", ":") + record.FamilyName.CheckLength("FamilyName", 25);
			validationResult += record.Suffix.CheckLength("Suffix", 10);
			validationResult += record.CompanyName.CheckLength("CompanyName", 50);
			validationResult += record.PrintOnCheckName.CheckCharacters("PrintOnCheckName", ":") + record.PrintOnCheckName.CheckLength("PrintOnCheckName", 110);

			// The email check runs only when an address is present and needs both characters
			// somewhere. "a@b" fails for lack of a dot, and "a.b" fails for lack of an at sign.
			if (record.PrimaryEmailAddr != null && record.PrimaryEmailAddr.Address != null &&
			    (!record.PrimaryEmailAddr.Address.Contains("@") || !record.PrimaryEmailAddr.Address.Contains(".")))
			{
				validationResult.Success = false;
				validationResult.Messages.Add("PrimaryEmailAddr must contain an at sign, \"@\" and dot, \".\".");
			}

			return validationResult;
		}

		protected override string GetMatchQuery(T record)
		{
			// The extension method builds the query from the configured fields, so an empty
			// MatchFields list reaches it unchanged.
			return record.GetMatchQuery(MatchFields);
		}

		protected override string GetFriendlyRecordIdentifier(Record<T> record)
		{
			if (!string.IsNullOrEmpty(record.Data?.DisplayName))
				return $"{typeof(T).GetFriendlyName()} with DisplayName '{record.Data.DisplayName}'";
			if (!string.IsNullOrEmpty(record.Data?.CompanyName))
				return $"{typeof(T).GetFriendlyName()} with CompanyName '{record.Data.CompanyName}'";
			// string.Join treats null parts as empty, so GivenName "Ann" and FamilyName "Lee" with
			// no MiddleName give "Ann  Lee" with two spaces.
			if (!string.IsNullOrEmpty(record.Data?.GivenName) || !string.IsNullOrEmpty(record.Data?.MiddleName) ||
			    !string.IsNullOrEmpty(record.Data?.FamilyName))
				return $"{typeof(T).GetFriendlyName()} with name '{string.Join(" ", new List<string> {record.Data.GivenName, record.Data.MiddleName, record.Data.FamilyName})}'";
			return base.GetFriendlyRecordIdentifier(record);
		}
	}
}
