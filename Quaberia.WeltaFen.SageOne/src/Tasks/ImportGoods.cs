/*
 * Base for importing goods records of type T. Initialise creates the ledger account and tax rate
 * lookups, while GoodsLookup has to be assigned elsewhere before records are matched. SetRecordId
 * finds an existing record by item code, and ProcessRecord turns the sales ledger account and
 * sales tax rate objects into IDs. Error and identifier messages name a record by its item code
 * when it has one.
 */
using System.Linq;
using WeltaFen.SageOne.Api.Lookup;
using WeltaFen.SageOne.Api.Objects.Product;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Extensions;

namespace WeltaFen.SageOne.Tasks
{
    public abstract class ImportGoods<T> : SageOneBaseImport<T> where T : Goods, new()
    {
        protected Api.Lookup.LedgerAccountLookup LedgerAccountLookup { get; private set; }
        /// <summary>
        /// GoodsLookup is not created in Initialise. SetRecordId dereferences it for any record
        /// with an item code, so it must be set before such a record arrives.
        /// </summary>
        protected Api.Lookup.GoodsLookup<T> GoodsLookup { get; set; }
        protected Api.Lookup.TaxRateLookup TaxRateLookup { get; private set; }

        public ImportGoods(string resource)
            : base(resource)
        {
            PreventReprocessing = false;
        }

        protected override void Initialise()
        {
            LedgerAccountLookup = new Api.Lookup.LedgerAccountLookup(Client, LedgerAccountAreaEnum.all);
            TaxRateLookup = new TaxRateLookup(Client);
        }

        protected override void Deinitialise()
        {
            LedgerAccountLookup = null;
            GoodsLookup = null;
            TaxRateLookup = null;
        }

        /// <summary>
        /// With an item code, the record takes the id of the goods found for that code. If none is
        /// found, the id is left as it was, with no fallback to the base. Without an item code, the
        /// base logic decides.
        /// </summary>
        protected override void SetRecordId(T record)
        {
            if (!string.IsNullOrEmpty(record.item_code))
            {
                var goods = GoodsLookup.GetByItemCode(record.item_code);
                if (goods != null)
                {
                    record.id = goods.id;
                }
            }
            else
            {
                base.SetRecordId(record);
            }
        }

        protected override bool ProcessRecord(T record)
        {
            // The ledger account is optional and is only looked up when an object is supplied. A
            // supplied account that cannot be matched fails the record before the tax rate is
            // checked.
            if (string.IsNullOrEmpty(record.sales_ledger_account_id) && record.sales_ledger_account != null)
            {
                record.sales_ledger_account_id = LedgerAccountLookup.GetLedgerAccountId(record.sales_ledger_account);

                if (string.IsNullOrEmpty(record.sales_ledger_account_id))
                {
                    // The message shows the account's name, or its display_name when the name is
                    // empty.
                    LogError(record, string.Format("No matching ledger account was found in {0} with nominal code {1} or name '{2}'.", "Sage Business Cloud Accounting", record.sales_ledger_account.nominal_code, string.IsNullOrEmpty(record.sales_ledger_account.name) ? record.sales_ledger_account.display_name : record.sales_ledger_account.name));
                    return false;
                }
            }

            if (string.IsNullOrEmpty(record.sales_tax_rate_id) && record.sales_tax_rate != null)
            {
                // Same pattern for the sales tax rate: an unmatched, supplied rate is logged by
                // name and fails the record.
                record.sales_tax_rate_id = TaxRateLookup.GetTaxRateId(record.sales_tax_rate);

                if (string.IsNullOrEmpty(record.sales_tax_rate_id))
                {
                    LogError(record, string.Format("No matching tax rate was found in {0} with name '{1}'.", "Sage Business Cloud Accounting", record.sales_tax_rate.name));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A record with an item code is described by T's friendly name followed by "with item code
        /// 'X'". Other records use the base description.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(T record)
        {
            if (!string.IsNullOrEmpty(record.item_code))
            {
                return string.Format("{0} with item code '{1}'", (typeof(T).GetFriendlyName()), record.item_code);
            }

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
