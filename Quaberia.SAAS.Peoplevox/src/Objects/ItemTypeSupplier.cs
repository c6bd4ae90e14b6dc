/*
 * Links an item code to a supplier with default order quantity, lead time and part number; the
 * numbers are nullable, so unset differs from zero.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class ItemTypeSupplier
    {
        public string ItemCode { get; set; }
        public string Supplier { get; set; }
        public int? DefaultEconomicOrderQuantity { get; set; }
        public int? DefaultLeadTime { get; set; }
        public string DefaultSuppliersPartNumber { get; set; }
    }
}
