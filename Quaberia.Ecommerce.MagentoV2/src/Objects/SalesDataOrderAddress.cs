using System;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// Carried as received: its members, other than those named here, are collected into CustomValues
    /// when read.
    /// </summary>
    [Serializable]
    public class SalesDataOrderAddress : CustomObject
    {
        public int? customer_address_id { get; set; }
    }
}
