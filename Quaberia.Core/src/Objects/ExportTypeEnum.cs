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
        All,

        /// <summary>
        /// Records whose op lock is above the stored one (Sage 200 price bands).
        /// </summary>
        OpLocks,

        /// <summary>
        /// Every record, in full (Sage 200 purchase orders).
        /// </summary>
        Full,

        /// <summary>
        /// Only records not exported before, even when they have changed (Sage 200 sales orders).
        /// </summary>
        AddNew,

        /// <summary>
        /// Records added since the last export (Sage 200 v10 sales orders).
        /// </summary>
        Added,

        /// <summary>
        /// Every live order (Sage 200 v10 allocation).
        /// </summary>
        Live,

        /// <summary>
        /// Every order (Sage 200 v12 allocation).
        /// </summary>
        Orders
    }
}
