/*
 * Copies a record's custom fields onto a Sage FieldCollection, using each field's Name as the
 * index. A missing record or an empty field list does nothing. A null collection logs a single
 * warning and sets nothing.
 */
using System;
using Pastel.Evolution;
using Quaberia.Core.Interfaces;
using Quaberia.ERP.SageEvolutionV7.Interface;
using Quaberia.ERP.SageEvolutionV7.Model;

namespace Quaberia.ERP.SageEvolutionV7.Helpers
{
    public static class CustomFieldHelper
    {
        public static void SetCustomFields<T>(FieldCollection sageFields, T quaberiaRecord, ILog log)
            where T : Model.BaseSageEvolutionObject, ICustomFieldObject
        {
            if (quaberiaRecord != null && quaberiaRecord.CustomFields != null && quaberiaRecord.CustomFields.Count > 0)
            {
                if (sageFields != null)
                {
                    foreach (CustomField customField in quaberiaRecord.CustomFields)
                    {
                        // Each field is tried on its own, so if the second of three throws, it is
                        // logged and the third is still set.
                        try
                        {
                            sageFields[customField.Name] = customField.Value;
                        }
                        catch (Exception ex)
                        {
                            log.Warning($"Failed to set the '{customField.Name}' custom field for {quaberiaRecord.GetFriendlyIdentifier()}: {ex.Message}");
                        }
                    }
                }
                else
                {
                    log.Warning($"Unable to set the custom fields for {quaberiaRecord.GetFriendlyIdentifier()}: The UserFields collection is null");
                }
            }
        }
    }
}
