/*
 * Wraps a Product and forwards its identifiers, name, item number, price and cost to it, while
 * quantity, adjusted price and discount live on the wrapper itself. HasErrors reports an error if
 * either the wrapper or the wrapped product has one.
 */
namespace Quaberia.Act.Objects
{
    public class OpportunityProduct : CustomFieldActObject
    {
		/// <summary>
		/// Every forwarding property reads and writes this object, so one passed in from outside is
		/// changed in place.
		/// </summary>
		private Product _product;

		public OpportunityProduct()
        {
            _product = new Product();
        }

		/// <summary>
		/// Indicates if the OpportunityProduct contains any errors.
		/// </summary>
		/// <returns>Indicates if the OpportunityProduct contains any errors.</returns>
		public override bool HasErrors()
		{
			// Depends on _product being non-null, which the parameterless constructor ensures.
			return base.HasErrors() || _product.HasErrors();
		}

		/// <summary>
		/// The given product is kept as is, not copied; a null product makes the forwarding
		/// properties and HasErrors throw.
		/// </summary>
		public OpportunityProduct(Product product)
        {
            _product = product;
        }

        public string ProductUniqueId
        {
            get { return _product.UniqueId; }
            set { _product.UniqueId = value; }
        }

        public string ProductId
        {
            get { return _product.Id; }
            set { _product.Id = value; }
        }

        public string Name
        {
            get { return _product.Name; }
            set { _product.Name = value; }
        }

        public string ItemNumber
        {
            get { return _product.ItemNumber; }
            set { _product.ItemNumber = value; }
        }

        /// <summary>
        /// Stored here, not on the product, so each opportunity line can have its own value.
        /// </summary>
        public decimal? AdjustedPrice { get; set; }

        public decimal? Price
        {
            get { return _product.Price; }
            set { _product.Price = value; }
        }

        public decimal? Quantity { get; set; }

        public decimal? Cost
        {
            get { return _product.Cost; }
            set { _product.Cost = value; }
        }

        public decimal? Discount { get; set; }

        /// <summary>
        /// This line item has no link form.
        /// </summary>
        public override Link AsLink()
        {
            return null;
        }
    }
}
