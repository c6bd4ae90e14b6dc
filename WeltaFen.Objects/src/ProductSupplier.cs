/*
 * Describes one supplier's terms for a product: lead time, order quantities, list price with its
 * change and expiry dates, and how the price was sourced. Every property reads and writes its
 * backing field directly, with no validation, so ranges and consistency between fields are left to
 * callers.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable()]
    public class ProductSupplier : BaseObject
    {
        private string _accountReference;
        /// <summary>
        /// Gives the unit that LeadTime counts in. The two are stored separately, and either can be
        /// null without the other.
        /// </summary>
        private TimeUnitEnum? _leadTimeUnit;
        /// <summary>
        /// Held as a short, so lead times above 32767 units cannot be stored.
        /// </summary>
        private short? _leadTime;
        /// <summary>
        /// Quantities are decimal, which allows fractional amounts; null means no value was set,
        /// which is distinct from zero.
        /// </summary>
        private decimal? _minimumOrderQuantity;
        private decimal? _usualOrderQuantity;
        private string _supplierStockCode;
        private bool? _preferred;
        private decimal? _listPrice;
        /// <summary>
        /// Neither date is checked against the other, so an expiry date earlier than the change
        /// date is accepted.
        /// </summary>
        private DateTime? _dateListPriceChanged;
        private DateTime? _listPriceExpiryDate;
        private PricingSourceEnum? _pricingSource;
        private string _shortName;
        private string _postCode;

        #region Properties

        public string AccountReference
        {
            get { return _accountReference; }
            set { _accountReference = value; }
        }

        public TimeUnitEnum? LeadTimeUnit
        {
            get { return _leadTimeUnit; }
            set { _leadTimeUnit = value; }
        }

        public short? LeadTime
        {
            get { return _leadTime; }
            set { _leadTime = value; }
        }

        public decimal? MinimumOrderQuantity
        {
            get { return _minimumOrderQuantity; }
            set { _minimumOrderQuantity = value; }
        }

        public decimal? UsualOrderQuantity
        {
            get { return _usualOrderQuantity; }
            set { _usualOrderQuantity = value; }
        }

        public string SupplierStockCode
        {
            get { return _supplierStockCode; }
            set { _supplierStockCode = value; }
        }

        public bool? Preferred
        {
            get { return _preferred; }
            set { _preferred = value; }
        }

        public decimal? ListPrice
        {
            get { return _listPrice; }
            set { _listPrice = value; }
        }

        public DateTime? DateListPriceChanged
        {
            get { return _dateListPriceChanged; }
            set { _dateListPriceChanged = value; }
        }

        public DateTime? ListPriceExpiryDate
        {
            get { return _listPriceExpiryDate; }
            set { _listPriceExpiryDate = value; }
        }

        public PricingSourceEnum? PricingSource
        {
            get { return _pricingSource; }
            set { _pricingSource = value; }
        }

        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }

        /// <summary>
        /// Declared as String, which is the same type as string.
        /// </summary>
        public String PostCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }

        #endregion
    }
}
