namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    /// <summary>
    /// How an alert rule's Match Value is compared with the alert text.
    /// </summary>
    public enum AlertMatchTypeEnum
    {
        Equals,
        Contains,
        StartsWith,
        EndsWith
    }

    /// <summary>
    /// Response to any prompts while saving a trader.
    /// </summary>
    public enum AlertResult
    {
        /// <summary>
        /// For when there is no result, ie 'Save()' was successful.
        /// </summary>
        NOTHING,
        OK,
        CANCEL,
        ABORT,
        RETRY,
        IGNORE,
        YES,
        YESALL,
        NO,
        CLOSE,
        HELP,
        BACKUP,
        PRINT,
        EMAIL,
        PRINTTEST,
        PRINTALL,
        CONTINUE,
        PROCEED
    }
}
