using System.Collections.Generic;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
	/// <summary>
	/// The price list object.
	/// </summary>
	[System.Serializable]
	public class PriceList : BaseObject
	{
		/// <summary>
		/// Gets or sets the prices.
		/// </summary>
		/// <value>The prices.</value>
		public PriceCollection Prices
		{
			get { return _prices; }
			set { _prices = value; }
		}

		/// <summary>
		/// Gets or sets the customers.
		/// </summary>
		/// <value>The customers.</value>
		[XmlArrayItem("AccountReference")] 
		public System.Collections.Generic.List<string> Customers
		{
			get { return _customers; }
			set { _customers = value; }
		}

		/// <summary>
		/// Gets or sets the suppliers.
		/// </summary>
		/// <value>The suppliers.</value>
		[XmlArrayItem("AccountReference")]
		public System.Collections.Generic.List<string> Suppliers
		{
			get { return _suppliers; }
			set { _suppliers = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [all records].
		/// </summary>
		/// <value><c>true</c> if [all records]; otherwise, <c>false</c>.</value>
		[XmlAttribute]
		public bool AllRecords
		{
			get { return _allRecords; }
			set { _allRecords = value; }
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the reference.
		/// </summary>
		/// <value>The reference.</value>
		public string Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}

		/// <summary>
		/// Gets or sets the currency.
		/// </summary>
		/// <value>The currency.</value>
		public string Currency
		{
			get { return _currency; }
			set { _currency = value; }
		}

		/// <summary>
		/// Gets or sets the exchange rate.
		/// </summary>
		/// <value>The exchange rate.</value>
		public decimal? ExchangeRate
		{
			get { return _exchangeRate; }
			set { _exchangeRate = value; }
		}

		/// <summary>
		/// Gets or sets the type of the price list.
		/// </summary>
		/// <value>The type.</value>
		public PriceListType? Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Constructor method, instantiates the prices collection.
		/// </summary>
		public PriceList()
		{
			// The field initialiser already creates a collection, so this replaces it with another
			// empty one.
			Prices = new PriceCollection();
		}

		/// <summary>
		/// This method is called to determine whether the customer collection
		/// should be serialized into xml.
		/// </summary>
		/// <returns>Success of serialize based on if there are customers.</returns>
		public bool ShouldSerializeCustomers() => Customers.Count > 0;

		/// <summary>
		/// This method is called to determine whether the supplier collection
		/// should be serialized into xml.
		/// </summary>
		/// <returns>Success of serialize based on if there are suppliers.</returns>
		public bool ShouldSerializeSuppliers() => Suppliers.Count > 0;

		/// <summary>
		/// The list fields start empty, so the ShouldSerialize checks work on a fresh object. A
		/// Customers or Suppliers setter given null makes those checks throw during serialisation.
		/// </summary>
		private bool _allRecords;
		private PriceCollection _prices = new PriceCollection();
		private string _name;
		private string _reference;
		private string _currency;
		private decimal? _exchangeRate;
		private PriceListType? _type;
		private System.Collections.Generic.List<string> _customers = new List<string>();
		private System.Collections.Generic.List<string> _suppliers = new List<string>();
	}
}
