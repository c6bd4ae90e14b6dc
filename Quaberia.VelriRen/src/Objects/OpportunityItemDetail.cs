using DorteRen;
using System;
using System.Reflection;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public class OpportunityItemDetail : OpportunityItem
    {
        //Product is the only one we can do
        public Product ProductInfo { get; set; }

        public OpportunityItemDetail() : base()
        {
        }

        /// <summary>
        /// Copies every public property of the given item by reflection, so new members carry over
        /// without listing them. Properties that cannot be read or written are skipped silently,
        /// and a null item leaves the defaults.
        /// </summary>
        public OpportunityItemDetail(OpportunityItem opportunityItem) : base()
        {
            PropertyInfo[] opportunityItemProperties = typeof(OpportunityItem).GetProperties((BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public));
            if (opportunityItem != null)
            {
                foreach (PropertyInfo pi in opportunityItemProperties)
                {
                    try
                    {
                        object value = pi.GetValue(opportunityItem);

                        pi.SetValue(this, value);
                    }
                    catch
                    {
                        //Write off as we can't read/write some property types as they're not exposed externally
                    }
                }
            }
        }
    }
}
