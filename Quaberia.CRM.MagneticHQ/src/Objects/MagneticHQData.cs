/*
 * Root container for exported or imported Magnetic HQ records: customer and supplier lists,
 * purchase order and tax invoice lists, an optional Error and a Total count. XmlSerializer calls
 * the ShouldSerialize methods by naming convention, so empty lists and a null Error are left out
 * of the XML. Total has no such method and is always written.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.CRM.MagneticHQ.Objects
{
	[Serializable]
	public class MagneticHQData
	{
		public MagneticHQData()
		{
			this.Customers = new List<ContactCompany>();
			this.PurchaseOrders = new List<Order>();
			this.Suppliers = new List<ContactCompany>();
			this.TaxInvoices = new List<Order>();
			this.Total = 0;
		}

		/// <summary>
		/// Each entry is written as a Customer element inside Customers, for example
		/// &lt;Customers&gt;&lt;Customer&gt;…&lt;/Customer&gt;&lt;/Customers&gt;. The other lists
		/// follow the same pattern with their own element names.
		/// </summary>
		[XmlArrayItem("Customer")]
		public List<ContactCompany> Customers { get; set; }

		public Error Error { get; set; }

		[XmlArrayItem("PurchaseOrder")]
		public List<Order> PurchaseOrders { get; set; }

		[XmlArrayItem("Supplier")]
		public List<ContactCompany> Suppliers { get; set; }

		[XmlArrayItem("TaxInvoice")]
		public List<Order> TaxInvoices { get; set; }

		public int Total { get; set; }

		/// <summary>
		/// Returns true only when there is at least one customer, so an empty list produces no
		/// Customers element at all.
		/// </summary>
		public bool ShouldSerializeCustomers()
		{
			return this.Customers.Count > 0;
		}

		public bool ShouldSerializeError()
		{
			return this.Error != null;
		}

		public bool ShouldSerializePurchaseOrders()
		{
			return this.PurchaseOrders.Count > 0;
		}

		public bool ShouldSerializeSuppliers()
		{
			return this.Suppliers.Count > 0;
		}

		public bool ShouldSerializeTaxInvoices()
		{
			return this.TaxInvoices.Count > 0;
		}

		/// <summary>
		/// Replaces every list with a new empty one and resets Total to 0. Error is set to a fresh
		/// non-null object, so ShouldSerializeError returns true after this call.
		/// </summary>
		public void Clear()
		{
			this.Customers = new List<ContactCompany>();
			this.Error = new Error();
			this.PurchaseOrders = new List<Order>();
			this.Suppliers = new List<ContactCompany>();
			this.TaxInvoices = new List<Order>();
			this.Total = 0;
		}
	}
}
