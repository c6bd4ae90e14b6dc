/*
 * Carries the amounts posted for one order: its type, marketplace, date, item lines and total. The
 * ShouldSerialize methods follow the XmlSerializer naming pattern, so an unset date, an unset
 * total and an empty item list are left out of the output.
 */
using System;
using MWSFinancesService.Model;

namespace Quaberia.Ecommerce.Amazon.Objects
{
    [Serializable]
    public class Finance
    {
        public string AmazonOrderId { get; set; }
        public FinanceTypeEnum FinanceType { get; set; }
        public string MarketplaceName { get; set; }
        public DateTime? PostedDate { get; set; }
        public System.Collections.Generic.List<FinanceItem> FinanceItems { get; set; }
        public System.Collections.Generic.List<ShipmentItem> ShipmentItems { get; set; }
        public double? Total { get; set; }

        /// <summary>
        /// ShipmentItems is not created here and stays null until it is assigned.
        /// </summary>
        public Finance()
        {
            this.FinanceItems = new System.Collections.Generic.List<FinanceItem>();
        }

        /// <summary>
        /// This constructor starts FinanceItems as an empty list, as the parameterless constructor does.
        /// </summary>
        public Finance(string id, double total)
        {
            this.FinanceItems = new System.Collections.Generic.List<FinanceItem>();
            this.AmazonOrderId = id;
            this.Total = total;
        }

        public bool ShouldSerializePostedDate()
        {
            return this.PostedDate != null;
        }

        /// <summary>
        /// Reads Count directly, so FinanceItems must hold a list, as both constructors set.
        /// </summary>
        public bool ShouldSerializeFinanceItems()
        {
            return this.FinanceItems.Count > 0;
        }

        /// <summary>
        /// The (string, double) constructor always sets Total, so for those objects this returns
        /// true.
        /// </summary>
        public bool ShouldSerializeTotal()
        {
            return this.Total != null;
        }
    }
}
