/*
 * Describes one line of a general ledger export transaction, held in the header's detail list, as
 * settable properties with no logic. Each line carries its own accounts, tax settings, item or
 * product references, warehouse placement and cross reference strings. Unlike the header's
 * glEntryIds, serialNumbers has no parsed companion property, so any caller that needs single
 * serial numbers must split the text itself.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// Transaction Detail
    /// </summary>
    public class GLExportTransactionDetail : AdditionalData.Object
    {
		public int? id { get; set; }
        public DateTime? documentDate { get; set; } // Invoices use the header date.
        public string documentType { get; set; } // Invoices use the header type.
        public string accountNumber { get; set; }
        public string glClass { get; set; }
        public string glTypeId { get; set; }
        public string glItemId { get; set; }
        public string invoiceSummaryOption { get; set; }
        /// <summary>
        /// cost, quantity and total are stored as given; this class computes none of them from the
        /// others.
        /// </summary>
        public double? cost { get; set; }
        public string salesCode { get; set; }
        public string memo { get; set; }
        public string description { get; set; }
        public double? quantity { get; set; }
        public double? total { get; set; }
        public CurrencyReference currency { get; set; }
        public TimeEntryReference timeEntry { get; set; } // for invoice retainer entry (ticket / project)
        public string costAccountNumber { get; set; }
        public string inventoryAccountNumber { get; set; }
        public string productAccountNumber { get; set; }
        /// <summary>
        /// The reference and the taxCodeXref string below are separate values, and nothing here
        /// keeps the two in step.
        /// </summary>
        public TaxCodeReference taxCode { get; set; }
        public string taxCodeXref { get; set; }
        public string taxAgencyXref { get; set; }
        public string taxNote { get; set; }
        /// <summary>
        /// taxRate and taxRatePercent are independent values; this class has no conversion between
        /// them.
        /// </summary>
        public double? taxRate { get; set; }
        public double? taxRatePercent { get; set; }
        public bool? taxableFlag { get; set; }
        public bool? taxable2Flag { get; set; }
        public bool? taxable3Flag { get; set; }
        public bool? taxable4Flag { get; set; }
        public bool? taxable5Flag { get; set; }
        public CatalogItemReference item { get; set; }
        public ProductReference product { get; set; }
        public bool? itemTaxableFlag { get; set; }
        public double? itemPrice { get; set; } // used for retainers
        public double? itemCost { get; set; } // used for retainers
        public string itemDescription { get; set; } // used for retainers
        public string salesDescription { get; set; }
        public BaseReference unitOfMeasure { get; set; }
        public BaseReference subCategory { get; set; } // this field is obsolete as of 4.5
        /// <summary>
        /// This flag and serialNumbers are separate fields; nothing enforces that numbers appear
        /// only when the flag is set.
        /// </summary>
        public bool? serializedFlag { get; set; }
        public string serialNumbers { get; set; } // comma separated list
        public WarehouseReference warehouseSite { get; set; }
        public WarehouseBinReference warehouseBin { get; set; }
        public ShipmentMethodReference shipmentMethod { get; set; }
        public bool? dropShippedFlag { get; set; }
        public string itemTypeXref { get; set; }
        public string inventoryXref { get; set; }
        public string cogsXref { get; set; }
        public string priceLevelXref { get; set; }
        public string uomScheduleXref { get; set; }
        public string locationXref { get; set; }

        #region tax (for dp and composite tax)
        /// <summary>
        /// Serialized as taxLevel elements inside a taxLevels element, matching the header's tax
        /// level list; a null list writes no element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("taxLevel")]
        public List<TaxLevel> taxLevels { get; set; }
        #endregion
    }
}
