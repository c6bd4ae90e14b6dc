/*
 * Holds the fixed strings the DPD integration is built from: its system name, category and task
 * titles, setting names with the descriptions shown to users, and relative API resource paths. The
 * paths carry numbered placeholders that are filled in before a request is made.
 */
namespace Quaberia.SAAS.DPD
{
    internal static class Consts
    {
        internal const string SystemName = "DPD";

        internal static class Categories
        {
            internal const string DirectorySettings = "Directory Settings";
            internal const string DPD = "DPD Settings";
        }

        internal static class Tasks
        {
            internal const string ImportShipments = "Import Shipments";
            internal const string ExportLabels = "Export Labels";
        }

        /// <summary>
        /// Each setting name has a matching Description constant. The Country and Service
        /// descriptions tell users that a value present in their data wins over the setting.
        /// </summary>
        internal static class Settings
        {
            internal const string ShipmentID = "Shipment IDs";
            internal const string ShipmentIDDescription = "Required. Please provide valid DPD shipment ids.";

            internal const string OutputDirectory = "Output Directory";
            internal const string OutputDirectoryDescription = "Output your DPD labels to this directory.";

            internal const string LabelFormat = "Format";
            internal const string LabelFormatDescription = "Print the label from DPD in one of the following formats.";

            internal const string Country = "Country";
            internal const string CountryDescription = "Optionally select a specific delivery country. Please note, if a country is provided in your data then this setting will be ignored.";

            internal const string Service = "Service";
            internal const string ServiceDescription = "Optionally select a specific service. Please note, if a service is provided in your data then this setting will be ignored.";
        }


        internal static class API
        {
            /// <summary>
            /// The base address ends with a slash and none of the paths below starts with one, so
            /// joining the two gives a single separator.
            /// </summary>
            internal const string URL = "https://api.dpd.co.uk/";

            internal static class Authentication
            {
                internal const string GeoClient = "account/{0}";
            }

            internal static class Resources
            {
                internal const string Login = "user/?action=login";

                internal static class Shipment
                {
                    internal const string InsertShipment = "shipping/shipment";
                    /// <summary>
                    /// This is the same path as InsertShipment with test=true added to the query.
                    /// </summary>
                    internal const string ValidateShipment = "shipping/shipment?test=true";
                    /// <summary>
                    /// {0} is placed in the path just before the label segment.
                    /// </summary>
                    internal const string GetLabels = "shipping/shipment/{0}/label";
                }

                internal const string Countries = "shipping/country";
                /// <summary>
                /// {0} becomes the path segment that follows the country collection path.
                /// </summary>
                internal const string Country = "shipping/country/{0}";

                internal static class Services
                {
                    /// <summary>
                    /// Placeholders {0} to {4} take the parcel count, shipment type, total weight,
                    /// country code and postcode. {3} and {4} each appear twice, so the delivery
                    /// and collection details always get the same country code and postcode.
                    /// </summary>
                    internal const string ListOfServices = "shipping/network?businessUnit=0&deliveryDirection=1&numberOfParcels={0}&shipmentType={1}&totalWeight={2}&deliveryDetails.address.countryCode={3}&deliveryDetails.postcode={4}&collectionDetails.address.countryCode={3}&collectionDetails.address.postcode={4}";
                    /// <summary>
                    /// The same query as the service list, for the one service whose code {5}
                    /// forms the final path segment.
                    /// </summary>
                    internal const string Service = "shipping/network/{5}?businessUnit=0&deliveryDirection=1&numberOfParcels={0}&shipmentType={1}&totalWeight={2}&deliveryDetails.address.countryCode={3}&deliveryDetails.postcode={4}&collectionDetails.address.countryCode={3}&collectionDetails.address.postcode={4}";
                }
            }
        }
    }
}
