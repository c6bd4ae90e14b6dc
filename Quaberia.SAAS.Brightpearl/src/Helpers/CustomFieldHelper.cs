namespace Quaberia.SAAS.Brightpearl.Helpers
{
    using System;
    using System.Collections.Generic;
    using Quaberia.Core.Interfaces;
    using Quaberia.SAAS.Brightpearl.Client;
    using Quaberia.SAAS.Brightpearl.Interfaces;
    using Quaberia.SAAS.Brightpearl.Objects;

    /// <summary>
    /// Reads and writes the custom fields of a record through its custom-field resource.
    /// </summary>
    public static class CustomFieldHelper
    {
        public static void GetCustomFields<T>(T record, BrightpearlApiClient client, ServiceEnum service, string resource) where T : IHasId, IHasCustomFields
        {
            var json = client.GetRaw(service, $"{resource}/{record.id}/custom-field");
            var fields = new List<PatchOperation>();

            if (json["response"] is Newtonsoft.Json.Linq.JObject values)
            {
                foreach (var field in values.Properties())
                {
                    fields.Add(new PatchOperation { op = PatchOperationEnum.add, path = "/" + field.Name, value = field.Value.ToString() });
                }
            }

            record.customFields = fields;
        }

        public static void SetCustomFields<T>(T record, BrightpearlApiClient client, ServiceEnum service, string resource, ILog log, string friendlyIdentifier) where T : IHasId, IHasCustomFields
        {
            if (record.customFields == null)
            {
                return;
            }

            foreach (var operation in record.customFields)
            {
                try
                {
                    client.Patch(service, $"{resource}/{record.id}/custom-field", operation);
                }
                catch (Exception ex)
                {
                    log.Warning($"Custom field {operation.path} of {friendlyIdentifier} was not set", ex);
                }
            }
        }
    }
}
