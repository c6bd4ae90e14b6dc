namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Objects
{
    /// <summary>
    /// Represents the possible trader match fields for Dynamics 365 Business Central.
    /// </summary>
    public enum TraderMatchFieldsEnum
    {
        /// <summary>
        /// This option indicates that Quaberia will match the customer/supplier based on display name
        /// </summary>
        DisplayName,

        /// <summary>
        /// This option indicates that Quaberia will match the customer/supplier based on email
        /// </summary>
        Email,

        /// <summary>
        /// This option indicates that Quaberia will match the customer/supplier based on Phone Number
        /// </summary>
        PhoneNumber
    }
}
