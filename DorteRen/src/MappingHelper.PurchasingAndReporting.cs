/*
 * Converts purchasing and reporting data between the program's own types and the matching types in
 * the PurchasingApiService and ReportingApiService namespaces. Each type has two methods: a GetApi
 * method that builds a new service object from a local one, and a GetLocal method that does the
 * reverse. Every method returns null when given null. Plain fields are copied one by one. Nested
 * objects go through the matching converter in this class, and enum-typed fields pass through
 * GetEnumValue by member name. Local lists become arrays or ArrayOfString collections on the
 * service side, and the reverse on the way back. None of the methods here reads or writes instance
 * fields.
 */
using System;
using System.Collections.Generic;

namespace DorteRen
{
	internal partial class MappingHelper
	{

		/// <summary>
		/// Builds a new service ContactReference holding only the Id, FirstName and LastName of the
		/// local reference. GetApiProductDemand uses it to convert the ship-to contact.
		/// </summary>
		internal DorteRen.PurchasingApiService.ContactReference GetApiContactReference( ContactReference contactReference, DorteRen.PurchasingApiService.ContactReference api2ContactReference )
		{
			// A null reference maps to null, so an optional contact stays absent instead of
			// becoming an empty object with default values.
			if ( contactReference == null )
				return null;

			return new DorteRen.PurchasingApiService.ContactReference()
			{
				Id = contactReference.Id,
				FirstName = contactReference.FirstName,
				LastName = contactReference.LastName
			};

		}

		/// <summary>
		/// Mirror of GetApiContactReference. It copies the same three fields from the service type
		/// into a new local ContactReference. GetLocalProductDemand uses it for the ship-to
		/// contact.
		/// </summary>
		internal ContactReference GetLocalContactReference( DorteRen.PurchasingApiService.ContactReference contactReference )
		{
			// Null in gives null out, which matches the API-direction method, so a missing contact
			// stays missing in both directions.
			if ( contactReference == null )
				return null;

			return new ContactReference()
			{
				Id = contactReference.Id,
				FirstName = contactReference.FirstName,
				LastName = contactReference.LastName
			};

		}

		/// <summary>
		/// Copies all eleven address fields, from Id through Zip, into a new service
		/// PurchasingCompanyAddress. The field list is the same as in GetApiDropShipAddress, so a
		/// field added to one address type usually needs adding in four places: both directions of
		/// both address converters.
		/// </summary>
		internal DorteRen.PurchasingApiService.PurchasingCompanyAddress GetApiPurchasingCompanyAddress( PurchasingCompanyAddress purchasingCompanyAddress, DorteRen.PurchasingApiService.PurchasingCompanyAddress api2PurchasingCompanyAddress )
		{
			// A null address stays null. GetApiProductDemand checks for null before calling, so
			// for that caller this check only matters if the outer guard is removed.
			if ( purchasingCompanyAddress == null )
				return null;

			return new DorteRen.PurchasingApiService.PurchasingCompanyAddress()
			{
				Id = purchasingCompanyAddress.Id,
				ContactName = purchasingCompanyAddress.ContactName,
				POPhone = purchasingCompanyAddress.POPhone,
				PhoneExt = purchasingCompanyAddress.PhoneExt,
				SiteName = purchasingCompanyAddress.SiteName,
				StreetLine1 = purchasingCompanyAddress.StreetLine1,
				StreetLine2 = purchasingCompanyAddress.StreetLine2,
				City = purchasingCompanyAddress.City,
				Country = purchasingCompanyAddress.Country,
				State = purchasingCompanyAddress.State,
				Zip = purchasingCompanyAddress.Zip
			};

		}

		/// <summary>
		/// Reverse of GetApiPurchasingCompanyAddress. It creates a local PurchasingCompanyAddress
		/// and copies the same eleven fields by name, with no reformatting of phone, state or zip
		/// values.
		/// </summary>
		internal PurchasingCompanyAddress GetLocalPurchasingCompanyAddress( DorteRen.PurchasingApiService.PurchasingCompanyAddress purchasingCompanyAddress )
		{
			// Null input returns null, so GetLocalProductDemand can leave ShipToCompanyAddress
			// unset when the service sent none.
			if ( purchasingCompanyAddress == null )
				return null;

			return new PurchasingCompanyAddress()
			{
				Id = purchasingCompanyAddress.Id,
				ContactName = purchasingCompanyAddress.ContactName,
				POPhone = purchasingCompanyAddress.POPhone,
				PhoneExt = purchasingCompanyAddress.PhoneExt,
				SiteName = purchasingCompanyAddress.SiteName,
				StreetLine1 = purchasingCompanyAddress.StreetLine1,
				StreetLine2 = purchasingCompanyAddress.StreetLine2,
				City = purchasingCompanyAddress.City,
				Country = purchasingCompanyAddress.Country,
				State = purchasingCompanyAddress.State,
				Zip = purchasingCompanyAddress.Zip
			};

		}

		/// <summary>
		/// Converts a local purchase order line item into a new service line item. Scalar fields
		/// are assigned one per line. The serial number list is rebuilt as a service ArrayOfString.
		/// </summary>
		internal DorteRen.PurchasingApiService.PurchaseOrderLineItem GetApiPurchaseOrderLineItem( PurchaseOrderLineItem purchaseOrderLineItem, DorteRen.PurchasingApiService.PurchaseOrderLineItem api2PurchaseOrderLineItem )
		{
			// A null line item maps to null before any object is created.
			if ( purchaseOrderLineItem == null )
				return null;

			// The result is always a fresh object. The caller's input is only read, never
			// modified.
			DorteRen.PurchasingApiService.PurchaseOrderLineItem returnApiPurchaseOrderLineItem = new DorteRen.PurchasingApiService.PurchaseOrderLineItem();
			returnApiPurchaseOrderLineItem.Id = purchaseOrderLineItem.Id;
			returnApiPurchaseOrderLineItem.ItemIdentifier = purchaseOrderLineItem.ItemIdentifier;
			returnApiPurchaseOrderLineItem.LineNumber = purchaseOrderLineItem.LineNumber;
			returnApiPurchaseOrderLineItem.Description = purchaseOrderLineItem.Description;
			returnApiPurchaseOrderLineItem.Quantity = purchaseOrderLineItem.Quantity;
			returnApiPurchaseOrderLineItem.UnitOfMeasure = purchaseOrderLineItem.UnitOfMeasure;
			returnApiPurchaseOrderLineItem.UnitCost = purchaseOrderLineItem.UnitCost;
			returnApiPurchaseOrderLineItem.ShipmentMethod = purchaseOrderLineItem.ShipmentMethod;
			returnApiPurchaseOrderLineItem.TrackingNumber = purchaseOrderLineItem.TrackingNumber;
			returnApiPurchaseOrderLineItem.ShipDate = purchaseOrderLineItem.ShipDate;
			returnApiPurchaseOrderLineItem.VendorOrderNumber = purchaseOrderLineItem.VendorOrderNumber;
			returnApiPurchaseOrderLineItem.IsBackordered = purchaseOrderLineItem.IsBackordered;
			returnApiPurchaseOrderLineItem.ExpectedShipDate = purchaseOrderLineItem.ExpectedShipDate;
			returnApiPurchaseOrderLineItem.ReceivedQuantity = purchaseOrderLineItem.ReceivedQuantity;
			returnApiPurchaseOrderLineItem.GenericSerialNumber = purchaseOrderLineItem.GenericSerialNumber;
			// The collection is created only when the local list exists and holds at least one
			// entry. A null list and an empty list both leave SerialNumbers at the service type's
			// default. For example, a list of two serials "A1" and "B2" yields a two-entry
			// collection in the same order, while an empty list yields no collection at all. Code
			// reading the result must therefore handle a missing collection even when the source
			// had an empty one.
			if ( purchaseOrderLineItem.SerialNumbers != null && purchaseOrderLineItem.SerialNumbers.Count > 0 )
			{
				// A new ArrayOfString is created for each call, and entries are appended one at a
				// time in list order. Their order matches the local list, and the two objects do
				// not share a collection.
				returnApiPurchaseOrderLineItem.SerialNumbers = new PurchasingApiService.ArrayOfString();
				foreach ( string snItem in purchaseOrderLineItem.SerialNumbers )
				{
					returnApiPurchaseOrderLineItem.SerialNumbers.Add( snItem );
				}
			}
			// The fields after the serial-number block are independent assignments. Their position
			// relative to the block has no effect on the result.
			returnApiPurchaseOrderLineItem.ShipToWarehouse = purchaseOrderLineItem.ShipToWarehouse;
			returnApiPurchaseOrderLineItem.ShipToWarehouseBin = purchaseOrderLineItem.ShipToWarehouseBin;
			returnApiPurchaseOrderLineItem.PackingSlip = purchaseOrderLineItem.PackingSlip;
			returnApiPurchaseOrderLineItem.IsCancelled = purchaseOrderLineItem.IsCancelled;
			returnApiPurchaseOrderLineItem.CancelReason = purchaseOrderLineItem.CancelReason;
			returnApiPurchaseOrderLineItem.IsClosed = purchaseOrderLineItem.IsClosed;
			return returnApiPurchaseOrderLineItem;

		}

		/// <summary>
		/// Reverse of GetApiPurchaseOrderLineItem. It builds a local line item from the service
		/// one, copying the same scalar fields and turning the service serial number collection
		/// into a List&lt;string&gt;.
		/// </summary>
		internal PurchaseOrderLineItem GetLocalPurchaseOrderLineItem( DorteRen.PurchasingApiService.PurchaseOrderLineItem purchaseOrderLineItem )
		{
			// A null service line item maps to null.
			if ( purchaseOrderLineItem == null )
				return null;

			PurchaseOrderLineItem returnPurchaseOrderLineItem = new PurchaseOrderLineItem();
			returnPurchaseOrderLineItem.Id = purchaseOrderLineItem.Id;
			returnPurchaseOrderLineItem.ItemIdentifier = purchaseOrderLineItem.ItemIdentifier;
			returnPurchaseOrderLineItem.LineNumber = purchaseOrderLineItem.LineNumber;
			returnPurchaseOrderLineItem.Description = purchaseOrderLineItem.Description;
			returnPurchaseOrderLineItem.Quantity = purchaseOrderLineItem.Quantity;
			returnPurchaseOrderLineItem.UnitOfMeasure = purchaseOrderLineItem.UnitOfMeasure;
			returnPurchaseOrderLineItem.UnitCost = purchaseOrderLineItem.UnitCost;
			returnPurchaseOrderLineItem.ShipmentMethod = purchaseOrderLineItem.ShipmentMethod;
			returnPurchaseOrderLineItem.TrackingNumber = purchaseOrderLineItem.TrackingNumber;
			returnPurchaseOrderLineItem.ShipDate = purchaseOrderLineItem.ShipDate;
			returnPurchaseOrderLineItem.VendorOrderNumber = purchaseOrderLineItem.VendorOrderNumber;
			returnPurchaseOrderLineItem.IsBackordered = purchaseOrderLineItem.IsBackordered;
			returnPurchaseOrderLineItem.ExpectedShipDate = purchaseOrderLineItem.ExpectedShipDate;
			returnPurchaseOrderLineItem.ReceivedQuantity = purchaseOrderLineItem.ReceivedQuantity;
			returnPurchaseOrderLineItem.GenericSerialNumber = purchaseOrderLineItem.GenericSerialNumber;
			// As in the API direction, an empty or missing service collection leaves the local
			// SerialNumbers unset. After a round trip, an empty list comes back as null, never as
			// an empty list.
			if ( purchaseOrderLineItem.SerialNumbers != null && purchaseOrderLineItem.SerialNumbers.Count > 0 )
			{
				// A new List<string> is filled entry by entry in the service collection's order,
				// so the local item owns its own list.
				returnPurchaseOrderLineItem.SerialNumbers = new List<string>();
				foreach ( string snItem in purchaseOrderLineItem.SerialNumbers )
				{
					returnPurchaseOrderLineItem.SerialNumbers.Add( snItem );
				}
			}
			returnPurchaseOrderLineItem.ShipToWarehouse = purchaseOrderLineItem.ShipToWarehouse;
			returnPurchaseOrderLineItem.ShipToWarehouseBin = purchaseOrderLineItem.ShipToWarehouseBin;
			returnPurchaseOrderLineItem.PackingSlip = purchaseOrderLineItem.PackingSlip;
			returnPurchaseOrderLineItem.IsCancelled = purchaseOrderLineItem.IsCancelled;
			returnPurchaseOrderLineItem.CancelReason = purchaseOrderLineItem.CancelReason;
			returnPurchaseOrderLineItem.IsClosed = purchaseOrderLineItem.IsClosed;
			return returnPurchaseOrderLineItem;

		}

		/// <summary>
		/// Converts local purchase order update values into the service type. It copies the vendor,
		/// ship-to, numbering, date, cost, shipping and closing fields. The optional drop-ship
		/// address is delegated to GetApiDropShipAddress.
		/// </summary>
		internal DorteRen.PurchasingApiService.PurchaseOrderUpdateValues GetApiPurchaseOrderUpdateValues( PurchaseOrderUpdateValues purchaseOrderUpdateValues, DorteRen.PurchasingApiService.PurchaseOrderUpdateValues api2PurchaseOrderUpdateValues )
		{
			// Null update values map to null before anything is allocated.
			if ( purchaseOrderUpdateValues == null )
				return null;

			DorteRen.PurchasingApiService.PurchaseOrderUpdateValues returnApiPurchaseOrderUpdateValues = new DorteRen.PurchasingApiService.PurchaseOrderUpdateValues();
			returnApiPurchaseOrderUpdateValues.Id = purchaseOrderUpdateValues.Id;
			returnApiPurchaseOrderUpdateValues.VendorCompanyId = purchaseOrderUpdateValues.VendorCompanyId;
			returnApiPurchaseOrderUpdateValues.VendorContactId = purchaseOrderUpdateValues.VendorContactId;
			returnApiPurchaseOrderUpdateValues.VendorCompanyAddressId = purchaseOrderUpdateValues.VendorCompanyAddressId;
			returnApiPurchaseOrderUpdateValues.IsDropShipped = purchaseOrderUpdateValues.IsDropShipped;
			returnApiPurchaseOrderUpdateValues.ShipToWarehouse = purchaseOrderUpdateValues.ShipToWarehouse;
			returnApiPurchaseOrderUpdateValues.ShipToCompanyId = purchaseOrderUpdateValues.ShipToCompanyId;
			returnApiPurchaseOrderUpdateValues.ShipToCompanyAddressId = purchaseOrderUpdateValues.ShipToCompanyAddressId;
			returnApiPurchaseOrderUpdateValues.PoNumber = purchaseOrderUpdateValues.PoNumber;
			returnApiPurchaseOrderUpdateValues.PurchaseDate = purchaseOrderUpdateValues.PurchaseDate;
			returnApiPurchaseOrderUpdateValues.VendorOrderNumber = purchaseOrderUpdateValues.VendorOrderNumber;
			returnApiPurchaseOrderUpdateValues.VendorInvoiceNumber = purchaseOrderUpdateValues.VendorInvoiceNumber;
			returnApiPurchaseOrderUpdateValues.BillingTerms = purchaseOrderUpdateValues.BillingTerms;
			// FreightCost and Total are copied as given. Nothing here recomputes the total from
			// freight or line items.
			returnApiPurchaseOrderUpdateValues.FreightCost = purchaseOrderUpdateValues.FreightCost;
			returnApiPurchaseOrderUpdateValues.Total = purchaseOrderUpdateValues.Total;
			returnApiPurchaseOrderUpdateValues.Location = purchaseOrderUpdateValues.Location;
			returnApiPurchaseOrderUpdateValues.BusinessUnit = purchaseOrderUpdateValues.BusinessUnit;
			returnApiPurchaseOrderUpdateValues.EnteredBy = purchaseOrderUpdateValues.EnteredBy;
			returnApiPurchaseOrderUpdateValues.ShipmentMethod = purchaseOrderUpdateValues.ShipmentMethod;
			returnApiPurchaseOrderUpdateValues.ShipDate = purchaseOrderUpdateValues.ShipDate;
			returnApiPurchaseOrderUpdateValues.TrackingNumber = purchaseOrderUpdateValues.TrackingNumber;
			returnApiPurchaseOrderUpdateValues.ShippingInstructions = purchaseOrderUpdateValues.ShippingInstructions;
			// IsClosed and DateClosed are copied separately, with no check that they agree. A
			// closed flag without a date passes through unchanged.
			returnApiPurchaseOrderUpdateValues.IsClosed = purchaseOrderUpdateValues.IsClosed;
			returnApiPurchaseOrderUpdateValues.DateClosed = purchaseOrderUpdateValues.DateClosed;
			// The drop-ship address is converted only when present. Otherwise the service property
			// keeps its default. GetApiDropShipAddress also returns null for null input, so this
			// guard only skips the call.
			if ( purchaseOrderUpdateValues.DropShipAddress != null )
				returnApiPurchaseOrderUpdateValues.DropShipAddress = this.GetApiDropShipAddress( purchaseOrderUpdateValues.DropShipAddress, new DorteRen.PurchasingApiService.DropShipAddress() );
			return returnApiPurchaseOrderUpdateValues;

		}

		/// <summary>
		/// Reverse of GetApiPurchaseOrderUpdateValues. It builds local update values field by field
		/// and converts any drop-ship address through GetLocalDropShipAddress.
		/// </summary>
		internal PurchaseOrderUpdateValues GetLocalPurchaseOrderUpdateValues( DorteRen.PurchasingApiService.PurchaseOrderUpdateValues purchaseOrderUpdateValues )
		{
			// Null service values map to null.
			if ( purchaseOrderUpdateValues == null )
				return null;

			PurchaseOrderUpdateValues returnPurchaseOrderUpdateValues = new PurchaseOrderUpdateValues();
			returnPurchaseOrderUpdateValues.Id = purchaseOrderUpdateValues.Id;
			returnPurchaseOrderUpdateValues.VendorCompanyId = purchaseOrderUpdateValues.VendorCompanyId;
			returnPurchaseOrderUpdateValues.VendorContactId = purchaseOrderUpdateValues.VendorContactId;
			returnPurchaseOrderUpdateValues.VendorCompanyAddressId = purchaseOrderUpdateValues.VendorCompanyAddressId;
			returnPurchaseOrderUpdateValues.IsDropShipped = purchaseOrderUpdateValues.IsDropShipped;
			returnPurchaseOrderUpdateValues.ShipToWarehouse = purchaseOrderUpdateValues.ShipToWarehouse;
			returnPurchaseOrderUpdateValues.ShipToCompanyId = purchaseOrderUpdateValues.ShipToCompanyId;
			returnPurchaseOrderUpdateValues.ShipToCompanyAddressId = purchaseOrderUpdateValues.ShipToCompanyAddressId;
			returnPurchaseOrderUpdateValues.PoNumber = purchaseOrderUpdateValues.PoNumber;
			returnPurchaseOrderUpdateValues.PurchaseDate = purchaseOrderUpdateValues.PurchaseDate;
			returnPurchaseOrderUpdateValues.VendorOrderNumber = purchaseOrderUpdateValues.VendorOrderNumber;
			returnPurchaseOrderUpdateValues.VendorInvoiceNumber = purchaseOrderUpdateValues.VendorInvoiceNumber;
			returnPurchaseOrderUpdateValues.BillingTerms = purchaseOrderUpdateValues.BillingTerms;
			returnPurchaseOrderUpdateValues.FreightCost = purchaseOrderUpdateValues.FreightCost;
			returnPurchaseOrderUpdateValues.Total = purchaseOrderUpdateValues.Total;
			returnPurchaseOrderUpdateValues.Location = purchaseOrderUpdateValues.Location;
			returnPurchaseOrderUpdateValues.BusinessUnit = purchaseOrderUpdateValues.BusinessUnit;
			returnPurchaseOrderUpdateValues.EnteredBy = purchaseOrderUpdateValues.EnteredBy;
			returnPurchaseOrderUpdateValues.ShipmentMethod = purchaseOrderUpdateValues.ShipmentMethod;
			returnPurchaseOrderUpdateValues.ShipDate = purchaseOrderUpdateValues.ShipDate;
			returnPurchaseOrderUpdateValues.TrackingNumber = purchaseOrderUpdateValues.TrackingNumber;
			returnPurchaseOrderUpdateValues.ShippingInstructions = purchaseOrderUpdateValues.ShippingInstructions;
			returnPurchaseOrderUpdateValues.IsClosed = purchaseOrderUpdateValues.IsClosed;
			returnPurchaseOrderUpdateValues.DateClosed = purchaseOrderUpdateValues.DateClosed;
			// The nested address is converted only when the service object carries one, mirroring
			// the API direction.
			if ( purchaseOrderUpdateValues.DropShipAddress != null )
				returnPurchaseOrderUpdateValues.DropShipAddress = this.GetLocalDropShipAddress( purchaseOrderUpdateValues.DropShipAddress );
			return returnPurchaseOrderUpdateValues;

		}

		/// <summary>
		/// Builds a new service DropShipAddress with the same eleven fields as the purchasing
		/// company address. GetApiPurchaseOrderUpdateValues calls it for the drop-ship address of
		/// an order update.
		/// </summary>
		internal DorteRen.PurchasingApiService.DropShipAddress GetApiDropShipAddress( DropShipAddress dropShipAddress, DorteRen.PurchasingApiService.DropShipAddress api2DropShipAddress )
		{
			// A null address maps to null. Callers in this file check for null first, so this
			// check protects direct callers.
			if ( dropShipAddress == null )
				return null;

			return new DorteRen.PurchasingApiService.DropShipAddress()
			{
				Id = dropShipAddress.Id,
				ContactName = dropShipAddress.ContactName,
				POPhone = dropShipAddress.POPhone,
				PhoneExt = dropShipAddress.PhoneExt,
				SiteName = dropShipAddress.SiteName,
				StreetLine1 = dropShipAddress.StreetLine1,
				StreetLine2 = dropShipAddress.StreetLine2,
				City = dropShipAddress.City,
				Country = dropShipAddress.Country,
				State = dropShipAddress.State,
				Zip = dropShipAddress.Zip
			};

		}

		/// <summary>
		/// Reverse of GetApiDropShipAddress. It creates a local DropShipAddress and copies the
		/// eleven fields by name.
		/// </summary>
		internal DropShipAddress GetLocalDropShipAddress( DorteRen.PurchasingApiService.DropShipAddress dropShipAddress )
		{
			// Null in, null out, so a missing drop-ship address on the service side stays missing
			// locally.
			if ( dropShipAddress == null )
				return null;

			return new DropShipAddress()
			{
				Id = dropShipAddress.Id,
				ContactName = dropShipAddress.ContactName,
				POPhone = dropShipAddress.POPhone,
				PhoneExt = dropShipAddress.PhoneExt,
				SiteName = dropShipAddress.SiteName,
				StreetLine1 = dropShipAddress.StreetLine1,
				StreetLine2 = dropShipAddress.StreetLine2,
				City = dropShipAddress.City,
				Country = dropShipAddress.Country,
				State = dropShipAddress.State,
				Zip = dropShipAddress.Zip
			};

		}

		/// <summary>
		/// Converts a local product demand into the service type. Nested references are passed to
		/// their own converters, and the product class goes through GetEnumValue. The quantity,
		/// pricing, billing, shipping, audit and linked-record fields are copied as they are.
		/// </summary>
		internal DorteRen.PurchasingApiService.ProductDemand GetApiProductDemand( ProductDemand productDemand, DorteRen.PurchasingApiService.ProductDemand api2ProductDemand )
		{
			// A null demand maps to null before any nested conversion runs.
			if ( productDemand == null )
				return null;

			DorteRen.PurchasingApiService.ProductDemand returnApiProductDemand = new DorteRen.PurchasingApiService.ProductDemand();
			returnApiProductDemand.Id = productDemand.Id;
			returnApiProductDemand.ItemIdentifier = productDemand.ItemIdentifier;
			// The local ProductClass is turned into text with ToString, and that name is handed to
			// GetEnumValue for the service ItemClass. The mapping therefore goes by member name,
			// not numeric value, and renaming a member on either side changes which service value,
			// if any, the demand gets.
			if ( productDemand.ProductClass != null )
				returnApiProductDemand.ProductClass = GetEnumValue<PurchasingApiService.ItemClass>( productDemand.ProductClass.ToString() );
			// The vendor company is converted through GetApiCompanyReference, and only when one is
			// set. Otherwise VendorCompany keeps the service type's default.
			if ( productDemand.VendorCompany != null )
				returnApiProductDemand.VendorCompany = this.GetApiCompanyReference( productDemand.VendorCompany, new DorteRen.PurchasingApiService.CompanyReference() );
			returnApiProductDemand.VendorSKU = productDemand.VendorSKU;
			returnApiProductDemand.Manufacturer = productDemand.Manufacturer;
			returnApiProductDemand.ManufacturerPartNumber = productDemand.ManufacturerPartNumber;
			returnApiProductDemand.Location = productDemand.Location;
			returnApiProductDemand.BusinessUnit = productDemand.BusinessUnit;
			returnApiProductDemand.ShipToWarehouse = productDemand.ShipToWarehouse;
			returnApiProductDemand.ShipToWarehouseBin = productDemand.ShipToWarehouseBin;
			// The ship-to company, address and contact each have their own guard and converter.
			// Any subset of them can be present, and each missing one is simply left unset.
			if ( productDemand.ShipToCompany != null )
				returnApiProductDemand.ShipToCompany = this.GetApiCompanyReference( productDemand.ShipToCompany, new DorteRen.PurchasingApiService.CompanyReference() );
			if ( productDemand.ShipToCompanyAddress != null )
				returnApiProductDemand.ShipToCompanyAddress = this.GetApiPurchasingCompanyAddress( productDemand.ShipToCompanyAddress, new DorteRen.PurchasingApiService.PurchasingCompanyAddress() );
			if ( productDemand.ShipToContact != null )
				returnApiProductDemand.ShipToContact = this.GetApiContactReference( productDemand.ShipToContact, new DorteRen.PurchasingApiService.ContactReference() );
			// The quantity fields are copied independently. QuantityToOrder is not derived here
			// from the committed, already-ordered or stock-satisfied amounts, so whatever relation
			// the caller set up between them is passed on unchanged.
			returnApiProductDemand.QuantityCommitted = productDemand.QuantityCommitted;
			returnApiProductDemand.QuantityAlreadyOrdered = productDemand.QuantityAlreadyOrdered;
			returnApiProductDemand.QuantitySatisfiedByWarehouseStock = productDemand.QuantitySatisfiedByWarehouseStock;
			returnApiProductDemand.QuantityToOrder = productDemand.QuantityToOrder;
			returnApiProductDemand.MinimumStockLevelForItem = productDemand.MinimumStockLevelForItem;
			returnApiProductDemand.Description = productDemand.Description;
			returnApiProductDemand.ItemDescription = productDemand.ItemDescription;
			// Unit and product price and cost are copied separately. No value is calculated from
			// quantity times unit amount in this method.
			returnApiProductDemand.UnitPrice = productDemand.UnitPrice;
			returnApiProductDemand.UnitCost = productDemand.UnitCost;
			returnApiProductDemand.ProductPrice = productDemand.ProductPrice;
			returnApiProductDemand.ProductCost = productDemand.ProductCost;
			returnApiProductDemand.IsBillable = productDemand.IsBillable;
			returnApiProductDemand.IsInvoiced = productDemand.IsInvoiced;
			returnApiProductDemand.IsTaxable = productDemand.IsTaxable;
			returnApiProductDemand.SerialNumber = productDemand.SerialNumber;
			returnApiProductDemand.IsDropShipped = productDemand.IsDropShipped;
			returnApiProductDemand.IsSpecialOrdered = productDemand.IsSpecialOrdered;
			returnApiProductDemand.ShipmentMethod = productDemand.ShipmentMethod;
			returnApiProductDemand.TrackingNumber = productDemand.TrackingNumber;
			returnApiProductDemand.InternalNotes = productDemand.InternalNotes;
			// CreatedOn, UpdatedOn and UpdatedBy are copied from the local object rather than
			// stamped with the current time or user. The service receives whatever audit values
			// the caller already holds.
			returnApiProductDemand.CreatedOn = productDemand.CreatedOn;
			returnApiProductDemand.UpdatedOn = productDemand.UpdatedOn;
			returnApiProductDemand.UpdatedBy = productDemand.UpdatedBy;
			returnApiProductDemand.ServiceTicketNumber = productDemand.ServiceTicketNumber;
			returnApiProductDemand.Project = productDemand.Project;
			returnApiProductDemand.ProjectId = productDemand.ProjectId;
			returnApiProductDemand.Opportunity = productDemand.Opportunity;
			returnApiProductDemand.OpportunityId = productDemand.OpportunityId;
			returnApiProductDemand.SalesOrderNumber = productDemand.SalesOrderNumber;
			returnApiProductDemand.InvoiceId = productDemand.InvoiceId;
			returnApiProductDemand.InvoiceNumber = productDemand.InvoiceNumber;
			returnApiProductDemand.Agreement = productDemand.Agreement;
			returnApiProductDemand.AgreementId = productDemand.AgreementId;
			return returnApiProductDemand;

		}

		/// <summary>
		/// Reverse of GetApiProductDemand. It builds a local ProductDemand, converting the nested
		/// vendor, ship-to company, address and contact with the GetLocal converters and mapping
		/// the service ItemClass back by name.
		/// </summary>
		internal ProductDemand GetLocalProductDemand( DorteRen.PurchasingApiService.ProductDemand productDemand )
		{
			// A null service demand maps to null.
			if ( productDemand == null )
				return null;

			ProductDemand returnProductDemand = new ProductDemand();
			returnProductDemand.Id = productDemand.Id;
			returnProductDemand.ItemIdentifier = productDemand.ItemIdentifier;
			// The service ProductClass is passed to GetEnumValue by its member name, so the local
			// ItemClass must use the same spelling for the value to carry over.
			if ( productDemand.ProductClass != null )
				returnProductDemand.ProductClass = GetEnumValue<ItemClass>( productDemand.ProductClass.ToString() );
			// The vendor company goes through GetLocalCompanyReference only when present. The
			// ship-to references below follow the same present-only pattern.
			if ( productDemand.VendorCompany != null )
				returnProductDemand.VendorCompany = this.GetLocalCompanyReference( productDemand.VendorCompany );
			returnProductDemand.VendorSKU = productDemand.VendorSKU;
			returnProductDemand.Manufacturer = productDemand.Manufacturer;
			returnProductDemand.ManufacturerPartNumber = productDemand.ManufacturerPartNumber;
			returnProductDemand.Location = productDemand.Location;
			returnProductDemand.BusinessUnit = productDemand.BusinessUnit;
			returnProductDemand.ShipToWarehouse = productDemand.ShipToWarehouse;
			returnProductDemand.ShipToWarehouseBin = productDemand.ShipToWarehouseBin;
			if ( productDemand.ShipToCompany != null )
				returnProductDemand.ShipToCompany = this.GetLocalCompanyReference( productDemand.ShipToCompany );
			if ( productDemand.ShipToCompanyAddress != null )
				returnProductDemand.ShipToCompanyAddress = this.GetLocalPurchasingCompanyAddress( productDemand.ShipToCompanyAddress );
			if ( productDemand.ShipToContact != null )
				returnProductDemand.ShipToContact = this.GetLocalContactReference( productDemand.ShipToContact );
			// As in the API direction, all quantity fields arrive verbatim from the service object
			// with no recalculation.
			returnProductDemand.QuantityCommitted = productDemand.QuantityCommitted;
			returnProductDemand.QuantityAlreadyOrdered = productDemand.QuantityAlreadyOrdered;
			returnProductDemand.QuantitySatisfiedByWarehouseStock = productDemand.QuantitySatisfiedByWarehouseStock;
			returnProductDemand.QuantityToOrder = productDemand.QuantityToOrder;
			returnProductDemand.MinimumStockLevelForItem = productDemand.MinimumStockLevelForItem;
			returnProductDemand.Description = productDemand.Description;
			returnProductDemand.ItemDescription = productDemand.ItemDescription;
			returnProductDemand.UnitPrice = productDemand.UnitPrice;
			returnProductDemand.UnitCost = productDemand.UnitCost;
			returnProductDemand.ProductPrice = productDemand.ProductPrice;
			returnProductDemand.ProductCost = productDemand.ProductCost;
			returnProductDemand.IsBillable = productDemand.IsBillable;
			returnProductDemand.IsInvoiced = productDemand.IsInvoiced;
			returnProductDemand.IsTaxable = productDemand.IsTaxable;
			returnProductDemand.SerialNumber = productDemand.SerialNumber;
			returnProductDemand.IsDropShipped = productDemand.IsDropShipped;
			returnProductDemand.IsSpecialOrdered = productDemand.IsSpecialOrdered;
			returnProductDemand.ShipmentMethod = productDemand.ShipmentMethod;
			returnProductDemand.TrackingNumber = productDemand.TrackingNumber;
			returnProductDemand.InternalNotes = productDemand.InternalNotes;
			returnProductDemand.CreatedOn = productDemand.CreatedOn;
			returnProductDemand.UpdatedOn = productDemand.UpdatedOn;
			returnProductDemand.UpdatedBy = productDemand.UpdatedBy;
			returnProductDemand.ServiceTicketNumber = productDemand.ServiceTicketNumber;
			returnProductDemand.Project = productDemand.Project;
			returnProductDemand.ProjectId = productDemand.ProjectId;
			returnProductDemand.Opportunity = productDemand.Opportunity;
			returnProductDemand.OpportunityId = productDemand.OpportunityId;
			returnProductDemand.SalesOrderNumber = productDemand.SalesOrderNumber;
			returnProductDemand.InvoiceId = productDemand.InvoiceId;
			returnProductDemand.InvoiceNumber = productDemand.InvoiceNumber;
			returnProductDemand.Agreement = productDemand.Agreement;
			returnProductDemand.AgreementId = productDemand.AgreementId;
			return returnProductDemand;

		}

		/// <summary>
		/// Converts a product demand reference, which holds only an Id and the
		/// VerifyQuantityToOrder value, into a new service object.
		/// </summary>
		internal DorteRen.PurchasingApiService.ProductDemandReference GetApiProductDemandReference( ProductDemandReference productDemandReference, DorteRen.PurchasingApiService.ProductDemandReference api2ProductDemandReference )
		{
			// A null reference maps to null.
			if ( productDemandReference == null )
				return null;

			return new DorteRen.PurchasingApiService.ProductDemandReference()
			{
				Id = productDemandReference.Id,
				VerifyQuantityToOrder = productDemandReference.VerifyQuantityToOrder
			};

		}

		/// <summary>
		/// Reverse of GetApiProductDemandReference. It copies the same two fields into a new local
		/// object.
		/// </summary>
		internal ProductDemandReference GetLocalProductDemandReference( DorteRen.PurchasingApiService.ProductDemandReference productDemandReference )
		{
			// Null input returns null.
			if ( productDemandReference == null )
				return null;

			return new ProductDemandReference()
			{
				Id = productDemandReference.Id,
				VerifyQuantityToOrder = productDemandReference.VerifyQuantityToOrder
			};

		}

		/// <summary>
		/// Copies a purchase order search result into the service type. Besides the ids, it carries
		/// display names for the vendor company, vendor contact and ship-to company, so a result
		/// can be shown without further lookups. All fields are flat; nothing nested is converted.
		/// </summary>
		internal DorteRen.PurchasingApiService.PurchaseOrderFindResult GetApiPurchaseOrderFindResult( PurchaseOrderFindResult purchaseOrderFindResult, DorteRen.PurchasingApiService.PurchaseOrderFindResult api2PurchaseOrderFindResult )
		{
			// A null find result maps to null.
			if ( purchaseOrderFindResult == null )
				return null;

			return new DorteRen.PurchasingApiService.PurchaseOrderFindResult()
			{
				Id = purchaseOrderFindResult.Id,
				VendorCompanyId = purchaseOrderFindResult.VendorCompanyId,
				VendorCompanyName = purchaseOrderFindResult.VendorCompanyName,
				VendorContactId = purchaseOrderFindResult.VendorContactId,
				VendorContactName = purchaseOrderFindResult.VendorContactName,
				VendorCompanyAddressId = purchaseOrderFindResult.VendorCompanyAddressId,
				VendorOrderNumber = purchaseOrderFindResult.VendorOrderNumber,
				VendorInvoiceNumber = purchaseOrderFindResult.VendorInvoiceNumber,
				IsDropShipped = purchaseOrderFindResult.IsDropShipped,
				ShipToWarehouse = purchaseOrderFindResult.ShipToWarehouse,
				ShipToCompanyId = purchaseOrderFindResult.ShipToCompanyId,
				ShipToCompanyName = purchaseOrderFindResult.ShipToCompanyName,
				ShipToCompanyAddressId = purchaseOrderFindResult.ShipToCompanyAddressId,
				PurchaseDate = purchaseOrderFindResult.PurchaseDate,
				Total = purchaseOrderFindResult.Total,
				FreightCost = purchaseOrderFindResult.FreightCost,
				ShipDate = purchaseOrderFindResult.ShipDate,
				TrackingNumber = purchaseOrderFindResult.TrackingNumber,
				ShipmentMethod = purchaseOrderFindResult.ShipmentMethod,
				ShippingInstructions = purchaseOrderFindResult.ShippingInstructions,
				IsClosed = purchaseOrderFindResult.IsClosed,
				DateClosed = purchaseOrderFindResult.DateClosed,
				UpdateBy = purchaseOrderFindResult.UpdateBy,
				LastUpdated = purchaseOrderFindResult.LastUpdated
			};

		}

		/// <summary>
		/// Reverse of GetApiPurchaseOrderFindResult. It copies the same flat fields, including the
		/// display names and the UpdateBy and LastUpdated audit pair.
		/// </summary>
		internal PurchaseOrderFindResult GetLocalPurchaseOrderFindResult( DorteRen.PurchasingApiService.PurchaseOrderFindResult purchaseOrderFindResult )
		{
			// Null input returns null.
			if ( purchaseOrderFindResult == null )
				return null;

			return new PurchaseOrderFindResult()
			{
				Id = purchaseOrderFindResult.Id,
				VendorCompanyId = purchaseOrderFindResult.VendorCompanyId,
				VendorCompanyName = purchaseOrderFindResult.VendorCompanyName,
				VendorContactId = purchaseOrderFindResult.VendorContactId,
				VendorContactName = purchaseOrderFindResult.VendorContactName,
				VendorCompanyAddressId = purchaseOrderFindResult.VendorCompanyAddressId,
				VendorOrderNumber = purchaseOrderFindResult.VendorOrderNumber,
				VendorInvoiceNumber = purchaseOrderFindResult.VendorInvoiceNumber,
				IsDropShipped = purchaseOrderFindResult.IsDropShipped,
				ShipToWarehouse = purchaseOrderFindResult.ShipToWarehouse,
				ShipToCompanyId = purchaseOrderFindResult.ShipToCompanyId,
				ShipToCompanyName = purchaseOrderFindResult.ShipToCompanyName,
				ShipToCompanyAddressId = purchaseOrderFindResult.ShipToCompanyAddressId,
				PurchaseDate = purchaseOrderFindResult.PurchaseDate,
				Total = purchaseOrderFindResult.Total,
				FreightCost = purchaseOrderFindResult.FreightCost,
				ShipDate = purchaseOrderFindResult.ShipDate,
				TrackingNumber = purchaseOrderFindResult.TrackingNumber,
				ShipmentMethod = purchaseOrderFindResult.ShipmentMethod,
				ShippingInstructions = purchaseOrderFindResult.ShippingInstructions,
				IsClosed = purchaseOrderFindResult.IsClosed,
				DateClosed = purchaseOrderFindResult.DateClosed,
				UpdateBy = purchaseOrderFindResult.UpdateBy,
				LastUpdated = purchaseOrderFindResult.LastUpdated
			};

		}

		/// <summary>
		/// Converts a local report into the ReportingApiService type. The local Fields list becomes
		/// the service Field array, and each entry is converted through GetApiFieldInfo.
		/// </summary>
		internal DorteRen.ReportingApiService.Report GetApiReport( Report report, DorteRen.ReportingApiService.Report api2Report )
		{
			// A null report maps to null.
			if ( report == null )
				return null;

			DorteRen.ReportingApiService.Report returnApiReport = new DorteRen.ReportingApiService.Report();
			returnApiReport.Name = report.Name;
			returnApiReport.Id = report.Id;
			returnApiReport.Url = report.Url;
			returnApiReport.IsCustom = report.IsCustom;
			returnApiReport.VisibleFlag = report.VisibleFlag;
			returnApiReport.OpenNewWindowFlag = report.OpenNewWindowFlag;
			// The array is built only when the local list has entries. A null or empty Fields list
			// leaves Field at its default, so an empty list does not survive a round trip as an
			// empty array.
			if ( report.Fields != null && report.Fields.Count > 0 )
			{
				// The array is sized to the list count up front, and the index loop fills slot i
				// from list entry i. A report with three fields yields Field[0] through Field[2]
				// in the same order. A null entry in the list becomes a null slot, because
				// GetApiFieldInfo returns null for null.
				returnApiReport.Field = new ReportingApiService.FieldInfo[ report.Fields.Count ];
				for ( int count = 0; count < report.Fields.Count; count++ )
				{
					returnApiReport.Field[ count ] = this.GetApiFieldInfo( report.Fields[ count ], new DorteRen.ReportingApiService.FieldInfo() );
				}
			}
			return returnApiReport;

		}

		/// <summary>
		/// Reverse of GetApiReport. It copies the report's scalar fields and converts the service
		/// Field array back into a local Fields list.
		/// </summary>
		internal Report GetLocalReport( DorteRen.ReportingApiService.Report report )
		{
			// A null service report maps to null.
			if ( report == null )
				return null;

			Report returnReport = new Report();
			returnReport.Name = report.Name;
			returnReport.Id = report.Id;
			returnReport.Url = report.Url;
			returnReport.IsCustom = report.IsCustom;
			returnReport.VisibleFlag = report.VisibleFlag;
			returnReport.OpenNewWindowFlag = report.OpenNewWindowFlag;
			// Fields is created only when the service array has at least one element. A missing or
			// zero-length array leaves the local Fields list unset.
			if ( report.Field != null && report.Field.Length > 0 )
			{
				// Entries are appended in array order, each converted through GetLocalFieldInfo,
				// so list index i matches array index i.
				returnReport.Fields = new List<FieldInfo>();
				foreach ( ReportingApiService.FieldInfo fieldinfo in report.Field )
				{
					returnReport.Fields.Add( this.GetLocalFieldInfo( fieldinfo ) );
				}
			}
			return returnReport;

		}

		/// <summary>
		/// Converts a local field description into the service FieldInfo, copying Name and
		/// IsNullable and mapping Type by name.
		/// </summary>
		internal DorteRen.ReportingApiService.FieldInfo GetApiFieldInfo( FieldInfo fieldInfo, DorteRen.ReportingApiService.FieldInfo api2FieldInfo )
		{
			// A null field description maps to null. Inside GetApiReport, that leaves a null slot
			// in the Field array.
			if ( fieldInfo == null )
				return null;

			DorteRen.ReportingApiService.FieldInfo returnApiFieldInfo = new DorteRen.ReportingApiService.FieldInfo();
			returnApiFieldInfo.Name = fieldInfo.Name;
			// Type is converted only when set. Its member name is passed to GetEnumValue for the
			// service FindConditionsType, so both enums are tied together by their member names.
			if ( fieldInfo.Type != null )
				returnApiFieldInfo.Type = GetEnumValue<ReportingApiService.FindConditionsType>( fieldInfo.Type.ToString() );
			returnApiFieldInfo.IsNullable = fieldInfo.IsNullable;
			return returnApiFieldInfo;

		}

		/// <summary>
		/// Reverse of GetApiFieldInfo. It builds a local FieldInfo and maps the service
		/// FindConditionsType back to the local enum by member name.
		/// </summary>
		internal FieldInfo GetLocalFieldInfo( DorteRen.ReportingApiService.FieldInfo fieldInfo )
		{
			// Null input returns null. GetLocalReport adds that null to the list as it is.
			if ( fieldInfo == null )
				return null;

			FieldInfo returnFieldInfo = new FieldInfo();
			returnFieldInfo.Name = fieldInfo.Name;
			if ( fieldInfo.Type != null )
				returnFieldInfo.Type = GetEnumValue<FindConditionsType>( fieldInfo.Type.ToString() );
			returnFieldInfo.IsNullable = fieldInfo.IsNullable;
			return returnFieldInfo;

		}

		/// <summary>
		/// Converts a local result row into the service type. Number is copied directly, and the
		/// Values list becomes the service Value array, with each entry converted through
		/// GetApiFieldValue.
		/// </summary>
		internal DorteRen.ReportingApiService.ResultRow GetApiResultRow( ResultRow resultRow, DorteRen.ReportingApiService.ResultRow api2ResultRow )
		{
			// A null row maps to null.
			if ( resultRow == null )
				return null;

			DorteRen.ReportingApiService.ResultRow returnApiResultRow = new DorteRen.ReportingApiService.ResultRow();
			returnApiResultRow.Number = resultRow.Number;
			// The array is created only for a non-empty list. A row with no values, or a null
			// list, leaves Value at its default.
			if ( resultRow.Values != null && resultRow.Values.Count > 0 )
			{
				// The array is sized to the list count, and slot i is filled from entry i. A row
				// with two values produces Value[0] and Value[1] in list order.
				returnApiResultRow.Value = new ReportingApiService.FieldValue[ resultRow.Values.Count ];
				for ( int count = 0; count < resultRow.Values.Count; count++ )
				{
					returnApiResultRow.Value[ count ] = this.GetApiFieldValue( resultRow.Values[ count ], new DorteRen.ReportingApiService.FieldValue() );
				}
			}
			return returnApiResultRow;

		}

		/// <summary>
		/// Reverse of GetApiResultRow. It copies Number and rebuilds the Values list from the
		/// service Value array, converting each element through GetLocalFieldValue.
		/// </summary>
		internal ResultRow GetLocalResultRow( DorteRen.ReportingApiService.ResultRow resultRow )
		{
			// A null service row maps to null.
			if ( resultRow == null )
				return null;

			ResultRow returnResultRow = new ResultRow();
			returnResultRow.Number = resultRow.Number;
			// The local Values list exists only when the service array has elements. An empty
			// array leaves Values unset.
			if ( resultRow.Value != null && resultRow.Value.Length > 0 )
			{
				returnResultRow.Values = new List<FieldValue>();
				foreach ( ReportingApiService.FieldValue fieldValue in resultRow.Value )
				{
					returnResultRow.Values.Add( this.GetLocalFieldValue( fieldValue ) );
				}
			}
			return returnResultRow;

		}

		/// <summary>
		/// Converts a single local field value into the service FieldValue. It copies Name,
		/// IsNullable and Value, and maps Type by member name through GetEnumValue.
		/// </summary>
		internal DorteRen.ReportingApiService.FieldValue GetApiFieldValue( FieldValue fieldValue, DorteRen.ReportingApiService.FieldValue api2FieldValue )
		{
			// A null field value maps to null. Inside GetApiResultRow, that becomes a null array
			// slot.
			if ( fieldValue == null )
				return null;

			DorteRen.ReportingApiService.FieldValue returnApiFieldValue = new DorteRen.ReportingApiService.FieldValue();
			returnApiFieldValue.Name = fieldValue.Name;
			// As with FieldInfo, Type is mapped only when set and goes by the enum member's name,
			// not its numeric value.
			if ( fieldValue.Type != null )
				returnApiFieldValue.Type = GetEnumValue<ReportingApiService.FindConditionsType>( fieldValue.Type.ToString() );
			returnApiFieldValue.IsNullable = fieldValue.IsNullable;
			// Value is assigned as it is, with no conversion or formatting based on Type.
			returnApiFieldValue.Value = fieldValue.Value;
			return returnApiFieldValue;

		}

	}
}
