namespace DorteRen
{
    /// <summary>
    /// Defines external properties used to update a product demand.
    /// </summary>
    public class ProductDemandReference
    {
        /// <summary>
        /// Unique identifier for the product demand.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Total quantity that is to be ordered.
        /// </summary>
        public int VerifyQuantityToOrder { get; set; }
    }
}
