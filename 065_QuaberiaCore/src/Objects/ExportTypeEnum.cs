namespace Quaberia.Core.Objects
{
    using System;

    /// <summary>
    /// Marked serialisable so it can be stored with task settings.
    /// </summary>
    [Serializable]
    public enum ExportTypeEnum
    {
        /// <summary>
        /// Records changed since they were last tracked.
        /// </summary>
        Modified,

        /// <summary>
        /// Only records that have not been seen before.
        /// </summary>
        New,

        /// <summary>
        /// Every record.
        /// </summary>
        All
    }
}
