using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.CRM.HubSpot.Api;

namespace Quaberia.CRM.HubSpot.Helpers
{
    /// <summary>
    /// Process-wide static cache with no locking and no refresh, so custom objects added to the
    /// portal after the first load are not seen.
    /// </summary>
    public static class ObjectTypeHelper
    {
        private static List<(String Id, String Singular, String Plural)> _objectTypes;
        private static Boolean _customObjectTypesInitialized;

        /// <summary>
        /// Creates the standard HubSpot objects if they don't exist
        /// </summary>
        private static void BuildStandardObjectTypesIfRequired()
        {
            if (_objectTypes == null)
            {
                // Each entry is Singular:Plural:Id; a label must not contain a colon or comma or
                // the split below misreads it.
                String csv = "Call:Calls:0-48," +
                             "Communication:Communications:0-18," +
                             "Company:Companies:0-2," +
                             "Contact:Contacts:0-1," +
                             "Deal:Deals:0-3," +
                             "Discount:Discounts:discounts," +
                             "Email:Emails:0-49," +
                             "Fee:Fees:fees," +
                             "Feedback submission:Feedback submissions:0-19," +
                             "Invoice:Invoices:invoice," +
                             "Line item:Line items:0-8," +
                             "Meeting:Meetings:0-47," +
                             "Note:Notes:0-4," +
                             "Payment:Payments:commerce_payments," +
                             "Postal mail:Postal mail:0-116," +
                             "Product:Products:0-7," +
                             "Quote:Quotes: 0-14," +
                             "Subscription:Subscriptions:subscriptions," +
                             "Task:Tasks:0-27," +
                             "Tax:Taxes:taxes," +
                             "Ticket:Tickets:0-5";
                String[] objectTypes = csv.Split(',');
                _objectTypes = new List<(String Id, String Singular, String Plural)>();
                foreach (var objectType in objectTypes)
                {
                    String[] split = objectType.Split(':');
                    String singular = split[0].Trim();
                    String plural = split[1].Trim();
                    // Trimming removes stray spaces such as the one in the Quote ID.
                    String id = split[2].Trim();

                    _objectTypes.Add((id, singular, plural));
                }
            }
        }

        /// <summary>
        /// Creates the custom HubSpot objects if they don't exist
        /// </summary>
        private static void BuildCustomObjectTypes(SchemaApi schemaApi)
        {
            // Guard for being called before the standard types are built; the callers shown always
            // build them first.
            if (_objectTypes == null) _objectTypes = new List<(String Id, String Singular, String Plural)>();

            var result = schemaApi.GetAllSchemas();
            foreach (var schema in result.Results)
            {
                // Custom schemas are appended after the standard types, so on a label clash the
                // standard type is found first.
                _objectTypes.Add((schema.ObjectTypeId, schema.Labels.Singular, schema.Labels.Plural));
            }

            // Set only after the schema call succeeds, so a failed call is retried on the next
            // miss.
            _customObjectTypesInitialized = true;
        }

        /// <summary>
        /// Gets the ID of an object type from HubSpot
        /// </summary>
        /// <param name="objectType">The object type - case insensitive - Can be the ID or the name</param>
        /// <returns>null if the object type couldn't be matched</returns>
        public static String GetId(String objectType, SchemaApi schemaApi)
        {
            // Labels are checked before IDs, so a label that equals another type's ID resolves to
            // the labelled type.
            var result = FindMatch(schemaApi, objectType, new List<Func<(String Id, String Singular, String Plural), String>> { (t) => t.Singular, (t) => t.Plural, (t) => t.Id });
            return result?.Id;
        }

        /// <summary>
        /// Gets the singular label of an object type from HubSpot
        /// </summary>
        /// <param name="objectType">The object type - case insensitive - Can be the ID or the name</param>
        /// <returns>null if the object type couldn't be matched</returns>
        public static String GetNameSingular(String objectType, SchemaApi schemaApi)
        {
            // The order of the selectors decides precedence: every standard type is tried on one
            // selector before moving to the next.
            var result = FindMatch(schemaApi, objectType, new List<Func<(String Id, String Singular, String Plural), String>> { (t) => t.Id, (t) => t.Plural, (t) => t.Singular });
            return result?.Singular;
        }

        /// <summary>
        /// Gets the singular label as lower case of an object type from HubSpot
        /// </summary>
        /// <param name="objectType">The object type - case insensitive - Can be the ID or the name</param>
        /// <returns>null if the object type couldn't be matched</returns>
        public static String GetNameSingularLower(String objectType, SchemaApi schemaApi) => GetNameSingular(objectType, schemaApi)?.ToLower();

        /// <summary>
        /// Gets the plural label of an object type from HubSpot
        /// </summary>
        /// <param name="objectType">The object type - case insensitive - Can be the ID or the name</param>
        /// <returns>null if the object type couldn't be matched</returns>
        public static String GetNamePlural(String objectType, SchemaApi schemaApi)
        {
            var result = FindMatch(schemaApi, objectType, new List<Func<(String Id, String Singular, String Plural), String>> { (t) => t.Id, (t) => t.Singular, (t) => t.Plural });
            return result?.Plural;
        }

        /// <summary>
        /// Gets the plural label as lower case of an object type from HubSpot
        /// </summary>
        /// <param name="objectType">The object type - case insensitive - Can be the ID or the name</param>
        /// <returns>null if the object type couldn't be matched</returns>
        public static String GetNamePluralLower(String objectType, SchemaApi schemaApi) => GetNamePlural(objectType, schemaApi)?.ToLower();

        /// <summary>
        /// Compares the ID of two object types
        /// </summary>
        /// <param name="objectType">Both can be ID of name</param>
        /// <returns></returns>
        public static Boolean AreEqual(String objectType1, String objectType2, SchemaApi schemaApi) => GetId(objectType1, schemaApi) == GetId(objectType2, schemaApi);

        /// <summary>
        /// Returns the first type matched, trying each selector in turn over all known types; null
        /// when nothing matches even after custom types load.
        /// </summary>
        private static (String Id, String Singular, String Plural)? FindMatch(SchemaApi schemaApi, String matchValue, List<Func<(String Id, String Singular, String Plural), String>> propertiesToSearch)
        {
            BuildStandardObjectTypesIfRequired();

            // Case insensitivity is handled by the comparison method call below
            matchValue = matchValue?.Trim();

            foreach (var property in propertiesToSearch)
            {
                // A null match value throws NullReferenceException here, since the string to call
                // Equals on is the null value.
                var result = _objectTypes.FirstOrDefault(t => property(t).Equals(matchValue, StringComparison.OrdinalIgnoreCase));
                // A default tuple of three nulls signals that FirstOrDefault found nothing.
                if (result != (null, null, null)) return result;
            }

            // Custom schemas are fetched at most once; the recursive call cannot recurse again
            // because the flag is then set.
            if (!_customObjectTypesInitialized)
            {
                BuildCustomObjectTypes(schemaApi);

                // Try again with the custom objects
                return FindMatch(schemaApi, matchValue, propertiesToSearch);
            }

            return null;
        }

        public static List<(String Id, String Singular, String Plural)> GetAllObjectTypes(SchemaApi schemaApi)
        {
            BuildStandardObjectTypesIfRequired();

            if (!_customObjectTypesInitialized)
            {
                BuildCustomObjectTypes(schemaApi);
            }

            // A copy is returned so callers cannot change the shared cache.
            return new List<(String Id, String Singular, String Plural)>(_objectTypes);
        }
    }
}
