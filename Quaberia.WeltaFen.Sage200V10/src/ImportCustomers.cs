/*
 * Imports customers into Sage 200 through the account import base, putting each record into the
 * success or fail list according to what ImportCustomer returns. Initialise runs before the loop,
 * and Deinitialise runs afterwards even when an exception is thrown. Progress is reported as the
 * share of records handled so far. Upgrade copies three legacy reference-generation properties
 * into one settings object when ShouldUpgrade accepts the stored version against 1.5.18.
 */
using System;
using System.ComponentModel;
using Sage.Accounting.Financials;
using Sage.Accounting.Commercials;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder;
using Sage.Common.Data;
using Sage.ObjectStore;	

namespace WeltaFen.Sage200V10
{
	[Serializable]
	[Task("Import Customers", "Workflow")]
	[HelpLink("sage-200/import-customers.html")]	
	public class ImportCustomers : BaseAccountImportTask<Customer>
	{
		#region Public Properties

		/// <summary>
		/// These legacy settings are hidden from property browsing; Upgrade copies them into
		/// AutoGenerateAccountReferences.
		/// </summary>
		[Browsable(false)]
		public bool AutoGenerateAccountReference { get; set; }
		[Browsable(false)]
		public int AlphabeticLength { get; set; }
		[Browsable(false)]
		public int NumericLength { get; set; }

		#endregion

		#region Constructor

		public ImportCustomers() : base("customers")
		{ 
			Name = "Import Customers";

			AutoGenerateAccountReference = false;
			AlphabeticLength = 3;
			NumericLength = 3;
		}

		#endregion

		#region Private Core 	

		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			try
			{
				// The count is held as a float so the progress ratio is not integer division, e.g.
				// 3 of 12 handled reports 25; with zero customers the loop never runs and no
				// division happens.
				float increment = InCount = InputCompany.Customers.Count;

				//
				// Initialise..

				Initialise();

				//
				// Call out 'import' implementation so we can trap and log any broad exceptions..
			
				foreach(Customer customer in InputCompany.Customers)
				{
					// Cancelling stops before the next record, and the result then becomes
					// Cancelled.
					if (progress.Cancelled)
						break;

					if (ImportCustomer(customer))
					{
						SuccessCompany.Customers.Add(customer);
						OutCount ++;
					}
					else
					{
						FailCompany.Customers.Add(customer);
						ErrorCount ++;
					}

					//
					// Iterate.. 

					progress.Update(Convert.ToInt32(((float)OutCount + (float)ErrorCount)/(increment)*100));
				}

				LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
			}
			catch(Exception ex)
			{
				log.Error(ex);
				// Any exception that escapes the loop marks the whole run as failed.
				LastResult = ResultCode.Fail;
			}			
			finally
			{
				Deinitialise();
			}
		}	

		#endregion

		#region Protected Overrides

		/// <summary>
		/// Prefers the account reference, then the company name, then the base description, e.g. a
		/// record with no reference but a company name is identified by that company name.
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(Customer record)
		{
			if (!string.IsNullOrEmpty(record.AccountReference))
				return $"customer with account reference '{record.AccountReference}'";
			if (!string.IsNullOrEmpty(record.GetCompanyName()))
				return $"customer with company name '{record.GetCompanyName()}'";
			return base.GetFriendlyRecordIdentifier(record);
		}

		public override void Upgrade(Version serializedVersion)
		{
#pragma warning disable 612
			var version1518 = new Version("1.5.18");

			if (ShouldUpgrade(serializedVersion, version1518))
			{
				// The three legacy properties are copied unchanged into the newer settings object.
				AutoGenerateAccountReferences = new ReferenceGenerationSettings
				{
					AutoGenerateAccountReference = AutoGenerateAccountReference,
					AlphabeticLength = AlphabeticLength,
					NumericLength = NumericLength
				};

				serializedVersion = version1518;
			}
#pragma warning restore 612
		}

		#endregion
	}
}
