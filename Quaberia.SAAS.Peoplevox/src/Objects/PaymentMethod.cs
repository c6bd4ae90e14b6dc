/*
 * Serializable holder for a single payment type name.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class PaymentMethod
    {
        public string PaymentType { get; set; }
    }
}
