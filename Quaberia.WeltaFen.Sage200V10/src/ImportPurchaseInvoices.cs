using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Sage.Common.Data;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
	[Serializable]
	[Task("Import Purchase Invoices", "Workflow")]
    [HelpLink("sage-200/import-purchase-invoices.html")]
	public class ImportPurchaseInvoices : BaseImportTask<WeltaFen.Objects.PurchaseInvoice>
	{
		[NonSerialized]
		[XmlIgnore]
		private ILog _log;
		private PurchaseDocumentHelper _purchaseDocumentHelper;

		#region Settings
		/// <summary>
		/// If true, a low level check will be performed as to whether a purchase invoice already exists in Sage with the same Id as the Quaberia Id.
		/// If found, the purchase invoice will be not be re-imported into Sage.
		/// Defaults to true.
		/// </summary>
		[Category("Import Settings")]
		[DisplayName("Prevent Duplicates")]
		[Description("Prevent a goods received notes with a previously imported Id from being entered into Sage.")]
		public bool PreventDuplicates { get; set; }
		#endregion

		#region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportPurchaseInvoices"/> class.
        /// </summary>
        public ImportPurchaseInvoices()
            : base("purchase_invoices")
        {
            this.Name = "Import Purchase Invoices";
            PreventDuplicates = true;
        }
		#endregion


		#region Methods
		/// <summary>
		/// Runs the Task. This code will be executed by the parent Workflow.
		/// </summary>
		/// <param name="progress">Used to report progress back to the parent thread.</param>
		/// <param name="log">Used to log events against on the parent thread.</param>
		/// <param name="input">Used to pass either the input for this object to have work performed on it. For the first object being run in the chain, the input will be null</param>
		protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			_log = log;

			try
			{
                // The helper is built per run because it needs the log and the active workflow id
                // of this run.
                _purchaseDocumentHelper = new PurchaseDocumentHelper(log, Quaberia.Core.RunTime.Truth, Quaberia.Core.RunTime.ActiveWorkflow.Id);
				InCount = InputCompany.PurchaseInvoices.Count;

				int count = 0;
				foreach (WeltaFen.Objects.PurchaseInvoice purchaseInvoice in InputCompany.PurchaseInvoices)
				{
					if (ImportPurchaseInvoice(purchaseInvoice))
					{
                        SuccessCompany.PurchaseInvoices.Add(purchaseInvoice);
						OutCount++;
					}
					else
					{
                        FailCompany.PurchaseInvoices.Add(purchaseInvoice);
						ErrorCount++;
					}

					count++;
					// Progress is a whole percentage of invoices processed; the loop only runs
					// when InCount is at least one, so the division never sees zero. With 3
					// invoices it reports 33, 66, then 100.
					progress.Update(Convert.ToInt32(count * 100 / this.InCount));
				}
			}
			catch(Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
				return;
			}

			LastResult = ResultCode.Success;
		}

		/// <summary>
		/// Returns true only when the invoice was auto-invoiced in Sage and recorded; every other
		/// path leaves it for the fail collection.
		/// </summary>
		private bool ImportPurchaseInvoice(PurchaseInvoice purchaseInvoice)
		{
			string uniqueId;
			// A duplicate is reported as a failure, but its existing UniqueId is copied back so
			// the caller can see which record it matched.
			if (IsDuplicateRecord(PreventDuplicates, purchaseInvoice, out uniqueId, null))
			{
				purchaseInvoice.UniqueId = uniqueId;
				return false;
			}

            //Get Purchase Order
            WeltaFen.Objects.PurchaseOrder quaberiaGetPO = new WeltaFen.Objects.PurchaseOrder();
			quaberiaGetPO.Id = purchaseInvoice.PurchaseOrderId;
			quaberiaGetPO.UniqueId = purchaseInvoice.PurchaseOrderUniqueId;
			quaberiaGetPO.PurchaseOrderNumber = purchaseInvoice.PurchaseOrderNumber;
			quaberiaGetPO.SupplierOrderNumber = purchaseInvoice.SupplierOrderNumber;
            quaberiaGetPO.PurchaseOrderType = PurchaseOrderType.PurchaseOrder;

            Sage.Accounting.POP.POPOrderReturn sageGetPO = _purchaseDocumentHelper.GetSageDocumentFromQuaberiaDocument(quaberiaGetPO, null);
			if (sageGetPO == null)
			{
                LogError(purchaseInvoice, $"Failed to find {_purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaGetPO)}", "Import Error");
				return false;
			}

			bool passesValidation = true;
			bool shouldLogGRNError = false;
			bool shouldLogGRNMatchingError = false;
			
			//Create a list of Sage GRNs to invoice against, sent in from the import
			//Default is to invoice against all receipts found against the parent PO
			List<DbKey> sageGRNS = new List<DbKey>();

			//Collect Sage GRN Objects
            Sage.Accounting.POP.POPReceiptReturnLines sageReceipts = new Sage.Accounting.POP.POPReceiptReturnLines();
			// The filters are joined with Or so that receipt lines against any line of the order
			// are found; with And, an order of two or more lines would match nothing.
			Filters filters = new Filters();
			filters.LogicalOperator = Sage.Common.Data.LogicalOperator.Or;
            foreach (Sage.Accounting.POP.POPOrderReturnLine line in sageGetPO.Lines)
			{
                filters.Add(new Filter(nameof(Sage.Accounting.PersistentPOPOrderReturnLine.POPOrderReturnLineDbKey), line.POPOrderReturnLine));
			}
			sageReceipts.Query.Filters.Add(filters);
			sageReceipts.Find();

			// With no receipts the invoice is rejected unless AllowUnmatchedInvoiceQuantities is
			// explicitly true; null counts as false.
			if (sageReceipts.Count == 0 && purchaseInvoice.AllowUnmatchedInvoiceQuantities != true)
			{
				LogError(purchaseInvoice, $"There are no goods received on {_purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaGetPO)}. To allow goods to be invoiced before they are received, set AllowUnmatchedInvoiceQuantities to true in the XML.", "Import Error");
				return false;
			}

			//Check items
			//Each item's SKU must exist on the parent Sage Document
			if (purchaseInvoice.PurchaseInvoiceItems != null && purchaseInvoice.PurchaseInvoiceItems.Count > 0)
			{
				// Only the SKU is checked here; quantities are left to AutoInvoiceOrder. The first
				// missing SKU ends the import.
				foreach (WeltaFen.Objects.Item item in purchaseInvoice.PurchaseInvoiceItems)
				{
					bool itemFoundOnParentPO = false;
					foreach (Sage.Accounting.POP.POPOrderReturnLine line in sageGetPO.Lines)
					{
						if (line.ItemCode == item.Sku)
						{
							itemFoundOnParentPO = true;
							break;
						}
					}
					if (!itemFoundOnParentPO)
					{
						LogError(purchaseInvoice, $"The item with SKU {item.Sku} doesn't appear on {_purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaGetPO)}", "Import Error");
						return false;
					}
				}
			}

			//Check Goods Receipt notes
			if (purchaseInvoice.ReceiptNotes != null && purchaseInvoice.ReceiptNotes.Count > 0)
			{
				// All notes are checked before logging, so several bad notes produce at most one
				// error of each kind.
				foreach (WeltaFen.Objects.ReceiptNote grn in purchaseInvoice.ReceiptNotes)
				{
					if (string.IsNullOrEmpty(grn.GRNNumber))
					{
						grn.Errors.Add(new WeltaFen.Objects.Error("Validation Error", "You must specify a GRNNumber if providing specific ReceiptNotes to invoice."));
						passesValidation = false;
						shouldLogGRNError = true;
					}
					else
					{
						bool grnFound = false;
                        foreach (Sage.Accounting.POP.POPReceiptReturnLine receiptLine in sageReceipts)
						{
							// The comparison is ordinal and case-sensitive, and the first matching
							// receipt line decides.
							if (receiptLine.POPReceiptReturn.DocumentNo.Equals(grn.GRNNumber))
							{
								grnFound = true;

								// Several receipt lines share one receipt, so the key is added
								// only once.
								if (!sageGRNS.Contains(receiptLine.POPReceiptReturnDbKey))
								{
									sageGRNS.Add(receiptLine.POPReceiptReturnDbKey);
								}
								break;
							}
						}
						if (!grnFound)
						{
							passesValidation = false;
							shouldLogGRNMatchingError = true;
								
						}
					}
				}

				if (shouldLogGRNError)
				{
					LogError(purchaseInvoice, "One or more of the provided ReceiptNotes does not have a valid GRNNumber", "Validation Error");
				}

				if (shouldLogGRNMatchingError)
				{
					LogError(purchaseInvoice, $"One or more of the provided ReceiptNotes could not be found against the specified {_purchaseDocumentHelper.GetFriendlyIdentifierStringFromQuaberiaDocument(quaberiaGetPO)}", "Validation Error");
				}
			}
			else
			{
                foreach (Sage.Accounting.POP.POPReceiptReturnLine receiptLine in sageReceipts)
				{
					if (!sageGRNS.Contains(receiptLine.POPReceiptReturnDbKey))
					{
						sageGRNS.Add(receiptLine.POPReceiptReturnDbKey);
					}
				}
			}

			// A GRN problem still reaches this point so both errors can be logged, but invoicing
			// is skipped.
			if (passesValidation)
			{
				if (PurchaseOrderHelper.AutoInvoiceOrder(sageGRNS, purchaseInvoice.InvoiceNumber, purchaseInvoice.InvoiceSecondReference, purchaseInvoice.InvoiceDate,
                        sageGetPO, purchaseInvoice, LogWarning, LogError, purchaseInvoice.PurchaseInvoiceItems,
                        purchaseInvoice.AllowUnmatchedInvoiceQuantities == true, purchaseInvoice.AllowOverInvoicing == true))
				{
                    // The invoice is recorded only after Sage accepts it, so a later run's
                    // duplicate check sees it as imported.
                    Quaberia.Core.RunTime.Truth.InsertRecord(purchaseInvoice, purchaseInvoice.UniqueId, purchaseInvoice.Id, Parent.Id);
					return true;
				}
			}

			return false;
		}
		#endregion
	}
}
