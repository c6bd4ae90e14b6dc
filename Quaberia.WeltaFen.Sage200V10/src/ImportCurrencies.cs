/*
 * Imports currencies into Sage 200 as financial currencies, one record at a time. Each input
 * currency is matched by its code against stored currency symbols, checked for a code and an
 * exchange rate, then written by ProcessCurrency, which needs an ISO code that already exists. A
 * record-level exception moves that currency to the fail list and logs it, and the loop carries
 * on. The final out and error counts are taken from the success and fail lists.
 */
using System;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Sage.Accounting;
using Sage.ObjectStore;

namespace WeltaFen.Sage200V10
{
	[Serializable]
	[Task("Import Currencies", "Workflow")]	
	[HelpLink("sage-200/import-currencies.html")]		
	public class ImportCurrencies : BaseImportTask<Currency>
	{
		#region Constructor 

		public ImportCurrencies() : base("currencies") { Name = "Import Currencies"; }

		#endregion

		#region Private Core 	

		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			//
			// Call our 'import' implementation so we can trap & log any broad exceptions..

			try
			{
				InCount = InputCompany.Currencies.Count;
				foreach (Currency currency in InputCompany.Currencies)
				{
					// The lookup sits outside the per-record try, so a failure here leaves the
					// loop through the outer catch and LastResult is not set to Success.
					PersistentFinancialCurrency pfc = Exists(currency.Code);
					try
					{
						if (PreValidateCurrency(currency))
						{
							ProcessCurrency(pfc, currency);
							SuccessCompany.Currencies.Add(currency);
						}					
					}
					catch (Exception ex)
					{
						ErrorCount ++;
						FailCompany.Currencies.Add(currency);
						LogError(currency, ex);
					}
				}
				LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				log.Error(ex);
			}

			// Counts are rebuilt from the lists, replacing the running ErrorCount and the OutCount
			// increments made in ProcessCurrency.
			OutCount = SuccessCompany.Currencies.Count;
			ErrorCount = FailCompany.Currencies.Count;
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Updates the matching currency, or creates one when pfc is null, only when the code is a
		/// known ISO code; otherwise a Validation error goes on the record and is thrown so the
		/// caller's catch moves it to the fail list.
		/// </summary>
		private void ProcessCurrency(PersistentFinancialCurrency pfc, Currency currency)
		{
			//
			// Currency iso code always has to exist already. We cannot create new currency from Quaberia 

			PersistentSYSCurrencyISOCode iso = GetCurrency(currency.Code);

			if (iso != null)
			{
				if (pfc == null)
				{
					pfc = new PersistentFinancialCurrency();
				}

				pfc.SYSCurrencyISOCode = iso;
				// The rate is rounded to six decimal places, e.g. 1.23456789 becomes 1.234568.
				pfc.OneUnitBaseEquals = Math.Round((decimal)currency.ExchangeRate, 6);
				pfc.SYSExchangeRateAmendType = GetAmendType();

				// The code is stored as the Symbol, which Exists filters on, so a later import of
				// the same code finds and updates this record.
				pfc.Symbol = currency.Code;
				pfc.Name = currency.Name;
				pfc.Update();
				pfc.Dispose();
				OutCount ++;
			}
			else
			{
				string summary = string.Format("'{0}' is not a valid code, so this record was not processed.", currency.Code);
				currency.Errors.Add(new Error("Validation", summary));
				throw new Exception(summary);
			}
		}
		
		/// <summary>
		/// Returns true or throws: a missing code or exchange rate adds a Validation error to the
		/// record and throws, so false is never returned.
		/// </summary>
		private bool PreValidateCurrency(Currency currency)
		{
			bool isValidCurrency = true;

			if (string.IsNullOrEmpty(currency.Code))
			{
				string summary = "Code is a required field for an import of currencies.";
				isValidCurrency = false;
				currency.Errors.Add(new Error("Validation", summary));
				throw new Exception(summary);
			}

			if (currency.ExchangeRate == null)
			{
				string summary = "ExchangeRate is a required field for an import of currencies.";
				isValidCurrency = false;
				currency.Errors.Add(new Error("Validation", summary));
				throw new Exception(summary);
			}

			return isValidCurrency;
		}

		/// <summary>
		/// Gives the first stored currency whose Symbol equals the code; ProcessCurrency creates a
		/// new currency when this is null.
		/// </summary>
		private PersistentFinancialCurrency Exists(string code)
		{
			PersistentFinancialCurrencies currencies = new PersistentFinancialCurrencies();
			currencies.Query.Filters.Clear();
			currencies.Query.Filters.Add(new Filter("Symbol", code));
			currencies.Query.Find();
			return currencies.First;
		}

		private PersistentSYSExchangeRateAmendType GetAmendType()
		{
			PersistentSYSExchangeRateAmendTypes types = new PersistentSYSExchangeRateAmendTypes();
			types.Query.Filters.Clear();
			// Every imported currency gets the amend type found by this fixed name.
			types.Query.Filters.Add(new Filter("Name", "Amendable - all transactions"));
			types.Find();
			return types.First;
		}
		
		private PersistentSYSCurrencyISOCode GetCurrency(string code)
		{
			PersistentSYSCurrencyISOCodes codes = new PersistentSYSCurrencyISOCodes();
			codes.Query.Filters.Clear();
			codes.Query.Filters.Add(new Filter("Code", code));
			codes.Query.Find();
			return codes.First;
		}

		#endregion
	}
}
