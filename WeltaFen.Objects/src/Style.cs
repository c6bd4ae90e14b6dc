/*
 * Describes a product style as a serializable record of string and nullable fields, with two child
 * collections for hierarchies and products. The constructor creates both collections empty, so
 * items can be added to a new Style straight away. Nothing else in the class changes or validates
 * any value.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable]
    public class Style : BaseObject
    {
        /// <summary>
        /// Empty default constructor
        /// </summary>
        public Style() : base()
        {
            // Initialising here means a freshly built Style never has null Hierarchies or
            // Products. The public setters can still replace either with null, so code that
            // receives a Style from elsewhere should not rely on this.
            this.Hierarchies = new HierachyCollection();
            this.Products = new ProductCollection();
        }

        /// <summary>
        /// Sku
        /// </summary>
        private string _sku;
        public string Sku
        {
            get { return _sku; }
            set { _sku = value; }
        }

        /// <summary>
        /// Barcode
        /// </summary>
        private string _barcode;
        public string Barcode
        {
            get { return _barcode; }
            set { _barcode = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Manufacturer
        /// </summary>
        private string _manufacturer;
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        /// <summary>
        /// ManufacturerPartNo
        /// </summary>
        private string _manufacturerPartNo;
        public string ManufacturerPartNo
        {
            get { return _manufacturerPartNo; }
            set { _manufacturerPartNo = value; }
        }

        /// <summary>
        /// AllowSalesOrder
        /// </summary>
        private bool? _allowSalesOrder;
        /// <summary>
        /// Nullable so that an unset value can be told apart from an explicit false.
        /// </summary>
        public bool? AllowSalesOrder
        {
            get { return _allowSalesOrder; }
            set { _allowSalesOrder = value; }
        }
        

        /// <summary>
        /// Hierarchies
        /// </summary>
        public HierachyCollection Hierarchies
        {
            get;
            set;
        }

        /// <summary>
        /// Products
        /// </summary>
        public ProductCollection Products
        {
            get;
            set;
        }
        
      
    }
}
