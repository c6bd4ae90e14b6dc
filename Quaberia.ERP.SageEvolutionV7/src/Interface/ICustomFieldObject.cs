/*
 * Exposes a settable list of custom fields, which CustomFieldHelper.SetCustomFields copies into
 * Sage.
 */
using System.Collections.Generic;
using Quaberia.ERP.SageEvolutionV7.Model;

namespace Quaberia.ERP.SageEvolutionV7.Interface
{
    public interface ICustomFieldObject
    {
        List<CustomField> CustomFields { get; set; }
    }
}
