using System;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    /// <summary>
    /// Carried as received: its members are collected into CustomValues when read.
    /// </summary>
    [Serializable]
    public class GiftMessageDataMessage : CustomObject
    {
    }
}
