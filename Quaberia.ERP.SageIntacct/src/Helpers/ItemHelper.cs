/*
 * Turns one item record held as XML into the import item, the lookup filter and the create or
 * update calls that an item import uses. GenerateImportItem wraps the XML with fixed item metadata
 * and a readable label for messages. PreValidate checks for an identifier, and
 * ValidateAndPrepareImportQueueItem rewrites the XML in place once it is known whether the item
 * already exists. The create and update builders then read that same XML through one shared field
 * mapping, followed by any custom fields. The order of these calls is left to the caller.
 */
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.InventoryControl;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    public static class ItemHelper
    {
        public static IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem importItem)
        {
            // Matches existing records only when both ITEMTYPE and UPC equal the values in the
            // XML, so two items with the same UPC but different types are not treated as the same
            // record.
            return new AndOperator
            (
                new List<IFilter>
                {
                    new Filter("ITEMTYPE").SetEqualTo(importItem.Xml.GetString("ITEMTYPE")),
                    new Filter("UPC").SetEqualTo(importItem.Xml.GetString("UPC"))
                }
            );
        }

        public static string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem)
        {
            return GetFriendlyIdentifier(importItem.Xml, importItem.Index);
        }

        /// <summary>
        /// Labels are tried in a fixed order: NAME, then UPC, then ITEMIDENTIFIER, then ITEMID,
        /// then the position. For example, an item with no NAME and UPC "0123" gives "with UPC
        /// '0123'", and one with none of the four gives "at position 7" for index 7.
        /// </summary>
        public static string GetFriendlyIdentifier(XElement itemXml, int index)
        {
            var name = itemXml.GetString("NAME");
            if (!string.IsNullOrEmpty(name)) return $"with name '{name}'";

            var upc = itemXml.GetString("UPC");
            if (!string.IsNullOrEmpty(upc)) return $"with UPC '{upc}'";

            var itemIdentifier = itemXml.GetString("ITEMIDENTIFIER");
            if (!string.IsNullOrEmpty(itemIdentifier)) return $"with item id '{itemIdentifier}'";

            var itemId = itemXml.GetString("ITEMID");
            if (!string.IsNullOrEmpty(itemId)) return $"with item id '{itemId}'";

            return $"at position {index}";
        }

        public static QuaberiaSageIntacctImportItem GenerateImportItem(XElement itemXml, int index, bool shouldImport = true, bool shouldBreakOnFailure = false)
        {
            // Runs before any field is read, so ITEMID is checked before InternalId is taken from
            // it.
            itemXml.CheckElement("ITEMID", "", true);
            var item = new QuaberiaSageIntacctImportItem
            {
                Index = index,
                IdFieldName = "ITEMID",
                InternalId = itemXml.GetString("ITEMID"),
                ExternalId = itemXml.GetString("EXTERNALID"),
                FriendlyTypeName = "item",
                TruthRecordTypeName = "Quaberia.ERP.SageIntacct.ITEM",
                Xml = itemXml,
                ObjectName = "ITEM",
                FindQueryFilterField = "UPC",
                ShouldImport = shouldImport,
                ShouldBreakOnFailure = shouldBreakOnFailure
            };
            // Set only after the object is built, because this overload reads the item's Xml and
            // Index.
            item.FriendlyIdentifier = GetFriendlyIdentifier(item);

            return item;
        }

        /// <summary>
        /// Only the create call gets ITEMTYPE; the update builder leaves ItemType unset. Standard
        /// fields are mapped first and custom fields are added after them.
        /// </summary>
        public static ItemCreate GenerateCreateFunction(XElement itemXml)
        {
            var itemFunction = new ItemCreate
            {
                ItemType = itemXml.GetString("ITEMTYPE"),
            };
            GenerateItemFunction(itemFunction, itemXml);
            AddCustomFieldsToItemFunction(itemFunction, itemXml);

            return itemFunction;
        }

        public static ItemUpdate GenerateUpdateFunction(XElement itemXml)
        {
            var itemFunction = new ItemUpdate();
            GenerateItemFunction(itemFunction, itemXml);
            AddCustomFieldsToItemFunction(itemFunction, itemXml);

            return itemFunction;
        }

        /// <summary>
        /// Shared by create and update, and fills the call by mapping each XML element name to its
        /// SDK property.
        /// </summary>
        private static void GenerateItemFunction(AbstractItem itemFunction, XElement itemXml)
        {
            var status = itemXml.GetString("STATUS");
            // Active is left unset when STATUS is missing or empty. Any other value but exactly
            // "inactive" gives true, so "Inactive" with a capital letter counts as active.
            if (!string.IsNullOrEmpty(status))
            {
                itemFunction.Active = status != "inactive";
            }

            itemFunction.ApGlAccountNo = itemXml.GetString("OFFSETPOGLACCOUNTKEY");
            itemFunction.ArGlAccountNo = itemXml.GetString("OFFSETOEGLACCOUNTKEY");
            itemFunction.BasePrice = itemXml.GetDecimal("BASEPRICE");
            itemFunction.BinTrackingEnabled = itemXml.GetBool("ENABLE_BINS");
            itemFunction.CogsGlAccountNo = itemXml.GetString("COGSACCTKEY");
            itemFunction.CostMethod = itemXml.GetString("COST_METHOD");
            itemFunction.DefaultRenewalMacroId = itemXml.GetString("RENEWALMACROID");
            itemFunction.DefaultRevRecTemplateId = itemXml.GetString("DEFAULTREVRECTEMPLKEY");
            itemFunction.DeferredRevGlAccountNo = itemXml.GetString("DEFERREDREVACCTKEY");
            itemFunction.ExpenseGlAccountNo = itemXml.GetString("EXPENSEACCTKEY");
            itemFunction.ExtendedDescription = itemXml.GetString("EXTENDED_DESCRIPTION");
            itemFunction.InventoryGlAccountNo = itemXml.GetString("INVACCTKEY");
            itemFunction.ItemGlGroupName = itemXml.GetString("GLGROUP");
            // The fallback to ITEMIDENTIFIER happens only when GetString yields null; an empty
            // ITEMID string is used as it is.
            itemFunction.ItemId = itemXml.GetString("ITEMID") ?? itemXml.GetString("ITEMIDENTIFIER");
            itemFunction.ItemName = itemXml.GetString("NAME");
            itemFunction.ItemStartEndDateEnabled = itemXml.GetBool("HASSTARTENDDATES");
            itemFunction.ItemTaxGroupName = itemXml.GetString("TAXGROUP");
            itemFunction.KitPrintFormat = itemXml.GetString("REVPRINTING");
            itemFunction.KitRevenuePosting = itemXml.GetString("REVPOSTING");
            itemFunction.LotCategory = itemXml.GetString("LOT_CATEGORYKEY");
            itemFunction.LotTrackingEnabled = itemXml.GetBool("ENABLE_LOT_CATEGORY");
            itemFunction.Note = itemXml.GetString("NOTE");
            itemFunction.NumberOfPeriods = itemXml.GetInt("TOTALPERIODS");
            itemFunction.PeriodsMeasuredIn = itemXml.GetString("TERMPERIOD");
            itemFunction.ProductLineId = itemXml.GetString("PRODUCTLINEID");
            itemFunction.ProratePriceAllowed = itemXml.GetBool("COMPUTEFORSHORTTERM");
            itemFunction.PurchasingDescription = itemXml.GetString("PODESCRIPTION");
            itemFunction.RevenueGlAccountNo = itemXml.GetString("INCOMEACCTKEY");
            itemFunction.SalesDescription = itemXml.GetString("SODESCRIPTION");
            itemFunction.SerialNumberMask = itemXml.GetString("SERIAL_MASKKEY");
            itemFunction.SerialTrackingEnabled = itemXml.GetBool("ENABLE_SERIALNO");
            itemFunction.ShippingWeight = itemXml.GetDecimal("SHIP_WEIGHT");
            itemFunction.StandardCost = itemXml.GetDecimal("STANDARD_COST");
            itemFunction.SubstituteItemId = itemXml.GetString("SUBSTITUTEID");
            itemFunction.Taxable = itemXml.GetBool("TAXABLE");
            itemFunction.UnitCostPrecisionInventory = itemXml.GetInt("INV_PRECISION");
            itemFunction.UnitCostPrecisionPurchasing = itemXml.GetInt("PO_PRECISION");
            itemFunction.UnitCostPrecisionSales = itemXml.GetInt("SO_PRECISION");
            itemFunction.UnitOfMeasure = itemXml.GetString("UOMGRP");
            itemFunction.Upc = itemXml.GetString("UPC");
            itemFunction.VsoeCategory = itemXml.GetString("VSOECATEGORY");
            itemFunction.VsoeDefaultDeferralStatus = itemXml.GetString("VSOEREVDEFSTATUS");
            itemFunction.VsoeDefaultDeliveryStatus = itemXml.GetString("VSOEDLVRSTATUS");
        }

        private static void AddCustomFieldsToItemFunction(AbstractItem itemFunction, XElement itemXml)
        {
            // Takes only direct child elements marked ISCUSTOM="true". Each one is added under its
            // element name, with the element's text as the value.
            var customFieldElements = itemXml.XPathSelectElements("*[@ISCUSTOM='true']")?.ToList();
            for (int i = 0; i < customFieldElements.Count; i++)
            {
                var customFieldElement = customFieldElements[i];
                if (customFieldElement != null)
                {
                    itemFunction.CustomFields.Add(customFieldElement.Name?.ToString(), customFieldElement?.Value);
                }
            }
        }

        /// <summary>
        /// The bool is true exactly when the error list is empty. The check passes if either
        /// ITEMIDENTIFIER or ITEMID has a value.
        /// </summary>
        public static (bool, List<QuaberiaSageIntacctImportItemError>) PreValidate(QuaberiaSageIntacctImportItem importItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            var itemIdentifier = importItem.Xml.GetString("ITEMIDENTIFIER");
            var itemId = importItem.Xml.GetString("ITEMID");

            if (string.IsNullOrEmpty(itemIdentifier) && string.IsNullOrEmpty(itemId))
            {
                // The error carries the item's ShouldBreakOnFailure flag, so the caller can tell
                // whether this failure should stop the run.
                errors.Add(new QuaberiaSageIntacctImportItemError($"'ITEMIDENTIFIER' is required when importing a {importItem.FriendlyTypeName}.", importItem.ShouldBreakOnFailure));
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Changes importItem.Xml in place, so the create or update built from that XML afterwards
        /// sees the changes.
        /// </summary>
        public static (bool, List<QuaberiaSageIntacctImportItemError>) ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctImportItem importItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            // These checks and defaults apply only to items not already found in the system, so
            // updates do not require NAME.
            if (!importItem.Exists)
            {
                if (string.IsNullOrEmpty(importItem.Xml.GetString("NAME")))
                {
                    errors.Add(new QuaberiaSageIntacctImportItemError("'NAME' is required and must be provided.", importItem.ShouldBreakOnFailure));
                }

                // For new items, CheckElement is given Inventory for ITEMTYPE and fixed delivery
                // and deferral status values for the two VSOE fields.
                importItem.Xml.CheckElement("ITEMTYPE", "Inventory", false);
                importItem.Xml.CheckElement("VSOEDLVRSTATUS", "Delivered", false);
                importItem.Xml.CheckElement("VSOEREVDEFSTATUS", "Defer until item is delivered", false);
            }

            var identifier = importItem.Xml.GetString("ITEMIDENTIFIER");
            // When ITEMID is empty, the ITEMIDENTIFIER value is copied into it, so later reads of
            // ITEMID, such as in GenerateItemFunction, find the identifier. This runs even when
            // errors were found. XElement.Element returns null when there is no ITEMID child, so
            // this step depends on that element being present.
            if (string.IsNullOrEmpty(importItem.Xml.GetString("ITEMID")))
            {
                importItem.Xml.Element("ITEMID").Value = identifier;
            }

            return (errors.Count == 0, errors);
        }
    }
}
