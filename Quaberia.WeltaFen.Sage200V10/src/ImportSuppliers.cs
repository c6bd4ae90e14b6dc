/*
 * Imports suppliers from the input company into Sage 200 one by one through ImportSupplier, adding
 * each to the success or fail company and updating the counts and progress as it goes. Initialise
 * runs before the loop and Deinitialise always runs afterwards, even after an error. A
 * cancellation request stops the loop before the next supplier, and the result is then reported as
 * Cancelled.
 */
#region NameSpaces

using System;
using WeltaFen.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

#endregion

namespace WeltaFen.Sage200V10
{
	[Serializable]
	[Task("Import Suppliers", "Workflow")]
	[HelpLink("sage-200/import-suppliers.html")]
	public class ImportSuppliers : BaseAccountImportTask<Supplier>
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ImportSuppliers() : base("suppliers")
		{
			this.Name = "Import Suppliers";
		}

		#endregion

		#region Run Code

		/// <summary>
		/// RunSageImport
		/// </summary>
		/// <param name="progress">Quaberia.Core.Interfaces.IProgress</param>
		/// <param name="log">Quaberia.Core.Interfaces.ILog</param>
		/// <param name="input">Quaberia.Core.Objects.QuaberiaObject</param>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			try
			{
				float progressPercentage;

				this.InCount = this.InputCompany.Suppliers.Count;
				progressPercentage = this.InCount;

				// Run only after InCount is set; the finally block pairs it with Deinitialise.
				this.Initialise();

				foreach (var supplier in this.InputCompany.Suppliers)
				{
					// Checked before each supplier, so the supplier already being imported always
					// finishes.
					if (progress.Cancelled == true)
						break;

					if (this.ImportSupplier(supplier))
					{
						this.SuccessCompany.Suppliers.Add(supplier);
						this.OutCount += 1;
					}
					else
					{
						this.FailCompany.Suppliers.Add(supplier);
						this.ErrorCount += 1;
					}

					// Example: 2 imported and 1 failed out of 4 gives 3 / 4.0 * 100, which is 75.
					progress.Update(Convert.ToInt32((this.OutCount + this.ErrorCount) / progressPercentage * 100));
				}

				this.LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				this.LastResult = ResultCode.Fail;
			}
			finally
			{
				this.Deinitialise();
			}
		}

		/// <summary>
		/// Return the Friendly Record Identifier
		/// </summary>
		protected override string GetFriendlyRecordIdentifier(Supplier record)
		{
			// Account reference is preferred, then company name, and the base identifier is used
			// when both are empty.
			if (!string.IsNullOrEmpty(record.AccountReference))
				return $"supplier with account reference '{record.AccountReference}'";

			if (!string.IsNullOrEmpty(record.CompanyName))
				return $"supplier with company name '{record.CompanyName}'";

			return base.GetFriendlyRecordIdentifier(record);
		}

		#endregion
	}
}
