/*
 * Serializable export scope: modified records, new records, or all of them.
 */
using System;

namespace Quaberia.VelriRen.Settings
{
    [Serializable]
    public enum ExportTypeEnum
    {
        Modified,
        New,
        All
    }
}
