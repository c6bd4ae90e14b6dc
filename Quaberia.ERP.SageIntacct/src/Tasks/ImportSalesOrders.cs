using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.OrderEntry;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model.Import;
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Quaberia.ERP.SageIntacct.Tasks
{
    [HelpLink("sage-intacct/import-sales-orders.html")]
    [Task("Import Sales Orders", "Workflow")]
    public class ImportSalesOrders : SageIntacctBaseImportTask
    {
        [Category("Import Settings")]
        [DisplayName("Auto Create Contacts")]
        [Description("Set this option to true to create a contact when one doesn't already exist.")]
        public bool AutoCreateContacts { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Customers")]
        [Description("Set this option to true to create an item when one doesn't already exist.")]
        public bool AutoCreateCustomers { get; set; }

        [Category("Import Settings")]
        [DisplayName("Auto Create Items")]
        [Description("Set this option to true to create an item when one doesn't already exist.")]
        public bool AutoCreateItems { get; set; }

        public ImportSalesOrders() :
            base("sales_orders")
        {
            Name = "Import Sales Orders";
            // Enables the Truth lookup by DOCID and DOCPARID, so orders that were already imported
            // are not processed again.
            PreventReprocessing = true;
        }

        /// <summary>
        /// Gets the field name used to find existing records in Intacct.
        /// </summary>
        protected override string FindQueryFilterFieldName => "PONUMBER";
        /// <summary>
        /// Gets the name of the field from the XML that is used as the Id in the Truth record.
        /// </summary>
        protected override string IdFieldName => "DOCID";
        /// <summary>
        /// Gets the name of the object used in the get list function.
        /// </summary>
        public override string ObjectName => "SODOCUMENT";
        /// <summary>
        /// Gets the name of the root element for the XML document for this import task.
        /// </summary>
        protected override string Root => "SODOCUMENTS";
        /// <summary>
        /// Gets the name of the row (singular) element for the XML document for this import task.
        /// </summary>
        protected override string Row => "SODOCUMENT";
        /// <summary>
        /// Gets the name of the the type of record in the Truth database associated with this import item.
        /// </summary>
        protected override string TruthRecordTypeName => string.Format("Quaberia.ERP.SageIntacct.{0}", ObjectName);
        /// <summary>
        /// Gets the generic (used for display purposes) name of the Import Queue Item that is used for logging.
        /// </summary>
        protected override string FriendlyTypeName => "sales order";

        /// <summary>
        /// Generates a freindly identifier for the supplied <see cref="QuaberiaSageIntacctImportItem"/>.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to use as the basis for generating the inidentifier.</param>
        protected override string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem)
        {
            return SalesOrderHelper.GetFriendlyIdentifier(importItem);
        }

        /// <summary>
        /// Generates any sub import items that may be required to properly import the supplied queue item. These items will be imported independently of the
        /// supplied queue item. For example, when importing a sales order we may need to also import one or more contact, item or customer records.
        /// </summary>
        /// <param name="queueItem">The queue item to use as the basis for generating the sub import items.</param>
        /// <returns>A list of <see cref="QuaberiaSageIntacctImportItem"/> that represent the records that need to be updated in Intacct prior to importing the main queue item supplied to the function.</returns>
        protected override List<QuaberiaSageIntacctImportItem> GenerateSubImports(QuaberiaSageIntacctQueueItem queueItem)
        {
            var subImports = new List<QuaberiaSageIntacctImportItem>();
            XElement salesOrderEle = queueItem.ImportItem.Xml;
            // Lines are matched with the lowercase element name "sodocumententry", while the other
            // element names are uppercase. XML names are case sensitive, so the same spelling must
            // be kept in ValidateAndPrepareImportQueueItem.
            XElement customerEle = salesOrderEle.Element("CUSTOMER");
            List<XElement> salesOrderEntrieElements = salesOrderEle.XPathSelectElements("SODOCUMENTENTRIES/sodocumententry").ToList();

            //ADD THE CONTACTS
            AddContactToSubImportItems(ref subImports, salesOrderEle, "BILLTO");
            AddContactToSubImportItems(ref subImports, salesOrderEle, "SHIPTO");

            //ADD THE CUSTOMER CONTACTS
            if (customerEle != null)
            {
                // Customer contacts are added only when a CUSTOMER element exists. They also use
                // index 1, so they share the index used by the order-level contacts.
                AddContactToSubImportItems(ref subImports, customerEle, "DISPLAYCONTACT");
                AddContactToSubImportItems(ref subImports, customerEle, "BILLTO", 1);
                AddContactToSubImportItems(ref subImports, customerEle, "SHIPTO", 1);
            }

            //ADD THE SALES ORDER ITEMS
            for (int i = 0; i < salesOrderEntrieElements.Count; i++) { AddItemToSubImportItems(ref subImports, salesOrderEntrieElements[i], (i + 1)); }
            
            //ADD THE CUSTOMER
            if (customerEle != null) { subImports.Add(CustomerHelper.GenerateImportItem(customerEle, 1, AutoCreateCustomers, true)); }

            return subImports;
        }

        /// <summary>
        /// Adds a new sub import item to the <paramref name="subImports"/> list. This list will contain all the generated sub import
        /// items for the queue item and each import item will be imported independently to the parent item.
        /// </summary>
        /// <param name="subImports">The list of sub import items to add to.</param>
        /// <param name="xml">The element that holds the contact element.</param>
        /// <param name="contactElementName">The name of the contact element.</param>
        /// <param name="index">The index of the sub import item.</param>
        private void AddContactToSubImportItems(ref List<QuaberiaSageIntacctImportItem> subImports, XElement xml, string contactElementName, int index = 1)
        {
            XElement contactEle = xml.Element(contactElementName);
            // The AutoCreateContacts setting is passed through, together with true, to the helper
            // that builds the sub item.
            if (contactEle != null) { subImports.Add(ContactHelper.GenerateImportItem(contactEle, index, AutoCreateContacts, true)); }
        }

        /// <summary>
        /// Adds a new sub import item to the <paramref name="subImports"/> list. This list will contain all the generated sub import
        /// items for the queue item and each import item will be imported independently to the parent item.
        /// </summary>
        /// <param name="subImports">The list of sub import items to add to.</param>
        /// <param name="salesOrderItemXml">The sales order line element that holds the item element.</param>
        /// <param name="index">The index of the sub import item.</param>
        private void AddItemToSubImportItems(ref List<QuaberiaSageIntacctImportItem> subImports, XElement salesOrderItemXml, int index)
        {
            XElement itemEle = salesOrderItemXml.Element("ITEM");
            if (itemEle != null) { subImports.Add(ItemHelper.GenerateImportItem(itemEle, index, AutoCreateItems, true)); }
        }

        /// <summary>
        /// Performs pre-validation on the supplied import item before it's passed to attempted for import. If the
        /// import item is found to be in an error state then the import attempt for the import queue item will
        /// be aborted, all sub import items that didn't pass pre-validation will be ignored, and all sub import items
        /// that passed pre-validation will still be attempted to process normally.
        /// </summary>
        /// <param name="importItem">The import item to pre-validate.</param>
        /// <returns><see cref="ValueTuple"/> of <see cref="bool"/> and <see cref="List{QuaberiaSageIntacctImportItemError}"/> where the bool is the result
        /// of the pre-validation operation and the list is any errors that came about as the result of the operation.</returns>
        protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(ref QuaberiaSageIntacctImportItem importItem)
        {
            return SalesOrderHelper.PreValidate(ref importItem);
        }

        /// <summary>
        /// Pre-validate looks at the existing sub items, which are the items you are trying to merge or update into the import item. This is used with your sub import items.
        /// For example if your parent import item is a sales order and the sub import items are individual sales order lines, the sub import item would be the sales order line items.
        ///
        /// This function is called before ValidayAndPrepareImportQueueItem and usually handles validation of the sub items. The validate and prepare import queue item
        /// passes the main import item and the queue item after you've done the sub import items prevalidation.
        /// </summary>
        /// <param name="queueItem">The queue item whose sub import items are pre-validated.</param>
        protected override (bool, List<QuaberiaSageIntacctImportItemError>) PreValidateSubImportItems(ref QuaberiaSageIntacctQueueItem queueItem)
        {
            List<QuaberiaSageIntacctImportItemError> errors = new List<QuaberiaSageIntacctImportItemError>();
            // Sub items are grouped by Truth type name. Any type not listed in the switch is
            // skipped without validation.
            foreach (var subImportTypeGroup in GroupSubImportItemsByTruthRecordTypeName(queueItem.SubImportItems))
            {
                switch (subImportTypeGroup.Key)
                {
                    case "Quaberia.ERP.SageIntacct.CONTACT":
                        var contactResult = PreValidateContacts(subImportTypeGroup);
                        if (!contactResult.ItemIsValid) { errors.AddRange(contactResult.Errors); }
                        break;
                    case "Quaberia.ERP.SageIntacct.ITEM":
                        var itemResult = PreValidateItems(subImportTypeGroup);
                        if (!itemResult.ItemIsValid) { errors.AddRange(itemResult.Errors); }
                        break;
                    case "Quaberia.ERP.SageIntacct.CUSTOMER":
                        var customerResult = PreValidateCustomers(subImportTypeGroup);
                        if (!customerResult.ItemIsValid) { errors.AddRange(customerResult.Errors); }
                        break;
                }
            }

            // The order is valid only when no group produced an error. If there are no sub items,
            // it is valid.
            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Pre-validates the contact sub import items that should be imported.
        /// </summary>
        /// <param name="contactsGroup">The contact sub import items.</param>
        private (bool ItemIsValid, List<QuaberiaSageIntacctImportItemError> Errors) PreValidateContacts(IGrouping<string, QuaberiaSageIntacctImportItem> contactsGroup)
        {
            List<QuaberiaSageIntacctImportItemError> errors = new List<QuaberiaSageIntacctImportItemError>();
            // Sub items not flagged ShouldImport are not validated.
            foreach (var contactImportItem in contactsGroup.Where(c => c.ShouldImport))
            {
                (bool ItemIsValid, List<QuaberiaSageIntacctImportItemError> Errors) result = ContactHelper.PreValidate(contactImportItem);
                if (!result.ItemIsValid) { errors.AddRange(result.Errors); }
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Pre-validates the item sub import items that should be imported.
        /// </summary>
        /// <param name="itemsGroup">The item sub import items.</param>
        private (bool ItemIsValid, List<QuaberiaSageIntacctImportItemError> Errors) PreValidateItems(IGrouping<string, QuaberiaSageIntacctImportItem> itemsGroup)
        {
            List<QuaberiaSageIntacctImportItemError> errors = new List<QuaberiaSageIntacctImportItemError>();
            foreach (var itemImportItem in itemsGroup.Where(i => i.ShouldImport))
            {
                (bool ItemIsValid, List<QuaberiaSageIntacctImportItemError> Errors) result = ItemHelper.PreValidate(itemImportItem);
                if (!result.ItemIsValid) { errors.AddRange(result.Errors); }
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Pre-validates the customer sub import items that should be imported.
        /// </summary>
        /// <param name="customersGroup">The customer sub import items.</param>
        private (bool ItemIsValid, List<QuaberiaSageIntacctImportItemError> Errors) PreValidateCustomers(IGrouping<string, QuaberiaSageIntacctImportItem> customersGroup)
        {
            List<QuaberiaSageIntacctImportItemError> errors = new List<QuaberiaSageIntacctImportItemError>();
            foreach (var customerImportItem in customersGroup.Where(c => c.ShouldImport))
            {
                (bool ItemIsValid, List<QuaberiaSageIntacctImportItemError> Errors) result = CustomerHelper.PreValidate(customerImportItem);
                if (!result.ItemIsValid) { errors.AddRange(result.Errors); }
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Generates a <see cref="IFilter"/> to be used with find function when querying Intacct
        /// for existing records that match the supplied import item.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to use as the basis for generating the <see cref="IFilter"/></param>
        protected override IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem)
        {
            return SalesOrderHelper.GenerateFindQueryFilter(importItem);
        }

        protected override (bool, List<QuaberiaSageIntacctImportItemError>) SubImportItemsExist(ref QuaberiaSageIntacctQueueItem queueItem)
        {
            List<QuaberiaSageIntacctImportItemError> errors = new List<QuaberiaSageIntacctImportItemError>();

            // Every sub item of the three known types is checked against Intacct, including those
            // not flagged ShouldImport, so their Exists state is set before the functions are
            // chosen.
            foreach (var subImportTypeGroup in GroupSubImportItemsByTruthRecordTypeName(queueItem.SubImportItems))
            {
                switch (subImportTypeGroup.Key)
                {
                    case "Quaberia.ERP.SageIntacct.CONTACT":
                        foreach (var importItem in subImportTypeGroup)
                        {
                            CheckIfRecordExistsAndUpdateImportItem(importItem, ContactHelper.GenerateFindQueryFilter, false);
                        }
                        break;
                    case "Quaberia.ERP.SageIntacct.ITEM":
                        foreach (var importItem in subImportTypeGroup)
                        {
                            CheckIfRecordExistsAndUpdateImportItem(importItem, ItemHelper.GenerateFindQueryFilter, false);
                        }
                        break;
                    case "Quaberia.ERP.SageIntacct.CUSTOMER":
                        foreach (var importItem in subImportTypeGroup)
                        {
                            CheckIfRecordExistsAndUpdateImportItem(importItem, CustomerHelper.GenerateFindQueryFilter, false);
                        }
                        break;
                }
            }

            // Nothing is ever added to this list, so the result is always (true, empty list).
            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Can be used to perform additional validation or preparation on an import queue Item before it's officially imported.
        /// </summary>
        /// <param name="importQueueItem">The <see cref="QuaberiaSageIntacctQueueItem"/> to validate and/or prepare.</param>
        protected override void ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctQueueItem importQueueItem)
        {
            List<XElement> salesOrderEntrieElements = importQueueItem.ImportItem.Xml.XPathSelectElements("SODOCUMENTENTRIES/sodocumententry").ToList();

            if (!importQueueItem.ImportItem.Exists)
            {
                // Defaults are filled only for orders that do not yet exist in Intacct. Dates use
                // the MM/dd/yyyy pattern with the invariant culture, so the date separator is
                // always "/".
                importQueueItem.ImportItem.Xml.CheckElement("WHENDUE", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                importQueueItem.ImportItem.Xml.CheckElement("WHENCREATED", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER"))
                {
                    // On a new order, CUSTVENDID is set from the first customer sub item's
                    // CUSTOMERID. The third argument is true here but left out for the WHENDUE and
                    // WHENCREATED defaults.
                    importQueueItem.ImportItem.Xml.CheckElement("CUSTVENDID", importQueueItem.SubImportItems.First(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER").Xml.GetString("CUSTOMERID"), true);
                }

                // An order with no sodocumententry lines is reported here, and only when it is
                // new. The line checks below then do nothing.
                if (salesOrderEntrieElements.Count == 0) { importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"At least one '{"sodocumententry"}' is required and must be provided.", true)); }
                for (int i = 0; i < salesOrderEntrieElements.Count; i++)
                {
                    XElement itemLine = salesOrderEntrieElements[i];
                    // The unit defaults to "Each" only on new orders, because this loop runs only
                    // when the order does not exist.
                    itemLine.CheckElement("UNIT", "Each");


                    string itemIdentifier = "";
                    string itemId = itemLine.GetString("ITEMID");
                    string itemIdentifierId = itemLine.GetString("ITEMIDENTIFIER");
                    // The item id for messages is taken from ITEMID first, then ITEMIDENTIFIER,
                    // then the nested ITEM element's ITEMID or ITEMIDENTIFIER. This only picks the
                    // label and does not change the XML.
                    if (string.IsNullOrEmpty(itemId) && string.IsNullOrEmpty(itemIdentifierId))
                    {
                        var itemEle = itemLine.Element("ITEM");
                        if(itemEle != null)
                        {
                            var identifierId = itemEle.GetString("ITEMIDENTIFIER");
                            var itemIdId = itemEle.GetString("ITEMID");

                            itemId = (!string.IsNullOrEmpty(itemIdId)) ? itemIdId : identifierId; ;
                        }
                        
                    }
                    else if(string.IsNullOrEmpty(itemId) && !string.IsNullOrEmpty(itemIdentifierId))
                    {
                        itemId = itemIdentifierId;
                    }

                    string lineNo = itemLine.GetString("LINE_NO");
                    if (!string.IsNullOrEmpty(itemId)) { itemIdentifier = $"with item id '{itemId}'"; }
                    else if (!string.IsNullOrEmpty(lineNo)) { itemIdentifier = $"with line number '{lineNo}'"; }
                    // Labels fall back from item id to line number to 1-based position. For
                    // example, the third line with no ids gives "Sales order item at position 3".
                    if (string.IsNullOrEmpty(itemIdentifier)) { itemIdentifier = $"at position {(i + 1)}"; }

                    string errorMessagePrefix = $"Sales order item {itemIdentifier}";
                    if (string.IsNullOrEmpty(itemLine.GetString("LOCATIONID")))
                    {
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{errorMessagePrefix}. '{"LOCATIONID"}' is required and must be provided.", true));
                    }
                    if (!itemLine.GetDecimal("PRICE").HasValue)
                    {
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{errorMessagePrefix}. '{"PRICE"}' is required and must be provided.", true));
                    }
                    if (!itemLine.GetDecimal("QUANTITY").HasValue)
                    {
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{errorMessagePrefix}. '{"QUANTITY"}' is required and must be provided.", true));
                    }
                    if (string.IsNullOrEmpty(itemLine.Element("WAREHOUSE")?.GetString("NAME")))
                    {
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{errorMessagePrefix}. '{"WAREHOUSE > NAME"}' is required and must be provided.", true));
                    }
                    // CONTACTNAME is used when present, otherwise NAME. An empty but present
                    // CONTACTNAME is not replaced by NAME, because ?? only falls back on null.
                    // This error is built without the true flag that the other line errors pass.
                    if (string.IsNullOrEmpty(itemLine.Element("SHIPTO")?.GetString("CONTACTNAME") ?? itemLine.Element("SHIPTO")?.GetString("NAME")))
                    {
                        importQueueItem.Errors.Add(new QuaberiaSageIntacctImportItemError($"{errorMessagePrefix}. '{"SHIPTO > NAME"}' is required and must be provided."));
                    }
                }
            };

            // This copy runs for both new and existing orders. It writes the nested ITEM's id into
            // the line's ITEMID only when the line has neither ITEMID nor ITEMIDENTIFIER, so a
            // line that already has either is left as is.
            for (int i = 0; i < salesOrderEntrieElements.Count; i++)
            {
                XElement itemLine = salesOrderEntrieElements[i];
                var itemId = itemLine.GetString("ITEMID");
                var itemIdentifierId = itemLine.GetString("ITEMIDENTIFIER");
                if (string.IsNullOrEmpty(itemId) && string.IsNullOrEmpty(itemIdentifierId))
                {
                    var itemEle = itemLine.Element("ITEM");
                    if (itemEle != null)
                    {
                        var identifierId = itemEle.GetString("ITEMIDENTIFIER");
                        var itemIdId = itemEle.GetString("ITEMID");
                        // ITEM's ITEMID is preferred over its ITEMIDENTIFIER, matching the label
                        // logic above.
                        itemLine.CheckElement("ITEMID", !string.IsNullOrEmpty(itemIdId) ? itemIdId : identifierId, true);
                    }

                }
            }

            // Only sub items flagged ShouldImport are prepared. The ToList takes a snapshot before
            // the helpers run on each item.
            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport))
            {
                foreach (var contactImportItem in importQueueItem.SubImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport).ToList()) ContactHelper.PrepareImportQueueItem(contactImportItem);
            }

            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport))
            {
                foreach (var importItem in importQueueItem.SubImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport).ToList())
                {
                    (bool IsValid, List<QuaberiaSageIntacctImportItemError> Errors) result = ItemHelper.ValidateAndPrepareImportQueueItem(importItem);
                    // Each item error is prefixed with the item's friendly type and identifier and
                    // keeps its own BreakOnFailure flag.
                    if (!result.IsValid) importQueueItem.Errors.AddRange(result.Errors.Select(e => new QuaberiaSageIntacctImportItemError($"The {importItem.FriendlyTypeName} {importItem.FriendlyIdentifier} did not pass validation." + " " + e.Message, e.BreakOnFailure)));
                }
            }

            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER" && sii.ShouldImport))
            {
                // Only the first importable customer is validated, matching GenerateSubImports,
                // which adds at most one customer.
                var customerImportItem = importQueueItem.SubImportItems.FirstOrDefault(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER" && sii.ShouldImport);
                (bool IsValid, List<QuaberiaSageIntacctImportItemError> Errors) result = CustomerHelper.ValidateAndPrepareImportQueueItem(customerImportItem);
                if (!result.IsValid) importQueueItem.Errors.AddRange(result.Errors.Select(e => new QuaberiaSageIntacctImportItemError($"The {customerImportItem.FriendlyTypeName} {customerImportItem.FriendlyIdentifier} did not pass validation." + " " + e.Message, e.BreakOnFailure)));
            }
        }

        /// <summary>
        /// Generates the Intacct <see cref="IFunction"/> to be used to create the record in Intacct represented by the supplied import item.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to use as the basis for generating the <see cref="IFunction"/></param>
        protected override IFunction GenerateImportItemCreateFunction(QuaberiaSageIntacctImportItem importItem)
        {
            return SalesOrderHelper.GenerateCreateFunction(importItem.Xml);
        }

        /// <summary>
        /// Generates the Intacct <see cref="IFunction"/> to be used to update the record in Intacct represented by the supplied import item.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to use as the basis for generating the <see cref="IFunction"/></param>
        protected override IFunction GenerateImportItemUpdateFunction(QuaberiaSageIntacctImportItem importItem)
        {
            return SalesOrderHelper.GenerateUpdateFunction(importItem.Xml);
        }

        /// <summary>
        /// Given the supplied List<QuaberiaSageIntacctImportItem> the sub import items will have functions generated and set.
        /// </summary>
        /// <param name="subImportItems">The list that represents the sub import items associated with a queue item that have previously generated by the GenerateSubImports function.</param>
        protected override void GenerateAndSetSubImportItemFunctions(List<QuaberiaSageIntacctImportItem> subImportItems)
        {
            if (subImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport))
            {
                // Each sub item's Exists flag chooses between an update function and a create
                // function.
                foreach (var importItem in subImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CONTACT" && sii.ShouldImport).ToList()) importItem.Function = importItem.Exists ? ContactHelper.GenerateUpdateFunction(importItem.Xml) : ContactHelper.GenerateCreateFunction(importItem.Xml);
            }

            if (subImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport))
            {
                foreach (var importItem in subImportItems.Where(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.ITEM" && sii.ShouldImport).ToList()) importItem.Function = importItem.Exists ? ItemHelper.GenerateUpdateFunction(importItem.Xml) : ItemHelper.GenerateCreateFunction(importItem.Xml);
            }

            if (subImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER" && sii.ShouldImport))
            {
                var importItem = subImportItems.FirstOrDefault(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER" && sii.ShouldImport);
                // Only the first importable customer gets a function.
                if (importItem != null) importItem.Function = importItem.Exists ? CustomerHelper.GenerateUpdateFunction(importItem.Xml) : CustomerHelper.GenerateCreateFunction(importItem.Xml);
            }
        }

        /// <summary>
        /// Called once the function of the main import item has executed successfully, can be used to further do work, like creating child records
        /// in the external service, using data from the parent queue item.
        /// </summary>
        /// <param name="importQueueItem">The queue item being processed by the task.</param>
        protected override void HandleSubImportItems(QuaberiaSageIntacctQueueItem importQueueItem)
        {
            if (importQueueItem.SubImportItems.Any(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER"))
            {
                // Runs only after the order's own function has run, so the customer's InternalId
                // is read from the first customer sub item. The order function is cast to
                // AbstractOrderEntryTransaction, so it must be the function built by
                // SalesOrderHelper.
                var customerId = importQueueItem.SubImportItems.FirstOrDefault(sii => sii.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.CUSTOMER").InternalId;
                ((AbstractOrderEntryTransaction)importQueueItem.ImportItem.Function).CustomerId = customerId;
                // Keeps the XML in step with the customer id just set on the function, so later
                // use of the XML sees the same value.
                importQueueItem.ImportItem.Xml.CheckElement("CUSTVENDID", customerId);
            }
        }

        /// <summary>
        /// Checks to see if a record already exists in the Truth database that is associated with the supplied <see cref="QuaberiaSageIntacctImportItem"/>.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to base the queury off of.</param>
        /// <returns><see cref="bool"/> true if the record already exists and false if not.</returns>
        protected override bool RecordExistsWithExternalId(QuaberiaSageIntacctImportItem importItem)
        {
            if (importItem.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.SODOCUMENT")
            {
                // Sales orders are looked up in the Truth store by external id plus the DOCPARID
                // value and the parent task id, so the same DOCID under a different DOCPARID or
                // task counts as a separate record. The lookup, the internal-id read and the
                // insert must all use this same key.
                return Truth.RecordExistsWithExternalId(importItem.TruthRecordTypeName, importItem.ExternalId, importItem.Xml.GetString("DOCPARID"), Parent.Id);
            }

            return base.RecordExistsWithExternalId(importItem);
        }

        /// <summary>
        /// Gets the internal (external service) id of an existing import item.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to use as the basis for performing the query.</param>
        /// <returns>The internal (external service) id of an existing import item.</returns>
        protected override string GetInternalId(QuaberiaSageIntacctImportItem importItem)
        {
            if (importItem.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.SODOCUMENT")
            {
                // This must use the same key as RecordExistsWithExternalId and InsertTruthRecord
                // (type, external id, DOCPARID, parent id), or an existing order will not be
                // found.
                return Truth.GetInternalId(importItem.TruthRecordTypeName, importItem.ExternalId, importItem.Xml.GetString("DOCPARID"), Parent.Id);
            }

            return base.GetInternalId(importItem);
        }

        /// <summary>
        /// Inserts the supplied import item into the Truth database for future lookups.
        /// </summary>
        /// <param name="importItem">The <see cref="QuaberiaSageIntacctImportItem"/> to use as the basis for performing the operation.</param>
        protected override void InsertTruthRecord(QuaberiaSageIntacctImportItem importItem)
        {
            if (importItem.TruthRecordTypeName == "Quaberia.ERP.SageIntacct.SODOCUMENT")
            {
                // Records the order under type, internal id, external id, DOCPARID and parent id.
                // The two lookups above depend on this exact key, and PreventReprocessing relies
                // on it to skip orders that were already imported.
                Truth.InsertRecord(importItem.TruthRecordTypeName, importItem.InternalId, importItem.ExternalId, importItem.Xml.GetString("DOCPARID"), Parent.Id, true);
            }
            else
            {
                base.InsertTruthRecord(importItem);
            }
        }
    }
}
