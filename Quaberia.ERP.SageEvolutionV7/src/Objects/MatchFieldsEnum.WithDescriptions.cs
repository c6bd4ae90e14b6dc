/*
 * Lists the customer fields that can be chosen for matching, each with a Description attribute
 * giving its display text.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Quaberia.ERP.SageEvolutionV7.Objects
{
    public enum MatchFieldsEnum
    {
        [Description("Name")]
        Name,
        [Description("Email")]
        Email,
        [Description("Identity Number")]
        IdentityNumber,
        [Description("Telephone")]
        Telephone,
        [Description("Cellphone")]
        Cellphone
    }
}
