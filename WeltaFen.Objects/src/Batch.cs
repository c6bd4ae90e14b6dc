using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for Batch.
    /// </summary>
    [Serializable]
    public class Batch : BaseObject
    {
        /// <summary>
        /// Gets or sets warehouse.
        /// </summary>
        /// <value>The warehouse.</value>
        public string Warehouse { get; set; }

        /// <summary>
        /// Gets or sets bin.
        /// </summary>
        /// <value>The bin.</value>
        public string Bin { get; set; }

        /// <summary>
        /// Gets or sets identification no.
        /// </summary>
        /// <value>The identification no.</value>
        public string IdentificationNo { get; set; }

        /// <summary>
        /// Gets or sets quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public decimal Quantity { get; set; }

		/// <summary>
		/// Zero quantities are left out of XML; a negative quantity is still written.
		/// </summary>
		public bool ShouldSerializeQuantity()
		{
			// An explicit zero cannot be told apart from an unset value once serialized.
			return Quantity != decimal.Zero;
		}

        /// <summary>
        /// Gets or sets quantity allocated.
        /// </summary>
        /// <value>The quantity allocated.</value>
        public decimal QuantityAllocated { get; set; }

		/// <summary>
		/// Same zero-omission rule as Quantity.
		/// </summary>
		public bool ShouldSerializeQuantityAllocated()
		{
			return QuantityAllocated != decimal.Zero;
		}
        /// <summary>
        /// Gets the quantity despatched
        /// </summary>
        public decimal QuantityDespatched { get;  set; }

        /// <summary>
        /// Gets or sets type.
        /// </summary>
        /// <value>The type.</value>
        public TraceableTypeEnum Type { get; set; }

        /// <summary>
        /// Gets or sets attributes.
        /// </summary>
        /// <value>The attributes.</value>
        public AttributeCollection Attributes { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Batch"/> class.
        /// </summary>
        public Batch()
        {
            // IdentificationNo starts empty rather than null; Quantity starts at zero, so it is
            // not serialized.
            IdentificationNo = string.Empty;
            Quantity = decimal.Zero;
            // New batches default to non-traceable.
            Type = TraceableTypeEnum.NonTraceable;
            // Starts empty so attributes can be added at once.
            Attributes = new AttributeCollection();
        }
    }
}
