using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Exports customer discount groups with their product group and stock item discounts; the work
    /// is done by ExportDiscountGroupsV2Runtime.
    /// </summary>
    [System.Serializable]
    [Task("Export Discount Groups", "Workflow")]
    [HelpLink("sage-200/export-discount-groups.html")]
    public class ExportDiscountGroupsV2 : BaseSdkExportTask
    {
        /// <summary>
        /// Export Settings: all discounts of each exported group, or only those created or updated.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All Discounts")]
        [Description("Export either all discounts related to the discount group, or only discounts that have been created or updated.")]
        public bool ExportAllDiscounts { get; set; }

        public ExportDiscountGroupsV2() : base("discount_groups")
        {
            Name = "Export Discount Groups";
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            return new ExportDiscountGroupsV2Runtime { ExportAllDiscounts = ExportAllDiscounts }.Run<ExportDiscountGroupsV2>(this, progress, log, input);
        }
    }
}
