/*
 * Holds the setting label for an integration report condition's error XPath.
 */
namespace Quaberia.Internet.Email.IntegrationReporting
{
    public static class Consts
    {
        // settings names
        public const string IntegrationReportConditionsErrorName = "Error XPath";
    }
}
