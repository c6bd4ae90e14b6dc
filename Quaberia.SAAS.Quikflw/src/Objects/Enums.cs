/*
 * Options for export filtering and for choosing the live or sandbox environment. Members take
 * implicit values from 0 in declaration order, so reordering or inserting members shifts the
 * numbers of those after them.
 */
using System;

namespace Quaberia.SAAS.Quikflw.Objects
{
    [Serializable]
    public enum ExportTypeEnum
    {
        All,
        New,
        Modified
    }
    [Serializable]
    public enum ExportStatusEnum
    {
        Any,
        Draft,
        Sent,
        Accepted,
        Declined,
        Deprecated,
        Commenced,
        Completed
    }

    public enum QuikflwEnvironment
    {
        Live,
        Sandbox
    }
}
