using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    /// <summary>
    /// This task imports an xml of purchase orders into Peoplevox
    /// </summary>
    [Serializable]
    [Task("Import Purchase Orders", "Workflow")]
    [HelpLink("peoplevox/import-purchase-orders.html")]
    public class ImportPurchaseOrders : PeoplevoxBaseImport<PurchaseOrder, PurchaseOrders>
    {
        /// <summary>
        /// Maps each valid order number to whether it already exists in Peoplevox; only set during
        /// a run and read when removing items.
        /// </summary>
        private Dictionary<string, bool> _orderExists;

        /// <summary>
        /// Gets or sets a boolean of whether items should be removed before importig
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Remove Items")]
        [Description("Optionally remove items that are not provided as part of the items collection.")]
        public bool RemoveItems { get; set; }

        /// <summary>
        /// Gets or sets a boolean of whether item types should be automatically created as part of the import
        /// </summary>
        [Category("Item Type Settings")]
        [DisplayName("Auto Create Item Types")]
        [Description("Optionally automatically create item types if they do not exist in Peoplevox.")]
        public bool AutoCreateItemTypes { get; set; }

        /// <summary>
        /// Set this value to update the item code (on the purchase order item) when the item type does not exist in Peoplevox- this could be an empty string.
        /// </summary>
        [Category("Item Type Settings")]
        [DisplayName("Default Item Type Code")]
        [Description("Optionally set the item code to this value when the item type does not exist")]
        public QuaberiaObject DefaultItemTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the match field, item type records will be matched on this
        /// </summary>
        [Category("Item Type Settings")]
        [DisplayName("Match Item Types On")]
        [Description("Match the item code value from your item to one of these fields")]
        public MatchItemTypesOnEnum MatchItemTypesOn { get; set; }


        /// <summary>
        /// Gets or sets a boolean of whether suppliers should be automatically created as part of the import
        /// </summary>
        [Category("Suppliers Settings")]
        [DisplayName("Auto Create Suppliers")]
        [Description("Optionally create supplier records based on your match field task settings and the SupplierData in the XML you provide.")]
        public bool AutoCreateSuppliers { get; set; }

        /// <summary>
        /// Gets or sets the fields that suppliers will be matched on
        /// </summary>
        [Category("Suppliers Settings")]
        [DisplayName("Match Suppliers On")]
        [Description("Optionally match suppliers on a number of fields")]
        [TypeConverter(typeof(MatchCustomersSuppliersOnConverter))]
        public List<MatchCustomersSuppliersOnEnum> MatchSuppliersOn { get; set; }

        /// <summary>
        /// Constructor for this task
        /// </summary>
        public ImportPurchaseOrders() : base("purchase_orders")
        {
            this.Name = "Import Purchase Orders";
            this.AutoCreateItemTypes = false;
            this.AutoCreateSuppliers = false;
            this.DefaultItemTypeCode = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.MatchItemTypesOn = MatchItemTypesOnEnum.ItemCode;
            this.MatchSuppliersOn = new List<MatchCustomersSuppliersOnEnum>();
            this.RemoveItems = false;
        }

        /// <summary>
        /// Virtual function to retrieve the internal id from the record
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected override string GetInternalId(PurchaseOrder record)
        {
            return record.PurchaseOrderNumber;
        }

        /// <summary>
        /// Virtual function to return the help link for this task
        /// </summary>
        /// <returns></returns>
        protected override string HelpLink()
        {
            return "peoplevox/import-purchase-orders.html";
        }

        /// <summary>
        /// Override to run peoplevox import internal and set up the order exists flags
        /// </summary>
        protected override void RunPeoplevoxInternal()
        {
            // Created fresh per run and cleared afterwards, so entries from one run never decide
            // item removal in the next.
            _orderExists = new Dictionary<string, bool>();

            try
            {
                base.RunPeoplevoxInternal();
            }
            finally
            {
                _orderExists = null;
            }
        }

        /// <summary>
        /// Virtual function to create the records
        /// </summary>
        /// <param name="records"></param>
        /// <returns></returns>
        protected override IntegrationResponse Import(List<PurchaseOrder> records, string identifier)
        {
            // The base class is relied on to have filled SaveRequest already, as no CSV is built
            // here.
            return this.PeoplevoxConnection.Client.SaveData(this.PeoplevoxConnection.Credentials, SaveRequest, identifier);
        }

        /// <summary>
        /// Virtual function to import the sub classes and remove the items if necessary
        /// </summary>
        /// <param name="records"></param>
        /// <param name="pageNumber"></param>
        /// <param name="successful"></param>
        /// <param name="failed"></param>
        /// <param name="retry"></param>
        /// <param name="workingRetryFolder"></param>
        protected override void ImportSubClasses(List<PurchaseOrder> records, int pageNumber, PurchaseOrders successful, PurchaseOrders failed, PurchaseOrders retry, string workingRetryFolder)
        {
            if (RemoveItems == true)
            {
                // Only orders found in Peoplevox during validation have lines removed; the indexer
                // assumes every record here was validated, since only valid records are added to
                // the map.
                PeoplevoxOrderHelper.RemoveOrderItems(this.PeoplevoxConnection, pageNumber, PageSize, records.Where(r => _orderExists[r.PurchaseOrderNumber]), r => r.PurchaseOrderItems, false, this.Progress, this.Log);
            }

            // Removal runs before the item lines are saved, so the lines about to be imported are
            // not removed afterwards.
            base.ImportSubClasses(records, pageNumber, r => r.PurchaseOrderItems, "Purchase order items", successful, failed, retry, workingRetryFolder);
        }

        /// <summary>
        /// Virtual function to return the template for the task
        /// </summary>
        /// <returns></returns>
        protected override string Template()
        {
            return "Purchase orders";
        }

        /// <summary>
        /// Function to determine if the record is valid, if it is set the itemcode from Peoplevox
        /// </summary>
        /// <param name="record"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        protected override bool Valid(PurchaseOrder record, out List<string> errors)
        {
            bool isValid = true;
            errors = new List<string>();

            // Stays false unless RemoveItems is on, as existence is only looked up when lines may
            // need removing.
            bool orderExists = false;

            // Check if the purchase order exists
            if (string.IsNullOrEmpty(record.PurchaseOrderNumber))
            {
                errors.Add(string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "PurchaseOrderNumber", Template()));
                isValid = false;
            }
            else if (RemoveItems)
            {
                try
                {
                    var response = PeoplevoxApiHelper.GetPeoplevoxOrderData<PurchaseOrder, PurchaseOrders>(this.PeoplevoxConnection, new List<string>() { record.PurchaseOrderNumber }, false, false, 1, Progress, Log);
                    if (response != null && response.Count > 0)
                    {
                        orderExists = true;
                    }
                }
                catch (Exception ex)
                {
                    errors.Add(string.Format("There was an error checking if the {0} '{1}' exists: {2}", "purchase order", record.PurchaseOrderNumber, ex.Message));
                    isValid = false;
                }
            }

            // Check the supplier property, if this is null then we need to check the matching properties and auto create settings
            if (string.IsNullOrEmpty(record.Supplier))
            {
                if (this.MatchSuppliersOn != null && this.MatchSuppliersOn.Count > 0 && record.HasSupplierData())
                {
                    List<SearchClause> searchClauses = PeoplevoxCustomerSupplierHelper.ConvertMatchCustomersSuppliersOnListToSearchClauses(record.SupplierData, this.MatchSuppliersOn);
                    // Matching goes ahead only if every chosen match field yields a search clause,
                    // so a partial match is never tried.
                    if (searchClauses.Count.Equals(this.MatchSuppliersOn.Count))
                    {
                        // Attempt to find a supplier matching the criteria, the suppliername will be set on the record if it does exist
                        string supplierName = string.Empty;
                        if (PeoplevoxCustomerSupplierHelper.SupplierExists(this.PeoplevoxConnection, record.SupplierData, searchClauses, out supplierName))
                        {
                            record.Supplier = supplierName;
                        }
                        else if (!supplierName.StartsWith("There was an error "))
                        {
                            // If auto create is off, just log a fail message
                            if (this.AutoCreateSuppliers)
                            {
                                if (PeoplevoxCustomerSupplierHelper.CreateSupplierFromPurchaseOrderData(this.PeoplevoxConnection, record, this.MatchSuppliersOn, out supplierName))
                                {
                                    record.Supplier = supplierName;
                                }
                                else
                                {
                                    // The creation error goes on the supplier data and the log but
                                    // does not fail the order.
                                    record.SupplierData.Errors.Add(supplierName);
                                    this.Log.Error(supplierName);
                                }
                            }
                            else
                            {
                                Log.Warning(string.Format(
                                    "Could not find a matching supplier and auto create supplier is false for purchase order '{0}' based on your match fields: {1}. " +
                                    "The supplier field will blank on the purchase order in Peoplevox.",
                                    record.PurchaseOrderNumber, PeoplevoxCustomerSupplierHelper.BuildSupplierReference(record.SupplierData, this.MatchSuppliersOn)
                                ));
                            }
                        }
                        else
                        {
                            // Return the error
                            errors.Add(supplierName);
                            isValid = false;
                        }
                    }
                }
                else if (this.MatchSuppliersOn != null && this.MatchSuppliersOn.Count > 0 && !record.HasSupplierData())
                {
                    this.Log.Warning(string.Format(
                        "You have selected matching fields on your task but there is no supplier data for purchase order '{0}'. Matching will be skipped. " +
                        "Please refer to the documentation, {1}, for further information on matching suppliers.",
                        record.PurchaseOrderNumber, "http://docs.example/import-purchase-orders-to-peoplevox"
                    ));
                }
                else
                {
                    // Both of these can't be blank, so just log a warning
                    Log.Warning(string.Format(
                        "You have not provided a value in the supplier field for purchase order '{0}' and you have not provided any matching fields in your task settings. " +
                        "The supplier field will blank on the purchase order in Peoplevox.",
                        record.PurchaseOrderNumber
                    ));
                }
            }

            bool defaultItemTypeCodeExists = false;
            // Converts the QuaberiaObject setting to a string; an empty result turns the fallback
            // off.
            string defaultItemCode = (string)this.DefaultItemTypeCode;
            if (!string.IsNullOrEmpty(defaultItemCode))
            {
                // The default code is looked up once per order, not once per line, and always by
                // item code whatever the match setting is.
                defaultItemTypeCodeExists = PeoplevoxItemTypeHelper.ItemTypeExists(this.PeoplevoxConnection, defaultItemCode, MatchItemTypesOnEnum.ItemCode);
                if (!defaultItemTypeCodeExists)
                {
                    Log.Warning(string.Format("The default item type code '{0}' does not exist in Peoplevox.", defaultItemCode));
                }
            }

            if (record.PurchaseOrderItems != null && record.PurchaseOrderItems.Count > 0)
            {
                foreach (var item in record.PurchaseOrderItems)
                {
                    string errorMsg = string.Empty;
                    // Errors are reset for each line so they reflect only this validation.
                    item.Errors = new List<string>();

                    if (string.IsNullOrEmpty(item.PurchaseOrderNumber))
                    {
                        // Lines inherit the order number from their parent when it is not given.
                        item.PurchaseOrderNumber = record.PurchaseOrderNumber;
                    }

                    if (!string.IsNullOrEmpty(item.ItemCode))
                    {
                        // Attempt to find the item type, the item code will be set on the item if it does exist
                        string itemCode = string.Empty;
                        // On a match the line's code is swapped for the Peoplevox item code, so
                        // matching on another field still saves a valid code.
                        if (PeoplevoxItemTypeHelper.ItemTypeExists(this.PeoplevoxConnection, item.ItemCode, this.MatchItemTypesOn, out itemCode))
                        {
                            item.ItemCode = itemCode;
                        }
                        else if (!itemCode.StartsWith("There was an error "))
                        {
                            // If the task is set to create the item type if it doesn't exist then create it
                            if (this.AutoCreateItemTypes == false)
                            {
                                if (defaultItemTypeCodeExists)
                                {
                                    item.ItemCode = defaultItemCode;
                                }
                                else
                                {
                                    errorMsg = string.Format("You have provided an item that does not exist in Peoplevox and auto create item types is set to false. Please create an item with the '{0}' set to '{1}' and try again.", this.MatchItemTypesOn.ToString(), item.ItemCode);
                                    errors.Add(errorMsg);
                                    item.Errors.Add(errorMsg);
                                    isValid = false;
                                }
                            }
                            else
                            {
                                if (!PeoplevoxItemTypeHelper.CreateItemTypeFromPurchaseOrderItem(this.PeoplevoxConnection, item, this.MatchItemTypesOn, out errorMsg))
                                {
                                    errors.Add(errorMsg);
                                    item.Errors.Add(errorMsg);
                                    isValid = false;
                                }
                            }
                        }
                        else
                        {
                            // Return the error
                            errors.Add(itemCode);
                            item.Errors.Add(itemCode);
                            isValid = false;
                        }
                    }
                    else if (defaultItemTypeCodeExists)
                    {
                        item.ItemCode = defaultItemCode;
                    }
                    else
                    {
                        errorMsg = string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "ItemCode", Template());
                        errors.Add(errorMsg);
                        item.Errors.Add(errorMsg);
                        isValid = false;
                    }
                }
            }
            else
            {
                errors.Add(string.Format("'{0}' is a required field on {1}, please provide this in your data and try again.", "PurchaseOrderItems", this.Template()));
                isValid = false;
            }

            if (isValid)
            {
                // Only valid orders are recorded; a repeated order number in one run would make
                // Add throw.
                _orderExists.Add(record.PurchaseOrderNumber, orderExists);
            }

            return isValid;
        }

        protected override bool ValidateSubClassTemplate(out string msg)
        {
            // Checks the purchase order items template, as lines are saved separately from the
            // orders.
            return PeoplevoxApiHelper.ValidateTemplate<PurchaseOrderItem>(this.PeoplevoxConnection, "Purchase order items", HelpLink(), out msg);
        }
    }
}
