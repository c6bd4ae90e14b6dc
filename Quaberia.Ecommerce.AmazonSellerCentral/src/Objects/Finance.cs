/*
 * A serializable record of one order's financial event, holding its id, type, marketplace, posting
 * date, line items, shipment items and total. The ShouldSerialize methods follow the naming
 * pattern that serializers such as XmlSerializer honour, so they drop an unset date, an unset
 * total and a null or empty item list from the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    [Serializable]
    public class Finance
    {
        public string AmazonOrderId { get; set; }

        public FinanceTypeEnum FinanceType { get; set; }

        public string MarketplaceName { get; set; }

        public MarketplaceEnum Marketplace { get; set; }

        public DateTime? PostedDate { get; set; }

        public List<FinanceItem> FinanceItems { get; set; }

        public List<Model.Finances.ShipmentItem> ShipmentItems { get; set; }

        public double? Total { get; set; }

        public Finance()
        {
            FinanceItems = new List<FinanceItem>();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this leaves FinanceItems null, which
        /// ShouldSerializeFinanceItems treats the same as an empty list.
        /// </summary>
        public Finance(string id)
        {
            AmazonOrderId = id;
        }

        public bool ShouldSerializePostedDate()
        {
            return PostedDate.HasValue;
        }

        public bool ShouldSerializeFinanceItems()
        {
            return FinanceItems != null && FinanceItems.Any();
        }

        public bool ShouldSerializeTotal()
        {
            return Total.HasValue;
        }
    }
}
