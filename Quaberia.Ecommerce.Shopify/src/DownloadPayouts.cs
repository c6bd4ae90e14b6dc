/*
 * Exports Shopify Payments payouts through the shared download task. In New mode it asks the API
 * for payouts after a stored since-id; otherwise it fetches all payouts, optionally filtered by
 * status. ProcessRecord tracks the highest payout id seen and can attach each payout's balance
 * transactions. RunShopifyInternal seeds a working since-id from the settings before the base run
 * and writes it back only if the run succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Api;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Ecommerce.Shopify.Objects;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    [Task("Export Payouts", "Workflow")]
    [HelpLink("shopify/export-payouts.html")]
    public class DownloadPayouts : BaseDownloadTask<Payout, PayoutListResponse>
    {
        /// <summary>
        /// GetRecords sends these lowercased by name, so In_Transit becomes "in_transit"; Any sends
        /// no status at all.
        /// </summary>
        public enum PayoutStatusEnum
        {
            Any = 0,
            
            Scheduled = 1,
            
            In_Transit = 2,
            
            Paid = 3,
            
            Failed = 4,
            
            Canceled = 5
        }
        
        [Category("Export Settings")]
        [DisplayName("Payout Status")]
        [Description("Select a payout status to filter the export on, or select 'Any' to export payouts of any status.")]
        public PayoutStatusEnum PayoutStatus { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export Transactions")]
        [Description("Optionally export the Shopify Payments transactions associated with each payout.")]
        public bool ExportPayoutTransactions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PayoutExportSettings PayoutExportSettings { get; set; }
        
        /// <summary>
        /// Highest payout id seen in the current run; it starts from the saved SinceId so it never
        /// goes below it.
        /// </summary>
        private long _workingSinceId;
        
        public DownloadPayouts()
            : base("payouts")
        {
            Name = "Export Payouts";
            PayoutExportSettings = new PayoutExportSettings();
            PayoutStatus = PayoutStatusEnum.Paid;
            ExportPayoutTransactions = false;
        }

        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Must be seeded before the base run, because ProcessRecord compares against this
            // value while records stream in.
            _workingSinceId = PayoutExportSettings.SinceId;

            var output = base.RunShopifyInternal(progress, log, input);

            if (LastResult.Success())
            {
                // Saving only on success means a failed run leaves SinceId unchanged, so the next
                // run re-exports from the same point.
                PayoutExportSettings.SinceId = _workingSinceId;
            }

            return output;
        }

        protected override PayoutListResponse GetRecords()
        {
            // New mode filters by since-id only; the status setting is ignored here, so a warning
            // is logged unless it is Any.
            if (PayoutExportSettings.ExportType == PayoutExportSettings.PayoutExportTypeEnum.New)
            {
                if (PayoutStatus != PayoutStatusEnum.Any)
                {
                    Parent.Log.Warning("Filtering by Payout Status is only supported when Export Settings is set to 'All'.");
                }
                
                // The saved SinceId is passed here; it equals _workingSinceId at this point,
                // because RunShopifyInternal seeds the working value first.
                return Client.ShopifyPayments.GetPayouts(default(DateTime?), default(DateTime?), default(DateTime?), default(long?), PayoutExportSettings.SinceId);
            }
            else
            {
                // Example: PayoutStatus Paid sends "paid", while Any sends null so payouts of
                // every status are returned.
                return Client.ShopifyPayments.GetPayouts(default(DateTime?), default(DateTime?), default(DateTime?), default(long?), default(long?),
                    PayoutStatus != PayoutStatusEnum.Any ? PayoutStatus.ToString().ToLower() : null);
            }
        }

        protected override List<Payout> GetRecordsById(List<long> ids)
        {
            var records = new List<Payout>();
            
            // One request per id; a failing id is logged and added to ErrorCount, and the loop
            // continues, so the result can be shorter than ids.
            foreach (var id in ids)
            {
                try
                {
                    records.Add(Client.ShopifyPayments.GetPayout(id).Payout);
                }
                catch (Exception ex)
                {
                    Parent.Log.Error(String.Format("Failed to export the payout with ID {0}", id), ex);
                    ErrorCount++;
                }
            }

            return records;
        }

        protected override void ProcessRecord(Payout record)
        {
            // Payouts without an Id neither advance the since-id nor get transactions.
            if (record.Id.HasValue)
            {
                // Example: saved SinceId 100, payouts 105 then 103 arrive, so the working value
                // becomes 105 and stays there.
                if (record.Id > _workingSinceId)
                {
                    _workingSinceId = record.Id.Value;
                }
                
                if (ExportPayoutTransactions)
                {
                    // When enabled, this makes one extra API call per payout, fetching balance
                    // transactions for that payout id.
                    record.Transactions = Client.ShopifyPayments.GetBalanceTransactions(default(long?), record.Id.Value, default(string)).Transactions;
                }
            }
        }
    }
}
