// Stand-in for the Sage 200 SDK (Sage.Accounting): the members of a purchase order (a POPOrderReturn row)
// and its lines, delivery address and supplier locations that the v10 purchase order export reads, written
// from its callers over the company store. The order's type and status are the numbers the purchase order
// import keeps in its DocumentType and DocumentStatus columns; its lines are the POPOrderReturnLine rows that
// hold its key.
using System;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public partial class PersistentPOPOrderReturn
	{
		public string DocumentNo { get => Get<string>("DocumentNo"); set => Set("DocumentNo", value); }
		/// <summary>The document's type, named as the accounts program names its purchase document types.</summary>
		public PersistentPOPOrderReturnType DocumentType => new PersistentPOPOrderReturnType(Get<Sage.Accounting.POP.POPDocumentTypeEnum>("DocumentType"));
		/// <summary>The document's status: the status record whose key is the status number kept on the order.</summary>
		public Sage.Accounting.Details.DocumentStatus DocumentStatus
		{
			get
			{
				Sage.Accounting.Details.DocumentStatus status = new Sage.Accounting.Details.DocumentStatus();
				status.Row[status.KeyColumn] = Get<long>("DocumentStatus");
				return status;
			}
		}
		public Sage.Accounting.PurchaseLedger.Supplier Supplier => GetRef<Sage.Accounting.PurchaseLedger.Supplier>(TableOf(typeof(Sage.Accounting.PurchaseLedger.Supplier)) + "ID");
		public PersistentWarehouse Warehouse => GetRef<PersistentWarehouse>("WarehouseID");
		public decimal ExchangeRate { get => Get<decimal>("ExchangeRate"); set => Set("ExchangeRate", value); }
		public DateTime DocumentDate { get => Get<DateTime>("DocumentDate"); set => Set("DocumentDate", value); }
		public DateTime RequestedDeliveryDate { get => Get<DateTime>("RequestedDeliveryDate"); set => Set("RequestedDeliveryDate", value); }
		public string SupplierDocumentNo { get => Get<string>("SupplierDocumentNo"); set => Set("SupplierDocumentNo", value); }
		public string DocumentCreatedBy { get => Get<string>("DocumentCreatedBy"); set => Set("DocumentCreatedBy", value); }
		public decimal SettlementDiscPercent { get => Get<decimal>("SettlementDiscPercent"); set => Set("SettlementDiscPercent", value); }
		public short SettlementDiscountDays { get => Get<short>("SettlementDiscountDays"); set => Set("SettlementDiscountDays", value); }
		public decimal DocumentDiscountPercent { get => Get<decimal>("DocumentDiscountPercent"); set => Set("DocumentDiscountPercent", value); }
		/// <summary>The delivery address kept for the document, or null.</summary>
		public PersistentPOPDocDelAddress POPDocDelAddress => GetRef<PersistentPOPDocDelAddress>("POPDocDelAddressID");
		/// <summary>The document's lines (POPOrderReturnLine rows holding its key).</summary>
		public PersistentPOPOrderReturnLines POPOrderReturnLines => V12Children.Of<PersistentPOPOrderReturnLines>(this, "POPOrderReturnID");
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		public DateTime DateTimeCreated { get => Get<DateTime>("DateTimeCreated"); set => Set("DateTimeCreated", value); }
		public string AnalysisCode1 => Get<string>("AnalysisCode1");
		public string AnalysisCode2 => Get<string>("AnalysisCode2");
		public string AnalysisCode3 => Get<string>("AnalysisCode3");
		public string AnalysisCode4 => Get<string>("AnalysisCode4");
		public string AnalysisCode5 => Get<string>("AnalysisCode5");
		public string AnalysisCode6 => Get<string>("AnalysisCode6");
		public string AnalysisCode7 => Get<string>("AnalysisCode7");
		public string AnalysisCode8 => Get<string>("AnalysisCode8");
		public string AnalysisCode9 => Get<string>("AnalysisCode9");
		public string AnalysisCode10 => Get<string>("AnalysisCode10");
		public string AnalysisCode11 => Get<string>("AnalysisCode11");
		public string AnalysisCode12 => Get<string>("AnalysisCode12");
		public string AnalysisCode13 => Get<string>("AnalysisCode13");
		public string AnalysisCode14 => Get<string>("AnalysisCode14");
		public string AnalysisCode15 => Get<string>("AnalysisCode15");
		public string AnalysisCode16 => Get<string>("AnalysisCode16");
		public string AnalysisCode17 => Get<string>("AnalysisCode17");
		public string AnalysisCode18 => Get<string>("AnalysisCode18");
		public string AnalysisCode19 => Get<string>("AnalysisCode19");
		public string AnalysisCode20 => Get<string>("AnalysisCode20");
	}

	/// <summary>The type of a purchase document: "Purchase Order" for an order, "Purchase Return" for a return.</summary>
	[Serializable]
	[PersistentObject("POPOrderReturnType")]
	public partial class PersistentPOPOrderReturnType : PersistentObject
	{
		public PersistentPOPOrderReturnType() { }

		public PersistentPOPOrderReturnType(Sage.Accounting.POP.POPDocumentTypeEnum type)
		{
			Row[KeyColumn] = (long)type;
			Row["Name"] = type == Sage.Accounting.POP.POPDocumentTypeEnum.Order ? "Purchase Order" : "Purchase Return";
		}

		public string Name => Get<string>("Name");
	}

	[Serializable]
	public partial class PersistentPOPOrderReturnLines : PersistentObjectCollection<PersistentPOPOrderReturnLine> { }

	public partial class PersistentPOPOrderReturnLine
	{
		public string ItemDescription { get => Get<string>("ItemDescription"); set => Set("ItemDescription", value); }
		public DbKey ConfirmationIntentTypeDbKey { get => Get<DbKey>("ConfirmationIntentType"); set => Set("ConfirmationIntentType", value); }
		public decimal UnitBuyingPrice { get => Get<decimal>("UnitBuyingPrice"); set => Set("UnitBuyingPrice", value); }
		public decimal UnitDiscountValue { get => Get<decimal>("UnitDiscountValue"); set => Set("UnitDiscountValue", value); }
		public decimal UnitDiscountPercent { get => Get<decimal>("UnitDiscountPercent"); set => Set("UnitDiscountPercent", value); }
		public string NominalAccountRef { get => Get<string>("NominalAccountRef"); set => Set("NominalAccountRef", value); }
		public string NominalCostCentre { get => Get<string>("NominalCostCentre"); set => Set("NominalCostCentre", value); }
		public string NominalDepartment { get => Get<string>("NominalDepartment"); set => Set("NominalDepartment", value); }
		public Sage.Accounting.Details.LineType LineType => GetRef<Sage.Accounting.Details.LineType>("LineTypeID");
		public decimal LineTotalValue { get => Get<decimal>("LineTotalValue"); set => Set("LineTotalValue", value); }
		public decimal LineTaxValue { get => Get<decimal>("LineTaxValue"); set => Set("LineTaxValue", value); }
		public bool ShowOnSupplierDocs { get => Get<bool>("ShowOnSupplierDocs"); set => Set("ShowOnSupplierDocs", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
		/// <summary>The line's delivery dates (RequestedDeliveryDate rows holding its key).</summary>
		public Sage.Accounting.POP.RequestedDeliveryDates RequestedDeliveryDates => Children<Sage.Accounting.POP.RequestedDeliveryDates>();
		/// <summary>The stock item link of a line that names a warehouse item (the line's WarehouseItemID), or null.</summary>
		public PersistentPOPStandardItemLink POPStandardItemLink
		{
			get
			{
				if (Get<long>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID") == 0)
					return null;
				PersistentPOPStandardItemLink link = new PersistentPOPStandardItemLink();
				link.Attach(Store, Row);
				return link;
			}
		}
		public string AnalysisCode1 => Get<string>("AnalysisCode1");
		public string AnalysisCode2 => Get<string>("AnalysisCode2");
		public string AnalysisCode3 => Get<string>("AnalysisCode3");
		public string AnalysisCode4 => Get<string>("AnalysisCode4");
		public string AnalysisCode5 => Get<string>("AnalysisCode5");
		public string AnalysisCode6 => Get<string>("AnalysisCode6");
		public string AnalysisCode7 => Get<string>("AnalysisCode7");
		public string AnalysisCode8 => Get<string>("AnalysisCode8");
		public string AnalysisCode9 => Get<string>("AnalysisCode9");
		public string AnalysisCode10 => Get<string>("AnalysisCode10");
		public string AnalysisCode11 => Get<string>("AnalysisCode11");
		public string AnalysisCode12 => Get<string>("AnalysisCode12");
		public string AnalysisCode13 => Get<string>("AnalysisCode13");
		public string AnalysisCode14 => Get<string>("AnalysisCode14");
		public string AnalysisCode15 => Get<string>("AnalysisCode15");
		public string AnalysisCode16 => Get<string>("AnalysisCode16");
		public string AnalysisCode17 => Get<string>("AnalysisCode17");
		public string AnalysisCode18 => Get<string>("AnalysisCode18");
		public string AnalysisCode19 => Get<string>("AnalysisCode19");
		public string AnalysisCode20 => Get<string>("AnalysisCode20");
	}

	/// <summary>The link of a standard item line to the warehouse holding it, read from the line's own row.</summary>
	[Serializable]
	[PersistentObject("POPStandardItemLink")]
	public partial class PersistentPOPStandardItemLink : PersistentObject
	{
		public Sage.Accounting.Stock.WarehouseItem WarehouseItem => GetRef<Sage.Accounting.Stock.WarehouseItem>(TableOf(typeof(Sage.Accounting.Stock.WarehouseItem)) + "ID");
	}

	public partial class PersistentPOPDocDelAddress
	{
		public string PostalName { get => Get<string>("PostalName"); set => Set("PostalName", value); }
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public Sage.Accounting.Details.SYSCountryCode CountryCode => GetRef<Sage.Accounting.Details.SYSCountryCode>("SYSCountryCodeID");
		public string TaxNo { get => Get<string>("TaxNo"); set => Set("TaxNo", value); }
		public long TaxCodeDbKey { get => Get<long>(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID"); set => Set(TableOf(typeof(Sage.Accounting.TaxModule.TaxCode)) + "ID", value); }
		public string Contact { get => Get<string>("Contact"); set => Set("Contact", value); }
		public string TelephoneNo { get => Get<string>("TelephoneNo"); set => Set("TelephoneNo", value); }
		public string FaxNo { get => Get<string>("FaxNo"); set => Set("FaxNo", value); }
		public string EmailAddress { get => Get<string>("EmailAddress"); set => Set("EmailAddress", value); }
		public byte[] OpLock { get => Get<byte[]>("OpLock"); set => Set("OpLock", value); }
	}

	[Serializable]
	public partial class PersistentPLSupplierLocations : PersistentObjectCollection<PersistentPLSupplierLocation> { }

	public partial class PersistentPLSupplierLocation
	{
		public string AddressLine1 { get => Get<string>("AddressLine1"); set => Set("AddressLine1", value); }
		public string AddressLine2 { get => Get<string>("AddressLine2"); set => Set("AddressLine2", value); }
		public string AddressLine3 { get => Get<string>("AddressLine3"); set => Set("AddressLine3", value); }
		public string AddressLine4 { get => Get<string>("AddressLine4"); set => Set("AddressLine4", value); }
		public string PostCode { get => Get<string>("PostCode"); set => Set("PostCode", value); }
		public string City { get => Get<string>("City"); set => Set("City", value); }
		public string County { get => Get<string>("County"); set => Set("County", value); }
		public string Country { get => Get<string>("Country"); set => Set("Country", value); }
		public Sage.Accounting.Details.SYSCountryCode SYSCountryCode => GetRef<Sage.Accounting.Details.SYSCountryCode>("SYSCountryCodeID");
	}
}

namespace Sage.Accounting.PurchaseLedger
{
	public partial class Supplier
	{
		public string SupplierAccountNumber { get => Get<string>("SupplierAccountNumber"); set => Set("SupplierAccountNumber", value); }
		public string SupplierAccountName { get => Get<string>("SupplierAccountName"); set => Set("SupplierAccountName", value); }
		public Sage.Accounting.Details.SYSCurrency SYSCurrency => GetRef<Sage.Accounting.Details.SYSCurrency>("SYSCurrencyID");
		/// <summary>The supplier's locations (PLSupplierLocation rows holding its key).</summary>
		public Sage.Accounting.PersistentPLSupplierLocations PLSupplierLocations => Sage.Accounting.V12Children.Of<Sage.Accounting.PersistentPLSupplierLocations>(this, "PLSupplierAccountID");
	}
}
