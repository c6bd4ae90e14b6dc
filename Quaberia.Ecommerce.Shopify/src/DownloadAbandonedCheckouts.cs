/*
 * Exports Shopify abandoned checkouts, filtered by status, a minimum ID and a date. CountRecords
 * and GetRecords build the same three filters. The status is the lowercased enum name, and From ID
 * is parsed through ParseFromId. The date filter goes into the created-at or updated-at slot
 * depending on the export type, which keeps the count consistent with the pages fetched. Fetching
 * checkouts by ID is not supported and throws.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{

    [Serializable]
    [Task("Export Abandoned Checkouts", "Workflow")]
    [HelpLink("shopify/export-abandoned-checkouts.html")]
    public class DownloadAbandonedCheckouts : BaseDateFilterableDownloadTask<Checkout, CheckoutListResponse>
    {
        public DownloadAbandonedCheckouts()
            : base("abandoned_checkouts")
        {
            Name = "Export Abandoned Checkouts";

            AbandonedCheckoutStatus = AbandonedCheckoutStatusEnum.Open;
            // The static value 0 is the default lower bound for the From ID filter.
            FromId = new QuaberiaObject(QuaberiaObjectType.StaticValue, 0);
        }

        [Category("Export Settings"), DisplayName("Status"), Description("The status of the abandoned checkouts to export")]
        public AbandonedCheckoutStatusEnum AbandonedCheckoutStatus { get; set; }
        [Category("Export Settings"), DisplayName("From ID"), Description("Only export abandoned checkouts with an ID number greater than this")]
        public QuaberiaObject FromId { get; set; }

        /// <summary>
        /// Browsable(false) hides the property from the settings grid, and XmlIgnore keeps it out
        /// of XML-serialized settings.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public QuaberiaObject RecordIds { get; set; }

        protected override int? CountRecords()
        {
            // The enum name is lowercased, so Open becomes "open" and Closed becomes "closed".
            string checkoutStatus = AbandonedCheckoutStatus.ToString().ToLower();
            // The display name "From ID" is passed along with the value for use by ParseFromId.
            long? fromId = ParseFromId(FromId, "From ID");

            // For Modified the date is passed as the second filter argument, updated_at_min; any
            // other export type passes it as the first argument, created_at_min. GetRecords
            // must split the same way so the count matches the pages fetched.
            if (ExportSettings.ExportType == ExportTypeEnum.Modified)
            {
                return Client.Orders.GetCheckoutCount(null, GetDateFilter(), checkoutStatus, fromId).Count;
            }
            else
            {
                return Client.Orders.GetCheckoutCount(GetDateFilter(), null, checkoutStatus, fromId).Count;
            }
        }

        /// <summary>
        /// Returns one page of at most PageSize checkouts, using the same filter placement as
        /// CountRecords.
        /// </summary>
        protected override CheckoutListResponse GetRecords()
        {
            string checkoutStatus = AbandonedCheckoutStatus.ToString().ToLower();
            long? fromId = ParseFromId(FromId, "From ID");

            if (ExportSettings.ExportType == ExportTypeEnum.Modified)
            {
                return Client.Orders.GetCheckouts(PageSize, null, GetDateFilter(), checkoutStatus, fromId);
            }
            else
            {
                return Client.Orders.GetCheckouts(PageSize, GetDateFilter(), null, checkoutStatus, fromId);
            }
        }

        protected override System.Collections.Generic.List<Checkout> GetRecordsById(System.Collections.Generic.List<long> ids)
        {
            // Any caller that asks for checkouts by ID gets a NotImplementedException instead of a
            // result.
            throw new NotImplementedException("Abandoned checkouts can't be fetched based on ID");
        }

        /// <summary>
        /// Only the names of these values matter to the API calls, because they are sent as
        /// lowercased strings.
        /// </summary>
        public enum AbandonedCheckoutStatusEnum
        {
            Open,
            Closed
        }
    }
}
