/*
 * Turns one incoming purchase order XML element into a PODOCUMENT import, plus sub import items
 * for the contacts it names, the ITEM inside each entry and its vendor. The overrides divide the
 * work among themselves. GenerateSubImports builds the sub items, the PreValidate methods and
 * SubImportItemsExist check them, and ValidateAndPrepareImportQueueItem fills defaults and records
 * errors on the queue item. The Generate*Function methods attach Intacct SDK functions to the
 * order and its sub items. HandleSubImportItems then copies the vendor's InternalId onto the
 * order's function, its lines and its XML, so it needs the order's Function and the vendor's
 * InternalId set first. Truth record lookups for purchase orders add DOCPARID and the parent id to
 * the key.
 */
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.Purchasing;
using Intacct.SDK.Xml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Tasks
{
    /// <summary>
    /// The three AutoCreate flags below are never read here except to be handed to the helper that
    /// builds each kind of sub import item.
    /// </summary>
    [HelpLink("sage-intacct/import-purchase-orders.html")]
    [Task("Import Purchase Orders", "Workflow")]
    public class ImportPurchaseOrders : SageIntacctBaseImportTask
    {
        #region Properties

        /// <summary>
        /// Passed to ContactHelper.GenerateImportItem for every contact sub item: DELIVERTO, BILLTO
        /// and SHIPTO on the order, and DISPLAYCONTACT, PAYTO and RETURNTO on its VENDOR.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Create Contacts")]
        [Description("Set this option to true to create a contact when one doesn't already exist.")]
        public Boolean AutoCreateContacts { get; set; }

        /// <summary>
        /// Passed to ItemHelper.GenerateImportItem for the nested ITEM of each purchase order
        /// entry.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Set this option to true to create an item when one doesn't already exist.")]
        public Boolean AutoCreateItems { get; set; }

        /// <summary>
        /// Passed to VendorHelper.GenerateImportItem for the order's single VENDOR element.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Auto Create Vendors")]
        [Description("Set this option to true to create a vendor when one doesn't already exist.")]
        public Boolean AutoCreateVendors { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// The base constructor receives "purchase_orders", and reprocessing is switched off for
        /// this task.
        /// </summary>
        public ImportPurchaseOrders()
            : base("purchase_orders")
        {
            Name = "Import Purchase Orders";
            PreventReprocessing = true;
        }

        #endregion Constructors

        #region SageIntacctBaseImportTask Overrides

        /// <summary>
        /// Fixed names the base task reads for this record type. Matches are searched by PONUMBER,
        /// DOCID is the id field, and rows are PODOCUMENT elements under PODOCUMENTS.
        /// </summary>
        protected override String FindQueryFilterFieldName
        {
            get { return "PONUMBER"; }
        }

        protected override String IdFieldName
        {
            get { return "DOCID"; }
        }

        public override String ObjectName
        {
            get { return "PODOCUMENT"; }
        }

        protected override String Root
        {
            get { return "PODOCUMENTS"; }
        }

        protected override String Row
        {
            get { return "PODOCUMENT"; }
        }

        /// <summary>
        /// This exact string is what the truth record overrides at the end compare against to take
        /// their purchase order path.
        /// </summary>
        protected override String TruthRecordTypeName
        {
            get { return "Quaberia.ERP.SageIntacct.PODOCUMENT"; }
        }

        protected override String FriendlyTypeName
        {
            get { return "purchase order"; }
        }

        protected override String GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem)
        {
            return PurchaseOrderHelper.GetFriendlyIdentifier(importItem);
        }

        // Note: We are able to instantiate these sub import items here, because we know we will not encounter any sub transactions like Bills. For example, a Bill sub transaction can have it's own sub items as well.
        protected override List<QuaberiaSageIntacctImportItem> GenerateSubImports(QuaberiaSageIntacctQueueItem queueItem)
        {
            // Sub items are added in a fixed order: order contacts first, then vendor contacts,
            // then one item per entry with an ITEM, and the vendor last.
            List<QuaberiaSageIntacctImportItem> subImports = new List<QuaberiaSageIntacctImportItem>();
            var purchaseOrderXml = queueItem.ImportItem.Xml;
            var vendorXml = purchaseOrderXml.Element("VENDOR");
            // The XPath is relative to the order element and uses the lowercase entry name, so
            // entries must sit directly under PODOCUMENTENTRIES.
            var purchaseOrderItemXmls = purchaseOrderXml.XPathSelectElements("PODOCUMENTENTRIES/podocumententry")?.ToList();

            AddContactToSubImportItems(ref subImports, purchaseOrderXml, "DELIVERTO");
            AddContactToSubImportItems(ref subImports, purchaseOrderXml, "BILLTO");
            AddContactToSubImportItems(ref subImports, purchaseOrderXml, "SHIPTO");

            if (vendorXml != null)
            {
                AddContactToSubImportItems(ref subImports, vendorXml, "DISPLAYCONTACT");
                AddContactToSubImportItems(ref subImports, vendorXml, "PAYTO");
                AddContactToSubImportItems(ref subImports, vendorXml, "RETURNTO");
            }

            // The index is the entry's position among all entries, not among those that have an
            // ITEM. If only entries 1 and 3 carry an ITEM, their sub items get indexes 1 and 3.
            for (var i = 0; i < purchaseOrderItemXmls.Count; i++)
            {
                var purchaseOrderItemXml = purchaseOrderItemXmls[i];

                if (purchaseOrderItemXml != null)
                    AddItemToSubImportItems(ref subImports, purchaseOrderItemXml, i + 1);
            }

            if (vendorXml != null)
                subImports.Add(VendorHelper.GenerateImportItem(vendorXml, 1, AutoCreateVendors));

            return subImports;
        }

        /// <summary>
        /// Adds nothing when the named child is absent. Index defaults to 1 and no caller here
        /// passes one, so every contact sub item gets index 1.
        /// </summary>
        private void AddContactToSubImportItems(ref List<QuaberiaSageIntacctImportItem> subImports, XElement xml, String contactElementName, Int32 index = 1)
        {
            var contactXml = xml.Element(contactElementName);

            if (contactXml != null)
                subImports.Add(ContactHelper.GenerateImportItem(contactXml, index, AutoCreateContacts));
        }

        private void AddItemToSubImportItems(ref List<QuaberiaSageIntacctImportItem> subImports, XElement purchaseOrderItemXml, Int32 index)
        {
            var itemXml = purchaseOrderItemXml.Element("ITEM");

            if (itemXml != null)
                subImports.Add(ItemHelper.GenerateImportItem(itemXml, index, AutoCreateItems, true));
        }

        protected override (Boolean, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem)
        {
            return PurchaseOrderHelper.PreValidate(ref importItem);
        }

        /// <summary>
        /// Groups sub items by truth type and runs the matching type check on each group,
        /// collecting every failure. Groups of any other type are passed over. The result is true
        /// only when no group added an error.
        /// </summary>
        protected override (Boolean, List<QuaberiaSageIntacctImportItemError>) PreValidateSubImportItems(ref QuaberiaSageIntacctQueueItem queueItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            foreach (var typeGroup in GroupSubImportItemsByTruthRecordTypeName(queueItem.SubImportItems))
            {
                var typeName = typeGroup.Key;

                switch (typeName)
                {
                    case "Quaberia.ERP.SageIntacct.CONTACT":
                        var contactsValidationResult = PreValidateContacts(typeGroup);

                        if (contactsValidationResult.result == false)
                            errors.AddRange(contactsValidationResult.errors);

                        break;

                    case "Quaberia.ERP.SageIntacct.ITEM":
                        var itemsValidationResult = PreValidateItems(typeGroup);

                        if (itemsValidationResult.result == false)
                            errors.AddRange(itemsValidationResult.errors);

                        break;

                    case "Quaberia.ERP.SageIntacct.VENDOR":
                        var vendorsValidationResult = PreValidateVendors(typeGroup);

                        if (vendorsValidationResult.result == false)
                            errors.AddRange(vendorsValidationResult.errors);

                        break;
                }
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Only sub items marked ShouldImport are checked. Those already found or not to be created
        /// pass without validation. The item and vendor versions below follow the same pattern.
        /// </summary>
        private (Boolean result, List<QuaberiaSageIntacctImportItemError> errors) PreValidateContacts(IGrouping<String, QuaberiaSageIntacctImportItem> contactsGroup)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            foreach (var contact in contactsGroup.Where(c => c.ShouldImport))
            {
                (bool result, List<QuaberiaSageIntacctImportItemError> errors) validationResult = ContactHelper.PreValidate(contact);

                if (validationResult.result == false)
                    errors.AddRange(validationResult.errors);
            }

            return (errors.Count == 0, errors);
        }

        private (Boolean result, List<QuaberiaSageIntacctImportItemError> errors) PreValidateItems(IGrouping<String, QuaberiaSageIntacctImportItem> itemsGroup)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            foreach (var item in itemsGroup.Where(i => i.ShouldImport))
            {
                (bool result, List<QuaberiaSageIntacctImportItemError> errors) validationResult = ItemHelper.PreValidate(item);

                if (validationResult.result == false)
                    errors.AddRange(validationResult.errors);
            }

            return (errors.Count == 0, errors);
        }

        private (Boolean result, List<QuaberiaSageIntacctImportItemError> errors) PreValidateVendors(IGrouping<String, QuaberiaSageIntacctImportItem> vendorsGroup)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            foreach (var vendor in vendorsGroup.Where(v => v.ShouldImport))
            {
                (bool result, List<QuaberiaSageIntacctImportItemError> errors) validationResult = VendorHelper.PreValidate(vendor);

                if (validationResult.result == false)
                    errors.AddRange(validationResult.errors);
            }

            return (errors.Count == 0, errors);
        }

        protected override IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem)
        {
            return PurchaseOrderHelper.GenerateFindQueryFilter(importItem);
        }

        /// <summary>
        /// For each contact, item or vendor, hands the sub item and its helper's find filter to
        /// CheckIfRecordExistsAndUpdateImportItem. The returned list is never added to here, so the
        /// result is always true with an empty list.
        /// </summary>
        protected override (Boolean, List<QuaberiaSageIntacctImportItemError>) SubImportItemsExist(ref QuaberiaSageIntacctQueueItem queueItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            foreach (var typeGroup in GroupSubImportItemsByTruthRecordTypeName(queueItem.SubImportItems))
            {
                var typeName = typeGroup.Key;
                Func<QuaberiaSageIntacctImportItem, IFilter> findQueryFilterFunc;

                switch (typeName)
                {
                    case "Quaberia.ERP.SageIntacct.CONTACT":
                        foreach (var contact in typeGroup)
                        {
                            findQueryFilterFunc = ContactHelper.GenerateFindQueryFilter;
                            CheckIfRecordExistsAndUpdateImportItem(contact, findQueryFilterFunc);
                        }

                        break;

                    case "Quaberia.ERP.SageIntacct.ITEM":
                        foreach (var item in typeGroup)
                        {
                            findQueryFilterFunc = ItemHelper.GenerateFindQueryFilter;
                            CheckIfRecordExistsAndUpdateImportItem(item, findQueryFilterFunc);
                        }
                        break;

                    case "Quaberia.ERP.SageIntacct.VENDOR":
                        foreach (var vendor in typeGroup)
                        {
                            findQueryFilterFunc = VendorHelper.GenerateFindQueryFilter;
                            CheckIfRecordExistsAndUpdateImportItem(vendor, findQueryFilterFunc);
                        }
                        break;
                }
            }

            return (errors.Count == 0, errors);
        }

        protected override void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem)
        {
            // Read once and shared by both entry loops below.
            var purchaseOrderEntryXmls = importQueueItem.ImportItem.Xml.XPathSelectElements("PODOCUMENTENTRIES/podocumententry")?.ToList();

            // Defaults and required field checks apply only to orders not found as existing.
            // Updates skip straight to the ITEMID copy loop.
            if (!importQueueItem.ImportItem.Exists)
            {
                // Both dates are given as today's date in month/day/year form, formatted with the
                // invariant culture so the separators do not depend on the machine's locale.
                importQueueItem.ImportItem.Xml.CheckElement("WHENDUE", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), false);
                importQueueItem.ImportItem.Xml.CheckElement("WHENCREATED", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), false);

                // Takes the VENDORID from the first vendor sub item's XML; when several vendor sub
                // items exist, the others are ignored.
                if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR"))
                    importQueueItem.ImportItem.Xml.CheckElement("CUSTVENDID", importQueueItem.SubImportItems.First(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR").Xml.GetString("VENDORID"), true);

                // An order with no entries still gets this error but runs zero loop passes, so no
                // per-entry errors follow.
                if (purchaseOrderEntryXmls.Count == 0)
                    importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"At least one '{"podocumententry"}' is required and must be provided.", true));

                for (var i = 0; i < purchaseOrderEntryXmls.Count; i++)
                {
                    var purchaseOrderEntryXml = purchaseOrderEntryXmls[i];

                    purchaseOrderEntryXml.CheckElement("UNIT", "Each");
                    // Builds a readable label used only in error messages for this entry.
                    var identifier = "";
                    var itemId = purchaseOrderEntryXml.GetString("ITEMID");
                    var itemIdentifier = purchaseOrderEntryXml.GetString("ITEMIDENTIFIER");

                    // The item id comes from the first non-empty of these, in order: entry ITEMID,
                    // entry ITEMIDENTIFIER, nested ITEM's ITEMID, nested ITEM's ITEMIDENTIFIER.
                    // With an empty ITEMID and ITEMIDENTIFIER "A100", itemId becomes "A100".
                    if (String.IsNullOrEmpty(itemId) && String.IsNullOrEmpty(itemIdentifier))
                    {
                        var itemXml = purchaseOrderEntryXml.Element("ITEM");

                        if (itemXml != null)
                        {
                            var itemItentifier = itemXml.GetString("ITEMIDENTIFIER");
                            var itemItemId = itemXml.GetString("ITEMID");
                            itemId = String.IsNullOrEmpty(itemItemId) ? itemItentifier : itemItemId;
                        }
                    }
                    else if (String.IsNullOrEmpty(itemId) && !String.IsNullOrEmpty(itemIdentifier))
                        itemId = itemIdentifier;

                    var lineNumber = purchaseOrderEntryXml.GetString("LINE_NO");

                    // An item id wins over a line number; with neither, the one-based position is
                    // used. No id and LINE_NO "4" gives "Purchase order item with line number
                    // '4'". No id, no line number and the third entry gives "Purchase order item
                    // at position 3".
                    if (!String.IsNullOrEmpty(itemId))
                        identifier = $"with item id '{itemId}'";
                    else if (!String.IsNullOrEmpty(lineNumber))
                        identifier = $"with line number '{lineNumber}'";

                    if (String.IsNullOrEmpty(identifier))
                        identifier = $"at position {i + 1}";

                    var prefix = $"Purchase order item {identifier}";

                    // Each missing field adds its own error, so an entry lacking all four required
                    // values produces four errors.
                    if (String.IsNullOrEmpty(purchaseOrderEntryXml.GetString("LOCATIONID")))
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{prefix}. '{"LOCATIONID"}' is required and must be provided.", true));

                    if (String.IsNullOrEmpty(purchaseOrderEntryXml.GetString("DEPARTMENTID")))
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{prefix}. '{"DEPARTMENTID"}' is required and must be provided.", true));

                    // Only a missing or unparsable value is reported. A price or quantity of zero
                    // or below passes this check because only HasValue is tested.
                    var price = purchaseOrderEntryXml.GetDecimal("PRICE");

                    if (!price.HasValue)
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{prefix}. '{"PRICE"}' is required and must be provided.", true));

                    var quantity = purchaseOrderEntryXml.GetDecimal("QUANTITY");

                    if (!quantity.HasValue)
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{prefix}. '{"QUANTITY"}' is required and must be provided.", true));
                }
            }

            // Runs for new and existing orders alike. An entry with neither ITEMID nor
            // ITEMIDENTIFIER takes its ITEMID from the nested ITEM, preferring that ITEM's ITEMID.
            // An entry that has only ITEMIDENTIFIER is left without ITEMID here.
            for (var i = 0; i < purchaseOrderEntryXmls.Count; i++)
            {
                var purchaseOrderEntryXml = purchaseOrderEntryXmls[i];
                var itemId = purchaseOrderEntryXml.GetString("ITEMID");
                var itemIdentifier = purchaseOrderEntryXml.GetString("ITEMIDENTIFIER");

                if (String.IsNullOrEmpty(itemId) && String.IsNullOrEmpty(itemIdentifier))
                {
                    var itemXml = purchaseOrderEntryXml.Element("ITEM");

                    if (itemXml != null)
                    {
                        var itemItentifier = itemXml.GetString("ITEMIDENTIFIER");
                        var itemItemId = itemXml.GetString("ITEMID");
                        purchaseOrderEntryXml.CheckElement("ITEMID", String.IsNullOrEmpty(itemItemId) ? itemItentifier : itemItemId, true);
                    }
                }
            }

            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport)) // i.e. needs importing
            {
                // Note: Why create a list - because calling PrepareImportQueueItem can cause the insertion into the subImportItems - which then results in exception 'Collection was modified; enumeration operation may not execute.'
                var contacts = importQueueItem.SubImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport).ToList();

                // The prepare call returns nothing that is read, so contact problems do not add
                // errors to the queue item at this step.
                foreach (var contact in contacts)
                    ContactHelper.PrepareImportQueueItem(contact);
            }

            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport)) // i.e. needs importing
            {
                // Note: Why create a list - because calling ValidateAndPrepairImportQueueItem can cause the insertion into the subImportItems - which then results in exception 'Collection was modified; enumeration operation may not execute.'
                var items = importQueueItem.SubImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport).ToList();

                foreach (var item in items)
                {
                    (var result, var errors) = ItemHelper.ValidateAndPrepareImportQueueItem(item);

                    // Each item error is reworded to name the item and keeps its BreakOnFailure
                    // flag. For example "The item A100 did not pass validation." followed by the
                    // helper's message.
                    if (result == false)
                        importQueueItem.Errors.AddRange(errors.Select(e => new QuaberiaSageIntacctImportItemError($"The {item.FriendlyTypeName} {item.FriendlyIdentifier} did not pass validation." + " " + e.Message, e.BreakOnFailure)));
                }
            }

            // Only the first vendor sub item that needs importing is validated, and its errors are
            // added unchanged.
            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR" && sii.ShouldImport)) // i.e. needs importing
            {
                (var result, var errors) = VendorHelper.ValidateAndPrepareImportQueueItem(importQueueItem.SubImportItems.FirstOrDefault(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR" && sii.ShouldImport));

                if (result == false)
                    importQueueItem.Errors.AddRange(errors);
            }
        }

        /// <summary>
        /// The create and update builders get only the order XML. That is why the vendor id is
        /// written into the built function later, in HandleSubImportItems.
        /// </summary>
        protected override IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem)
        {
            return PurchaseOrderHelper.GenerateCreateFunction(importItem.Xml);
        }

        protected override IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem)
        {
            return PurchaseOrderHelper.GenerateUpdateFunction(importItem.Xml);
        }

        /// <summary>
        /// Each importable contact and item gets an update function when it exists and a create
        /// function otherwise. Items with ShouldImport false are left without a function.
        /// </summary>
        protected override void GenerateAndSetSubImportItemFunctions(List<QuaberiaSageIntacctImportItem> subImportItems)
        {
            if (subImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport)) // i.e. needs importing
            {
                foreach (var contact in subImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport).ToList())
                    contact.Function = contact.Exists ? (IFunction)ContactHelper.GenerateUpdateFunction(contact.Xml) : ContactHelper.GenerateCreateFunction(contact.Xml);
            }

            if (subImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport)) // i.e. needs importing
            {
                foreach (var item in subImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport).ToList())
                    item.Function = item.Exists ? (IFunction)ItemHelper.GenerateUpdateFunction(item.Xml) : ItemHelper.GenerateCreateFunction(item.Xml);
            }

            if (subImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR" && sii.ShouldImport)) // i.e. needs importing
            {
                // Chosen without the ShouldImport filter, so once any importable vendor exists,
                // the first vendor sub item of all is the one given a function.
                var vendor = subImportItems.FirstOrDefault(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR");

                if (vendor != null)
                    vendor.Function = vendor.Exists ? (IFunction)VendorHelper.GenerateUpdateFunction(vendor.Xml) : VendorHelper.GenerateCreateFunction(vendor.Xml);
            }
        }

        /// <summary>
        /// Runs whenever a vendor sub item exists, imported or not. The cast throws
        /// InvalidCastException if the order's function is not an AbstractPurchasingTransaction,
        /// and the FirstOrDefault result must carry the vendor's InternalId by now.
        /// </summary>
        protected override void HandleSubImportItems(QuaberiaSageIntacctQueueItem importQueueItem)
        {
            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR"))
            {
                var vendorId = importQueueItem.SubImportItems.FirstOrDefault(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.VENDOR").InternalId;
                ((AbstractPurchasingTransaction)importQueueItem.ImportItem.Function).VendorId = vendorId;

                // Every line function gets the same vendor id as the header, so lines cannot point
                // at a different vendor.
                foreach (var purchaseOrderItemFunction in ((AbstractPurchasingTransaction)importQueueItem.ImportItem.Function).Lines)
                    purchaseOrderItemFunction.VendorId = vendorId;

                // Purchase order specific
                importQueueItem.ImportItem.Xml.CheckElement("CUSTVENDID", vendorId, false);
                // The same vendor id is also written into CUSTVENDID and each entry's VENDORID in
                // the XML, keeping the XML in step with the functions.
                var purchaseOrderEntryXmls = importQueueItem.ImportItem.Xml.XPathSelectElements("PODOCUMENTENTRIES/podocumententry")?.ToList();

                for (var i = 0; i < purchaseOrderEntryXmls.Count; i++)
                    purchaseOrderEntryXmls[i].CheckElement("VENDORID", vendorId, false);
            }
        }

        /// <summary>
        /// Purchase order truth records are keyed by external id plus DOCPARID and the parent
        /// task's id, and every other type uses the base lookup. Two orders sharing an external id
        /// but with different DOCPARID values are therefore kept apart.
        /// </summary>
        protected override Boolean RecordExistsWithExternalId(QuaberiaSageIntacctImportItem importItem)
        {
            if (importItem.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.PODOCUMENT")
                return Quaberia.Core.RunTime.Truth.RecordExistsWithExternalId(importItem.TruthRecordTypeName, importItem.ExternalId, importItem.Xml.GetString("DOCPARID"), Parent.Id);

            return base.RecordExistsWithExternalId(importItem);
        }

        /// <summary>
        /// Uses the same four-part key as the existence check above, so a record found there
        /// resolves to its internal id here.
        /// </summary>
        protected override string GetInternalId(QuaberiaSageIntacctImportItem importItem)
        {
            if (importItem.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.PODOCUMENT")
                return Quaberia.Core.RunTime.Truth.GetInternalId(importItem.TruthRecordTypeName, importItem.ExternalId, importItem.Xml.GetString("DOCPARID"), Parent.Id);

            return base.GetInternalId(importItem);
        }

        /// <summary>
        /// Purchase orders are stored with DOCPARID and the parent id so the two lookups above can
        /// find them again. The early return keeps the base insert from also running for them.
        /// </summary>
        protected override void InsertTruthRecord(QuaberiaSageIntacctImportItem importItem)
        {
            if (importItem.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.PODOCUMENT")
            {
                Quaberia.Core.RunTime.Truth.InsertRecord(importItem.TruthRecordTypeName, importItem.InternalId, importItem.ExternalId, importItem.Xml.GetString("DOCPARID"), Parent.Id, true);
                return;
            }

            base.InsertTruthRecord(importItem);
        }

        #endregion SageIntacctBaseImportTask Overrides
    }
}
