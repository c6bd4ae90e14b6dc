/*
 * Holds a product's catalogue, pricing, stock, accounting and supplier data as a serializable
 * object derived from BaseObject. Both constructors leave every collection property non-null: the
 * parameterless one creates empty collections, and the Item overload chains to it before copying a
 * subset of the item's fields. Scalar properties are plain get/set pairs over private fields with
 * no validation. Nullable numbers, flags and dates read back as null when never set, while Sku
 * reads as an empty string instead of null. ReadOnly attributes and ShouldSerializeMaximumBuildQty
 * affect how designers and serializers treat certain members, but code can still assign any of
 * them.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace WeltaFen.Objects
{
    [Serializable()]
	public class Product : BaseObject
	{
		/// <summary>
		/// Creates an empty instance for each of the ten collection properties so callers can add
		/// items without null checks. RelatedProducts and AlternativeProducts need no line here
		/// because their field initializers run before this body.
		/// </summary>
		public Product()
		{
			Attachments = new AttachmentCollection();

            ProductBoms = new ProductBomCollection();

            Dimensions = new DimensionCollection();

			Locations = new LocationCollection();

			UnitsOfMeasure = new UnitOfMeasureCollection();

			ProductQtyBreaks = new ProductQtyBreakCollection();

			ProductSuppliers = new ProductSupplierCollection();
			
			AnalysisCodes = new AnalysisCodeCollection();

			Attributes= new AttributeCollection();

			SearchCategories = new SearchCategoryCollection();
		}
        /// <summary>
        /// Chaining to this() first guarantees the collections exist before any field is copied.
        /// Eleven values come across; item.Type lands in ItemType and item.UnitPrice in SalePrice,
        /// and every other member keeps its default (null, 0 or false). A null item throws
        /// NullReferenceException at the first read.
        /// </summary>
        public Product(Item item)
            : this()
        {
            Id = item.Id;
            Location = item.Location;
            Name = item.Name;
            NominalCode = item.NominalCode;
            QtyAllocated = item.QtyAllocated;
            Sku = item.Sku;
            Status = item.Status;
            TaxCode = item.TaxCode;
            ItemType = item.Type;
            UnitOfSale = item.UnitOfSale;
            SalePrice = item.UnitPrice;
        }
        #region Properties
        private string _sku;
		public virtual string Sku
		{
			get
			{
                // The coalesce means this getter never returns null: after Sku = null the field
                // stays null but Sku reads "", so checks against null on Sku never match.
                return _sku ?? string.Empty;
			}
			set
			{
				_sku = value;
			}
		}

        private string _barcode;
        public virtual string Barcode
        {
            get
            {
                return _barcode;
            }
            set
            {
                _barcode = value;
            }
        }

        private string _name;
        public virtual string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

        private string _description;
        public virtual string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

        private string _longDescription;
        public virtual string LongDescription
        {
            get
            {
                return _longDescription;
            }
            set
            {
                _longDescription = value;
            }
        }

        private string _imageUrl;
        public virtual string ImageUrl
        {
            get
            {
                return _imageUrl;
            }
            set
            {
                _imageUrl = value;
            }
        }
        private string _thumbnailUrl;
        public virtual string ThumbnailUrl
        {
            get
            {
                return _thumbnailUrl;
            }
            set
            {
                _thumbnailUrl = value;
            }
        }

        private string _custom1;
        public virtual string Custom1
		{
			get
			{
				return _custom1;
			}
			set
			{
				_custom1 = value;
			}
		}

        private string _custom2;
        public virtual string Custom2
		{
			get
			{
				return _custom2;
			}
			set
			{
				_custom2 = value;
			}
		}

        private string _custom3;
        public virtual string Custom3
		{
			get
			{
				return _custom3;
			}
			set
			{
				_custom3 = value;
			}
		}

        private string _status;
        public virtual string Status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

		private double? _salePrice;
        public virtual double? SalePrice
		{
			get
			{
                // Both branches yield _salePrice unchanged, so an unset price reads as null rather
                // than 0. The same shape repeats in the other nullable getters below.
                return (_salePrice.HasValue) ? _salePrice : null;
			}
			set
			{
				_salePrice = value;
			}
		}

		private double? _unitWeight;
        public virtual double? UnitWeight
		{
			get
			{
                return (_unitWeight.HasValue) ? _unitWeight : null;
			}
			set
			{
				_unitWeight = value;
			}
		}

		private double? _qtyInStock;
		/// <summary>
		/// ReadOnly(true) from System.ComponentModel only marks the value as non-editable for
		/// property grids and designers; the public setter still accepts assignments from code.
		/// </summary>
		[ReadOnly(true)]
        public virtual double? QtyInStock
		{
			get
			{
                return (_qtyInStock.HasValue) ? _qtyInStock : null;
			}
			set
			{
				_qtyInStock = value;
			}
		}

		private double? _qtyOnOrder;
		/// <summary>
		/// Same ReadOnly rule as QtyInStock: display-only restriction, assignable from code.
		/// </summary>
		[ReadOnly(true)]
        public virtual double? QtyOnOrder
		{
			get
			{
                return (_qtyOnOrder.HasValue) ? _qtyOnOrder : null;
			}
			set
			{
				_qtyOnOrder = value;
			}
		}

		private double? _reorderQty;
        public virtual double? ReorderQty
		{
			get
			{
                return (_reorderQty.HasValue) ? _reorderQty : null;
			}
			set
			{
				_reorderQty = value;
			}
		}

		private double? _reorderLvl;
        public virtual double? ReorderLvl
		{
			get
			{
                return (_reorderLvl.HasValue) ? _reorderLvl : null;
			}
			set
			{
				_reorderLvl = value;
			}
		}

		private int? _taxCode;
        public virtual int? TaxCode
		{
			get
			{
                return (_taxCode.HasValue) ? _taxCode : null;
			}
			set
			{
				_taxCode = value;
			}
		}

		private string _groupCode;
        public virtual string GroupCode
		{
			get
			{
				return _groupCode;
			}
			set
			{
				_groupCode = value;
			}
		}

        private string _groupName;
        public virtual string GroupName
        {
            get
            {
                return _groupName;
            }
            set
            {
                _groupName = value;
            }
        }

		private string _department;
        public virtual string Department
		{
			get
			{
				return _department;
			}
			set
			{
				_department = value;
			}
		}

		private string _unitOfSale;
        public virtual string UnitOfSale
		{
			get
			{
				return _unitOfSale;
			}
			set
			{
				_unitOfSale = value;
			}
		}

		private string _nominalCode;
        public virtual string NominalCode
		{
			get
			{
				return _nominalCode;
			}
			set
			{
				_nominalCode = value;
			}
		}

		private string _costCentre;
        public virtual string CostCentre
		{
			get
			{
				return _costCentre;
			}
			set
			{
				_costCentre = value;
			}
		}

		private bool? _publish;
        public virtual bool? Publish
		{
			get
			{
				return (_publish.HasValue) ? _publish : null;
			}
			set
			{
				_publish = value;
			}
		}

		/// <summary>
		/// Non-nullable, so an unset level reads as 0 and cannot be told apart from an explicit 0.
		/// </summary>
		private int _productLevel;
        public virtual int ProductLevel
		{
			get
			{
				return _productLevel;
			}
			set
			{
				_productLevel = value;
			}
		}

		private bool? _specialOffer;
        public virtual bool? SpecialOffer
		{
			get
			{
				return (_specialOffer.HasValue) ? _specialOffer : null;
			}
			set
			{
				_specialOffer = value;
			}
		}

		private double? _qtyAllocated;
        public virtual double? QtyAllocated
		{
			get
			{
                return (_qtyAllocated.HasValue) ? _qtyAllocated : null;
			}
			set
			{
				_qtyAllocated = value;
			}
		}

		/// <summary>
		/// Uses decimal? while the other quantities here use double?, so combining it with them
		/// needs an explicit conversion; it is also not virtual.
		/// </summary>
		public decimal? MaximumBuildQty { get; set; }

		/// <summary>
		/// Follows the ShouldSerialize{Property} naming convention that XmlSerializer and
		/// component-model tools look up by name. Returning false for a null MaximumBuildQty leaves
		/// it out of the output instead of writing an empty value. Renaming either member silently
		/// breaks the pairing.
		/// </summary>
		public virtual bool ShouldSerializeMaximumBuildQty()
		{
			return MaximumBuildQty != null;
		}

		private string _image;
        public virtual string Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;

			}
		}

		private string _imageName;
        public virtual string ImageName
		{
			get
			{
				return _imageName;
			}
			set
			{
				_imageName = value;
			}
		}

		private double? _lastCostPrice;
        public virtual double? LastCostPrice
		{
			get
			{
                return (_lastCostPrice.HasValue) ? _lastCostPrice : null;
			}
			set
			{
				_lastCostPrice = value;
			}
		}

        /// <summary>
        /// A plain auto-property, not virtual like LastCostPrice, so derived types cannot override
        /// it.
        /// </summary>
        public double? LastCostPriceDiscounted { get; set; }

        private double? _qtyLastOrder;
        public virtual double? QtyLastOrder
		{
			get
			{
                return (_qtyLastOrder.HasValue) ? _qtyLastOrder : null;
			}
			set
			{
				_qtyLastOrder = value;
			}
		}

		private double? _averageCostPrice;
        public virtual double? AverageCostPrice
		{
			get
			{
                return (_averageCostPrice.HasValue) ? _averageCostPrice : null;
			}
			set
			{
				_averageCostPrice = value;
			}
		}

		private double? _standardCostPrice;
        public virtual double? StandardCostPrice
		{
			get
			{
                return (_standardCostPrice.HasValue) ? _standardCostPrice : null;
			}
			set
			{
				_standardCostPrice = value;
			}
		}

		private double? _rrpPrice;
        public virtual double? RRPPrice
		{
			get
			{
                return (_rrpPrice.HasValue) ? _rrpPrice : null;
			}
			set
			{
				_rrpPrice = value;
			}
		}

		/// <summary>
		/// The public setter lets callers swap or null the collection, which undoes the non-null
		/// state the constructor sets up.
		/// </summary>
		public AttachmentCollection Attachments
		{
			get;
			set;
		}

		private DateTime? _dateModified;
        public virtual DateTime? DateModified
		{
			get
			{
                return (_dateModified.HasValue) ? _dateModified : null;
			}
			set
			{
				_dateModified = value;
			}
		}

		private DateTime? _inactiveDate;
		[ReadOnly(true)]
        public virtual DateTime? InactiveDate
		{
			get
			{
                return (_inactiveDate.HasValue) ? _inactiveDate : null;
			}
			set
			{
				_inactiveDate = value;
			}
		}

		/// <summary>
		/// ReadOnly here only affects designers; code can still replace the collection or change
		/// its contents.
		/// </summary>
		[ReadOnly(true)]
		public DimensionCollection Dimensions
		{
			get;
			set;
		}

		[ReadOnly(true)]
        public ProductBomCollection ProductBoms
		{
			get;
			set;
		}

        /// <summary>
        /// An untyped ArrayList, so elements come back as object and must be cast, and nothing
        /// limits what is added. The field initializer makes it non-null on every constructor path.
        /// </summary>
        private ArrayList _relatedProducts = new ArrayList();
        [ReadOnly(true)]
        public virtual ArrayList RelatedProducts
		{
			get
			{
				return _relatedProducts;
			}
			set
			{
				_relatedProducts = value;
			}
		}

        /// <summary>
        /// Same untyped, pre-initialized ArrayList arrangement as RelatedProducts.
        /// </summary>
        private ArrayList _alternativeProducts = new ArrayList();
		[ReadOnly(true)]
        public virtual ArrayList AlternativeProducts
		{
			get
			{
				return _alternativeProducts;
			}
			set
			{
				_alternativeProducts = value;
			}
		}

		private string _supplierNominalCode;
        public virtual string SupplierNominalCode
		{
			get
			{
				return _supplierNominalCode;
			}
			set
			{
				_supplierNominalCode = value;
			}
		}

		private string _supplierCostCentre;
        public virtual string SupplierCostCentre
		{
			get
			{
				return _supplierCostCentre;
			}
			set
			{
				_supplierCostCentre = value;
			}
		}

		private string _supplierAccountRef;
        public virtual string SupplierAccountRef
		{
			get
			{
				return _supplierAccountRef;
			}
			set
			{
				_supplierAccountRef = value;
			}
		}

		private string _supplierDepartment;
        public virtual string SupplierDepartment
		{
			get
			{
				return _supplierDepartment;
			}
			set
			{
				_supplierDepartment = value;
			}
		}

		[ReadOnly(true)]
        public ProductQtyBreakCollection ProductQtyBreaks
		{
			get;
			set;
		}

		private string _commoditycode;
        public virtual string CommodityCode
		{
			get
			{
				return _commoditycode;
			}
			set
			{
				_commoditycode = value;
			}
		}

        private string _intrastatCommodityCode;
        public virtual string IntrastatCommodityCode
        {
            get
            {
                return _intrastatCommodityCode;
            }
            set
            {
                _intrastatCommodityCode = value;
            }
        }
        public virtual string IntrastatImportDutyCode { get; set; }

        private string _purchaseNominalCode;
        public virtual string PurchaseNominalCode
		{
			get
			{
				return _purchaseNominalCode;
			}
			set
			{
				_purchaseNominalCode = value;
			}
		}

		private string _memo;
        public virtual string Memo
		{
			get
			{
				return _memo;
			}
			set
			{
				_memo = value;
			}
		}

		private string _manufacturer;
        public virtual string Manufacturer
		{
			get
			{
				return _manufacturer;
			}
			set
			{
				_manufacturer = value;
			}
		}

		private string _manufacturerPartNo;
        public virtual string ManufacturerPartNo
		{
			get
			{
				return _manufacturerPartNo;
			}
			set
			{
				_manufacturerPartNo = value;
			}
		}

		private string _supplierPartNo;
        public virtual string SupplierPartNo
		{
			get
			{
				return _supplierPartNo;
			}
			set
			{
				_supplierPartNo = value;
			}
		}

        private string _location;
        public virtual string Location
		{
			get
			{
				return _location;
			}
			set
			{
				_location = value;
			}
		}
        /// <summary>
        /// Separate from the single Location string above; the Item constructor fills only Location
        /// and leaves this collection empty.
        /// </summary>
        public LocationCollection Locations
		{
			get;
			set;
		}

		private bool? _allowSalesOrder;
        public virtual bool? AllowSalesOrder
		{
			get
			{
                return (_allowSalesOrder.HasValue) ? _allowSalesOrder : null;
			}
			set
			{
				_allowSalesOrder = value;
			}
		}

		public virtual AttributeCollection Attributes
		{
			get;
			set;
		}

		public UnitOfMeasureCollection UnitsOfMeasure
		{
			get;
			set;
		}

		/// <summary>
		/// Non-nullable, so a new product reads false until set.
		/// </summary>
		private bool _useDescriptionOnDocs;
        public virtual bool UseDescriptionOnDocs
		{
			get
			{
				return _useDescriptionOnDocs;
			}
			set
			{
				_useDescriptionOnDocs = value;
			}
		}

		private string _defaultPickingListComment;
        public virtual string DefaultPickingListComment
		{
			get
			{
				return _defaultPickingListComment;
			}
			set
			{
				_defaultPickingListComment = value;
			}
		}

		private string _defaultDespatchNoteComment;
        public virtual string DefaultDespatchNoteComment
		{
			get
			{
				return _defaultDespatchNoteComment;
			}
			set
			{
				_defaultDespatchNoteComment = value;
			}
		}
		private string _bomItemType;
        public virtual string BOMItemType
		{
			get
			{
				return _bomItemType;
			}
			set
			{
				_bomItemType = value;
			}
		}

		private ItemType? _itemType;
        /// <summary>
        /// The property shares its name with its enum type, which C# allows; the Item constructor
        /// fills it from item.Type.
        /// </summary>
        public virtual ItemType? ItemType
		{
			get
			{
				return _itemType;
			}
			set
			{
				_itemType = value;
			}
		}

        /// <summary>
        /// Set by neither constructor, so it stays null until assigned.
        /// </summary>
        public virtual FulfilmentMethod? FulfilmentMethod { get; set; }


		public ProductSupplierCollection ProductSuppliers
		{
			get;
			set;
		}
			
      	/// <summary>
      	/// Category, DisplayName and Description only group and label this collection in
      	/// property-grid UIs under "Defaults"; they do not change storage or serialization.
      	/// </summary>
      	[Category("Defaults")]
		[DisplayName("Analysis Codes")]
		[Description("Analysis codes collection of the Product.")]
		public AnalysisCodeCollection AnalysisCodes
		{
			get;
			set;
		}

		[Category("Defaults")]
		[DisplayName("Search Categories")]
		[Description("Search Categories collection of the Product.")]
		public SearchCategoryCollection SearchCategories
		{
			get;
			set;
		}

        /// <summary>
        /// The four ReportingCategory properties have no initializer, so unlike the collections
        /// they are null on a new product.
        /// </summary>
        public ReportingCategory StockNominal { get; set; }

        public ReportingCategory RevenueNominal { get; set; }

        public ReportingCategory AccruedReceiptsNominal { get; set; }

        public ReportingCategory IssuesNominal { get; set; }

        /// <summary>
        /// Stored independently of InactiveDate; nothing in this class keeps the two consistent.
        /// </summary>
        public bool? IsActive { get; set; }

        private string _countryOfOriginCode;
        /// <summary>
        /// Code and name are stored separately and nothing here keeps them in sync; neither
        /// property is virtual.
        /// </summary>
        public string CountryOfOriginCode
        {
            get
            {
                return _countryOfOriginCode;
            }
            set
            {
                _countryOfOriginCode = value;
            }
        }
        private string _countryOfOriginName;
        public string CountryOfOriginName
        {
            get
            {
                return _countryOfOriginName;
            }
            set
            {
                _countryOfOriginName = value;
            }
        }
        #endregion
    }
}
