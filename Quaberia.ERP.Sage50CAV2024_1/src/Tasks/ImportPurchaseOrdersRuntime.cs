/*
 * Supplies the purchase-order parts of the shared purchase document import runtime: it names the
 * order document type, rejects records that put job sites below the header, and fills the
 * order-only journal fields. Pre-validation checks the record alone and touches no journal.
 * SetDocumentTypeSpecificFields then writes the ship date, the header project, the ship-to address
 * and the payment details onto an open purchases journal. When the record has no address, it
 * copies the journal's ship-to lines back into the record instead.
 */
using SimplySDK.PayableModule;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using SimplySDK;


namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public class ImportPurchaseOrdersRuntime : ImportPurchaseDocumentsRuntime<PurchaseOrder>
    {
        protected override DocumentTypeEnum GetTransactionType()
        {
            return DocumentTypeEnum.Order;
        }

        protected override bool PreValidateDocumentTypeSpecificFields(PurchaseOrder record)
        {
            var isValid = true;

            // Every line item's job sites go into one list so the freight ones can be added to it;
            // a single entry anywhere is enough to fail the record.
            var JobSites = record.LineItems.SelectMany(l => l.JobSites).ToList();

            if (record.Freight?.JobSites != null)
                JobSites.AddRange(record.Freight?.JobSites);

            if (JobSites.Any())
            {
                LogError(record, $"JobSites can't be specified at the line item or freight level for purchase orders", "Pre-validation");
                isValid = false;
            }

            return isValid;
        }

        protected override void SetDocumentTypeSpecificFields(PurchasesJournal purchasesJournal, PurchaseOrder record)
        {
            // The journal takes the ship date as text made of an abbreviated month name, a
            // two-digit day and a four-digit year, and the month name follows the current culture.
            if (record.ShippingDate.HasValue)
                purchasesJournal.SetShipDate(record.ShippingDate.Value.ToString("MMM dd, yyyy"));

            // A project is accepted only on the header, which is the one place the pre-validation
            // above leaves open for orders.
            if (!string.IsNullOrEmpty(record.JobSite))
                purchasesJournal.SelectProject(record.JobSite);

            if (record.ShippingAddress != null)
            {
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address1, 1);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address2, 2);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address3, 3);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address4, 4);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address5, 5);
                purchasesJournal.SetShipToAddressLine(record.ShippingAddress.Address6, 6);
            }
            else
            {
                // With no address supplied, the record gets the six ship-to lines the journal
                // already holds, so later steps see that address instead of null.
                record.ShippingAddress = new ShippingAddress();
                record.ShippingAddress.Address1 = purchasesJournal.GetShipToAddressLine(1);
                record.ShippingAddress.Address2 = purchasesJournal.GetShipToAddressLine(2);
                record.ShippingAddress.Address3 = purchasesJournal.GetShipToAddressLine(3);
                record.ShippingAddress.Address4 = purchasesJournal.GetShipToAddressLine(4);
                record.ShippingAddress.Address5 = purchasesJournal.GetShipToAddressLine(5);
                record.ShippingAddress.Address6 = purchasesJournal.GetShipToAddressLine(6);
            }

            if (record.Payment != null)
            {
                if (!string.IsNullOrEmpty(record.Payment.Method))
                    purchasesJournal.SelectPaidByType(record.Payment.Method);

                // The account and the cheque number are set after the paid-by type, and only when
                // the journal shows the matching field; otherwise the value in the record is not
                // written.
                if (!string.IsNullOrEmpty(record.Payment.Account) && purchasesJournal.ShowPaidDepositAcct)
                    purchasesJournal.SelectPaidDepositAccount(record.Payment.Account);

                if (!string.IsNullOrEmpty(record.Payment.ChequeNumber) && purchasesJournal.ShowChequeNumber)
                    purchasesJournal.ChequeNumber = record.Payment.ChequeNumber;

                // A deposit of zero is still applied, because only a missing value is skipped.
                if (record.Payment.DepositApplied.HasValue)
                    purchasesJournal.PrePayAmount = record.Payment.DepositApplied.Value;
            }
        }
    }
}
