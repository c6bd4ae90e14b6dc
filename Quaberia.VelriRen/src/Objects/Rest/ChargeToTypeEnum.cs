/*
 * Kinds of item a charge can target: service ticket, project ticket, charge code or activity.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum ChargeToTypeEnum
    {
        ServiceTicket,
        ProjectTicket,
        ChargeCode,
        Activity
    }
}
