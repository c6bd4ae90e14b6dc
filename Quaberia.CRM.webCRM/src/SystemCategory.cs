namespace Quaberia.CRM.webCRM
{
    /// <summary>
    /// The system categories the task library groups connector tasks under.
    /// </summary>
    internal static class SystemCategory
    {
        internal const string CRM = "CRM";
    }
}
