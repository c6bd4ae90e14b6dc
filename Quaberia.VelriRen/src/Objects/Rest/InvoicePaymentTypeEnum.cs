/*
 * Payment or credit, with EnumMember values P and C for serializers that honour them.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum InvoicePaymentTypeEnum
    {
        [EnumMember(Value = "P")]
        payment,
        [EnumMember(Value = "C")]
        credit
    }
}
