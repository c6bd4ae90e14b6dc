using System;
using System.ComponentModel;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// A query join that can be flagged to detect modifications in the joined table
    /// </summary>
    public class Sage200SdkJoin : Join
    {
        /// <summary>
        /// If true, this table will trigger a modification. So if anything in this table changes (and the workflow is set to) the record set will be returned (including the associated join details).
        /// </summary>
        [Category("Query Settings")]
        [DisplayName("Detect Modifications")]
        [Description("Set to true if modifications to the data within this table should result in the parent record being exported (only applies when the task is set to export modified records)")]
        public bool DetectModifications { get; set; }

        /// <summary>
        /// A public constructor that sets the default basic Join object
        /// </summary>
        public Sage200SdkJoin() : base()
        {
            DetectModifications = true;
        }

        /// <summary>
        /// Public constructor that accepts a base Quaberia Join object and populates it into this class
        /// </summary>
        /// <param name="join"></param>
        public Sage200SdkJoin(Join join)
            : base()
        {
            // A converted join also defaults to detecting changes; the plain Join carries no such
            // flag to copy.
            this.DetectModifications = true;

            // Only these join properties are copied; any other state on the source join is not
            // carried across.
            this.Comparison = join.Comparison;
            this.FromColumn = join.FromColumn;
            this.FromTable = join.FromTable;
            this.JoinType = join.JoinType;
            this.ToColumn = join.ToColumn;
            this.ToTable = join.ToTable;
            this.ToTableAlias = join.ToTableAlias;
        }
    }
}
