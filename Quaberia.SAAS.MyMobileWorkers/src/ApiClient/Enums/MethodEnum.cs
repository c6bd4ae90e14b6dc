namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Enums
{
    /// <summary>
    /// The multiple options to define http method.
    /// </summary>
    public enum MethodEnum
    {
        /// <summary>
        /// Member order sets the underlying values 0, 1 and 2, so reordering changes the numbers.
        /// </summary>
        Download,
        Update,
        Upload
    }
}
