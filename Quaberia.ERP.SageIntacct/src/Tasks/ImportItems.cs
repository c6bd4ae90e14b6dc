using System.Collections.Generic;
using Quaberia.Core.Attributes;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model.Import;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;

namespace Quaberia.ERP.SageIntacct.Tasks
{
    [Task("Import Items", "Workflow")]
    [HelpLink("sage-intacct/import-items.html")]
    public class ImportItems : SageIntacctBaseImportTask
    {
        /// <summary>
        /// Items are read from the "items" queue.
        /// </summary>
        public ImportItems() : base(fileType: "items")
        {
            Name = "Import Items";
        }

        /// <summary>
        /// Existing records are looked up by ITEMID, the same field that identifies a record once
        /// found, so each import item resolves to its own record. A new item carries its id in
        /// ITEMIDENTIFIER, which is copied into ITEMID only after the lookup.
        /// </summary>
        protected override string FindQueryFilterFieldName => "ITEMIDENTIFIER";
        protected override string IdFieldName => "ITEMID";
        public override string ObjectName => "ITEM";
        protected override string Root => "ITEMS";
        protected override string Row => "ITEM";
        protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.ITEM";

        protected override IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem) =>
            new Filter("ITEMID").SetEqualTo(importItem.Xml.GetString("ITEMIDENTIFIER"));

        protected override string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem) =>
            ItemHelper.GetFriendlyIdentifier(importItem);

        /// <summary>
        /// The ref parameter is not reassigned here; the helper receives the item by value and only
        /// its success flag and error list are returned.
        /// </summary>
        protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem) =>
            ItemHelper.PreValidate(importItem);

        protected override void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem) =>
            ItemHelper.ValidateAndPrepareImportQueueItem(importQueueItem.ImportItem);

        /// <summary>
        /// Create and update are both built from the item's raw Xml, so that Xml must already be
        /// prepared before either is called.
        /// </summary>
        protected override IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem) =>
            ItemHelper.GenerateCreateFunction(importItem.Xml);

        protected override IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem) =>
            ItemHelper.GenerateUpdateFunction(importItem.Xml);
    }
}
