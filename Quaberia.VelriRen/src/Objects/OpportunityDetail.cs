namespace Quaberia.VelriRen.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Quaberia.VelriRen.Interfaces;

    /// <summary>
    /// Opportunity extended with its line items wrapped as OpportunityItemDetail and, when built
    /// with a ProductApi, each item's product attached.
    /// </summary>
    [Serializable]
    public class OpportunityDetail : DorteRen.Opportunity, IVelriRenSearchableObject, IVelriRenTruthObject
    {
        private Dictionary<int, DorteRen.Product> _opportunityProducts;

        /// <summary>
        /// Carries the matching rules used when this object is searched for; nothing here sets it.
        /// </summary>
        public MatchConditions MatchConditions {get; set;}
        public string ExternalId { get; set; }
        public List<OpportunityItemDetail> OpportunityItemDetails { get; set; }
        public List<string> Messages { get; set; }

        /// <summary>
        /// Json.NET calls ShouldSerialize methods by name; returning false keeps the raw SDK item
        /// list out of output, since the wrapped list below carries the items.
        /// </summary>
        public virtual bool ShouldSerializeOpportunityItems()
        {
            return false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpportunityDetail"/> class.
        /// </summary>
        public OpportunityDetail()
        {
            // Every constructor chains here, so OpportunityItemDetails is never null, only empty
            // when the opportunity has no items.
            OpportunityItemDetails = new List<OpportunityItemDetail>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpportunityDetail"/> class.
        /// </summary>
        /// <param name="opportunity">The opportunity.</param>
        public OpportunityDetail(DorteRen.Opportunity opportunity)
            : this()
        {
            // Get the opportunity properties and copy them across
            PropertyInfo[] properties = opportunity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
            // Copies each public property by reflection. Properties without a setter, or whose set
            // fails, are skipped by the empty catch, so a partial copy raises no error.
            foreach (PropertyInfo thisProperty in properties)
            {
                try
                {
                    // Items are converted separately below, so the raw list is not copied across.
                    if (thisProperty.Name != "OpportunityItems")
                    {
                        object thisValue = thisProperty.GetValue(opportunity);
                        thisProperty.SetValue(this, thisValue);
                    }
                }
                catch{}
            }

            // Get any opportunity items and convert them to the detail
            if (opportunity.OpportunityItems != null)
            {
                foreach (DorteRen.OpportunityItem thisItem in opportunity.OpportunityItems)
                {
                    OpportunityItemDetails.Add(new OpportunityItemDetail(thisItem));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpportunityDetail"/> class.
        /// </summary>
        /// <param name="productApi">The product API.</param>
        /// <param name="opportunity">The opportunity.</param>
        /// <param name="successfullyRetrievedProducts">Whether the products were retrieved.</param>
        public OpportunityDetail(DorteRen.ProductApi productApi, DorteRen.Opportunity opportunity, out bool successfullyRetrievedProducts)
            : this(opportunity)
        {
            // The out flag stays false unless every lookup in the loop finishes.
            successfullyRetrievedProducts = false;
            // Cache keyed by product id, so an item id shared by several lines costs one API call.
            _opportunityProducts = new Dictionary<int, DorteRen.Product>();

            try
            {
                // Now try to get the products and attach the product to the opp item
                foreach(OpportunityItemDetail thisOpportunityItem in this.OpportunityItemDetails.Where(oi => oi.ItemId.HasValue))
                {
                    if (!_opportunityProducts.ContainsKey(thisOpportunityItem.ItemId.Value))
                    {
                        DorteRen.Product tmpProduct = productApi.GetProduct(thisOpportunityItem.ItemId.Value);
                        // Keyed by the id returned by the API; if that differs from the requested
                        // id, the check below finds nothing and the item is left without
                        // ProductInfo.
                        _opportunityProducts.Add(tmpProduct.Id, tmpProduct);
                    }
                    
                    if (_opportunityProducts.ContainsKey(thisOpportunityItem.ItemId.Value))
                    {
                        thisOpportunityItem.ProductInfo = _opportunityProducts[thisOpportunityItem.ItemId.Value];
                    }
                }

                // Reached only when no lookup threw; one failure stops the loop, leaving later
                // items without ProductInfo and the flag false.
                successfullyRetrievedProducts = true;
            }
            catch
            {
                successfullyRetrievedProducts = false;
            }
        }

        #region IVelriRenTruthObject Members

        /// <summary>
        /// Explicit implementation so the truth-object id maps onto the SDK opportunity's own Id.
        /// </summary>
        int IVelriRenTruthObject.Id
        {
            get
            {
                return this.Id;
            }
            set
            {
                this.Id = value;
            }
        }

        #endregion
    }
}
