using System;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Base of the Sage 200 tasks that read the company database with SQL: the filter and sort of
    /// the query, and the highest OpLock read, so a later run exports only what changed since.
    /// </summary>
    [Serializable]
    public abstract class BaseSqlSage200Task : BaseSage200Task
    {
        [Browsable(false)]
        public QuaberiaObject Filter { get; set; }

        [Browsable(false)]
        public QuaberiaObject Sort { get; set; }

        [Category("Export Settings"), DisplayName("Last OpLock"), Description("The highest OpLock exported so far; only records changed after it are exported unless all records are.")]
        public long OpLock { get; set; }
    }
}
