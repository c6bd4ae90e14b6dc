using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Microsoft.Nav.ServiceReferenceRef;
using Quaberia.Core.Helpers;
using System.IO;
using Quaberia.Core;
using System.ServiceModel;
using Quaberia.Microsoft.Nav.Extensions;
using Quaberia.Microsoft.Nav.Helpers;

namespace Quaberia.Microsoft.Nav
{
    /// <summary>
    /// Task that imports a list of sales orders from a file into NAV. Each order passes through a
    /// duplicate check, customer resolution, and a create followed by two updates. The outcome of
    /// each order goes to the success or fail file.
    /// </summary>
    [Serializable()]
    [Task("Import Sales Orders", "Workflow")]
    public class ImportSalesOrders : NavBase
    {
        #region Properties
        List<SalesOrders> _successSalesOrders;
        List<SalesOrders> _failSalesOrders;
        ILog _log;
        [NonSerialized()]
        SalesOrders_PortClient _client;
        [NonSerialized()]
        Customers_PortClient _customerClient;
        /// <summary>
        /// _customer, _key, _newSalesOrder and _copySalesOrder hold state for the order currently
        /// being processed. They are overwritten for every order, so the task cannot process orders
        /// in parallel.
        /// </summary>
        Customers _customer;
        string _key;
        SalesOrders _newSalesOrder;
        // This is a copy of the sales order information before the updates are made.
        SalesOrders _copySalesOrder;

        [Category("File Settings"), DisplayName("Input File"), Description("The file containg the Company to import.")]
        public QuaberiaObject InputFile { get; set; }
        [Category("File Settings"), DisplayName("Success File"), Description("The file successful imports will be writtin to.")]
        public QuaberiaObject SuccessFile { get; set; }
        [Category("File Settings"), DisplayName("Fail File"), Description("The file failed imports will be writtin to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings"), DisplayName("Auto Create Customer"), Description("Set to true auto create a customer record from the sales order.")]
        public bool AutoCreateCustomer { get; set; }
        [Category("Import Settings"), DisplayName("Prevent Duplicates"), Description("Prevent an order with a previously imported External Document No from being entered into NAV.")]
        public bool PreventDuplicates { get; set; }
        #endregion

        /// <summary>
        /// Length limit applied to External_Document_No before upload.
        /// </summary>
        private const int _externalDocumentLength = 20;

        public ImportSalesOrders()
        {
            Name = "Import Sales Orders";
            Resource = "SalesOrders";

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_import_sales_orders_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_import_sales_orders_fail.xml");

            AutoCreateCustomer = true;
            PreventDuplicates = true;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.FileValue);
            _log = log;

            _successSalesOrders = new List<SalesOrders>();
            _failSalesOrders = new List<SalesOrders>();

            if (Connect())
            {
                try
                {
                    _client = new SalesOrders_PortClient(GetBinding(), new EndpointAddress(Company.GetPageUrl(Resource)));
                    SetCredentials(_client.ClientCredentials);

                    _customerClient = new Customers_PortClient(GetBinding(), new EndpointAddress(Company.GetPageUrl("Customers")));
                    SetCredentials(_customerClient.ClientCredentials);

                    List<SalesOrders> orders = SerializeHelper.Deserialize<List<SalesOrders>>(InputFile);

                    float count = orders.Count;
                    int index = 0;

                    foreach (SalesOrders order in orders)
                    {
                        bool insert = true;
                        string extDocNo = order.External_Document_No;
                        
                        if (PreventDuplicates && !string.IsNullOrEmpty(extDocNo))
                        {
                            // Skips the order when a record with this external document number
                            // already exists for this parent task. Orders with a null or empty
                            // number are never checked, so they can be imported again on each run.
                            insert = !RunTime.Truth.RecordExistsWithExternalId(order, extDocNo, Parent.Id);
                            if (!insert)
                            {
                                log.Warning($"Record already exists with external document no {extDocNo}");
                            }
                        }

                        if (insert)
                        {
                            // The number is cut to 20 characters only after the duplicate check,
                            // so the check and the stored record still use the full, untruncated
                            // number. For example, a 25-character number is checked as 25
                            // characters but sent to NAV as its first 20.
                            if (!string.IsNullOrEmpty(order.External_Document_No) && order.External_Document_No.Length > _externalDocumentLength)
                            {
                                order.External_Document_No = order.External_Document_No.Substring(0, _externalDocumentLength);
                            }

                            insert = UploadSalesOrder(order);
                        }
                        
                        if (insert)
                        {
                            // Orders without an external document number are never recorded, so
                            // PreventDuplicates cannot detect them on a later run.
                            if(!string.IsNullOrEmpty(extDocNo))
                            {
                                RunTime.Truth.InsertRecord(order, order.No, extDocNo, Parent.Id);
                            }
                            _successSalesOrders.Add(order);
                        }
                        else
                        {
                            _failSalesOrders.Add(order);
                        }
                        index++;
                        // count is a float so the division does not truncate. For example, 3 of 8
                        // orders gives 37.5, which Convert.ToInt32 rounds to 38.
                        progress.Update(Convert.ToInt32((index / count) * 100));
                    }

                    // Success is reported even when individual orders failed. Per-order failures
                    // go only to the fail file and the log.
                    LastResult = ResultCode.Success;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    LastResult = ResultCode.Fail;
                }
                finally
                {
                    // Only the sales order client is closed here.
                    if (_client != null)
                    {
                        _client.Close();
                    }
                }
            }
            else
            {
                log.Error("Unable to connect to Microsoft NAV");
            }
            // Both files are written even after a connection failure or an exception. Orders
            // processed before the error still appear in the success or fail file.
            SerializeHelper.Serialize(SuccessFile, _successSalesOrders);
            SerializeHelper.Serialize(FailFile, _failSalesOrders);
            progress.Complete();
            return output;
        }
        

        /// <summary>
        /// Returns true only when the customer is resolved and the create and both updates succeed.
        /// Any exception returns false after the rollback attempt.
        /// </summary>
        bool UploadSalesOrder(SalesOrders salesOrder)
        {
            bool success = false;
            _newSalesOrder = null;

            try
            {
                if (!string.IsNullOrEmpty(salesOrder.Sell_to_Customer_No))
                {
                    // Fills _key with the existing customer's key. When the order has no customer
                    // number, success stays false, which leads to auto-creation below if it is
                    // enabled.
                    success = CustomerHelper.CustomerExists(_customerClient, salesOrder.Sell_to_Customer_No, out _key);
                }

                // Auto-creation builds the customer from the order's own data. The sell-to number
                // is then replaced with the number of the generated customer.
                if(!success && AutoCreateCustomer)
                {
                    _customer = salesOrder.GenerateCustomer();
                    success = CustomerHelper.UploadCustomer(_customerClient, _customer);
                    salesOrder.Sell_to_Customer_No = _customer.No;
                }

                // Reached when the customer neither exists nor could be created. The order is then
                // counted as failed without any call to the sales order service.
                if(!success)
                {
                    _log.Error($"Sales order does not have a valid customer: {salesOrder.No} - {salesOrder.Customer_Order_No}");
                }

                if (success)
                {
                    _newSalesOrder = new SalesOrders();
                    // Create sends an empty order so NAV assigns the order number and key. The
                    // header is filled in afterwards, through updates against that record.
                    _client.Create(ref _newSalesOrder);
                    
                    // Make a copy of these header changes for updating.
                    _copySalesOrder = (SalesOrders)GetCopy(_newSalesOrder);

                    SetHeaderInformation(salesOrder);

                    // A null SalesLines array counts as zero lines. In that case the order is
                    // created with an empty line array.
                    int lineCount = salesOrder.SalesLines != null ? salesOrder.SalesLines.Length : 0;
                    // Blank lines are sent with the header update so that NAV creates the line
                    // records. The second update then fills in those lines by position, so the
                    // line count and order must match the source.
                    _newSalesOrder.SalesLines = new Sales_Order_Line[lineCount];
                    for (int i = 0; i < lineCount; i++)
                    {
                        _newSalesOrder.SalesLines[i] = new Sales_Order_Line();
                    }
                    
                    // The header, including Sell_to_Customer_No, is written before customer and
                    // line details. The second update depends on the state NAV returns from this
                    // one.
                    PrepareForUpdate(_newSalesOrder, _copySalesOrder);
                    _client.Update(ref _newSalesOrder);
                    
                    // Make a copy of the customer and line changes for updating.
                    _copySalesOrder = (SalesOrders)GetCopy(_newSalesOrder);

                    SetCustomerInformation(salesOrder);
                    for (int i = 0; i < lineCount; i++)
                    {
                        // Lines are matched by index. This assumes NAV returns the lines in the
                        // same order and number as they were sent.
                        SetLineInformation(_newSalesOrder.SalesLines[i], salesOrder.SalesLines[i]);
                    }

                    PrepareForUpdate(_newSalesOrder, _copySalesOrder);
                    _client.Update(ref _newSalesOrder);

                    _log.Info($"Created order: {_newSalesOrder.No}");
                    // The NAV-assigned number is written back to the source order. The success
                    // file and the external-id record both use it.
                    salesOrder.No = _newSalesOrder.No;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                // An order that got as far as Create is deleted on any later failure, so a
                // half-filled order is not left in NAV. If the failure happens before Create,
                // _newSalesOrder stays null and nothing is deleted.
                if (_newSalesOrder != null && !string.IsNullOrEmpty(_newSalesOrder.Key))
                {
                    _client.Delete(_newSalesOrder.Key);
                }
                success = false;
            }
            return success;            
        }

        void SetLineInformation(Sales_Order_Line newSalesLine, Sales_Order_Line salesLine)
        {
            newSalesLine.Type = salesLine.Type;
            newSalesLine.TypeSpecified = true;
            newSalesLine.No = salesLine.No;
            newSalesLine.Cross_Reference_No = salesLine.Cross_Reference_No;
            newSalesLine.IC_Partner_Code = salesLine.IC_Partner_Code;
            newSalesLine.IC_Partner_Ref_Type = salesLine.IC_Partner_Ref_Type;
            newSalesLine.IC_Partner_Ref_TypeSpecified = true;
            newSalesLine.IC_Partner_Reference = salesLine.IC_Partner_Reference;
            newSalesLine.Variant_Code = salesLine.Variant_Code;
            newSalesLine.Substitution_Available = salesLine.Substitution_Available;
            newSalesLine.Substitution_AvailableSpecified = true;
            newSalesLine.Purchasing_Code = salesLine.Purchasing_Code;
            newSalesLine.Nonstock = salesLine.Nonstock;
            newSalesLine.NonstockSpecified = true;
            newSalesLine.VAT_Prod_Posting_Group = salesLine.VAT_Prod_Posting_Group;
            newSalesLine.Description = salesLine.Description;
            newSalesLine.Drop_Shipment = salesLine.Drop_Shipment;
            newSalesLine.Drop_ShipmentSpecified = true;
            newSalesLine.Special_Order = salesLine.Special_Order;
            newSalesLine.Special_OrderSpecified = true;
            newSalesLine.Return_Reason_Code = salesLine.Return_Reason_Code;
            newSalesLine.Location_Code = salesLine.Location_Code;
            newSalesLine.Bin_Code = salesLine.Bin_Code;
            newSalesLine.Reserve = salesLine.Reserve;
            newSalesLine.ReserveSpecified = true;
            SetDecimal(salesLine.Quantity, new Action<decimal>(value => newSalesLine.Quantity = value), new Action<bool>(value => newSalesLine.QuantitySpecified = value));
            SetDecimal(salesLine.Reserved_Quantity, new Action<decimal>(value => newSalesLine.Reserved_Quantity = value), new Action<bool>(value => newSalesLine.Reserved_QuantitySpecified = value));
            newSalesLine.Unit_of_Measure_Code = salesLine.Unit_of_Measure_Code;
            newSalesLine.Unit_of_Measure = salesLine.Unit_of_Measure;
            SetDecimal(salesLine.Unit_Cost_LCY, new Action<decimal>(value => newSalesLine.Unit_Cost_LCY = value), new Action<bool>(value => newSalesLine.Unit_Cost_LCYSpecified = value));
            newSalesLine.SalesPriceExist = salesLine.SalesPriceExist;
            newSalesLine.SalesPriceExistSpecified = true;
            SetDecimal(salesLine.Unit_Price, new Action<decimal>(value => newSalesLine.Unit_Price = value), new Action<bool>(value => newSalesLine.Unit_PriceSpecified = value));
            SetDecimal(salesLine.Line_Amount, new Action<decimal>(value => newSalesLine.Line_Amount = value), new Action<bool>(value => newSalesLine.Line_AmountSpecified = value));
            newSalesLine.SalesLineDiscExists = salesLine.SalesLineDiscExists;
            newSalesLine.SalesLineDiscExistsSpecified = true;
            SetDecimal(salesLine.Line_Discount_Percent, new Action<decimal>(value => newSalesLine.Line_Discount_Percent = value), new Action<bool>(value => newSalesLine.Line_Discount_PercentSpecified = value));
            SetDecimal(salesLine.Line_Discount_Amount, new Action<decimal>(value => newSalesLine.Line_Discount_Amount = value), new Action<bool>(value => newSalesLine.Line_Discount_AmountSpecified = value));
            SetDecimal(salesLine.Prepayment_Percent, new Action<decimal>(value => newSalesLine.Prepayment_Percent = value), new Action<bool>(value => newSalesLine.Prepayment_PercentSpecified = value));
            SetDecimal(salesLine.Prepmt_Line_Amount, new Action<decimal>(value => newSalesLine.Prepmt_Line_Amount = value), new Action<bool>(value => newSalesLine.Prepmt_Line_AmountSpecified = value));
            SetDecimal(salesLine.Prepmt_Amt_Inv, new Action<decimal>(value => newSalesLine.Prepmt_Amt_Inv = value), new Action<bool>(value => newSalesLine.Prepmt_Amt_InvSpecified = value));
            newSalesLine.Allow_Invoice_Disc = salesLine.Allow_Invoice_Disc;
            newSalesLine.Allow_Invoice_DiscSpecified = true;
            SetDecimal(salesLine.Inv_Discount_Amount, new Action<decimal>(value => newSalesLine.Inv_Discount_Amount = value), new Action<bool>(value => newSalesLine.Inv_Discount_AmountSpecified = value));
            SetDecimal(salesLine.Qty_to_Ship, new Action<decimal>(value => newSalesLine.Qty_to_Ship = value), new Action<bool>(value => newSalesLine.Qty_to_ShipSpecified = value));
            SetDecimal(salesLine.Quantity_Shipped, new Action<decimal>(value => newSalesLine.Quantity_Shipped = value), new Action<bool>(value => newSalesLine.Quantity_ShippedSpecified = value));
            SetDecimal(salesLine.Qty_to_Invoice, new Action<decimal>(value => newSalesLine.Qty_to_Invoice = value), new Action<bool>(value => newSalesLine.Qty_to_InvoiceSpecified = value));
            SetDecimal(salesLine.Quantity_Invoiced, new Action<decimal>(value => newSalesLine.Quantity_Invoiced = value), new Action<bool>(value => newSalesLine.Quantity_InvoicedSpecified = value));
            SetDecimal(salesLine.Prepmt_Amt_to_Deduct, new Action<decimal>(value => newSalesLine.Prepmt_Amt_to_Deduct = value), new Action<bool>(value => newSalesLine.Prepmt_Amt_to_DeductSpecified = value));
            SetDecimal(salesLine.Prepmt_Amt_Deducted, new Action<decimal>(value => newSalesLine.Prepmt_Amt_Deducted = value), new Action<bool>(value => newSalesLine.Prepmt_Amt_DeductedSpecified = value));
            newSalesLine.Allow_Item_Charge_Assignment = salesLine.Allow_Item_Charge_Assignment;
            newSalesLine.Allow_Item_Charge_AssignmentSpecified = true;
            SetDecimal(salesLine.Qty_to_Assign, new Action<decimal>(value => newSalesLine.Qty_to_Assign = value), new Action<bool>(value => newSalesLine.Qty_to_AssignSpecified = value));
            SetDecimal(salesLine.Qty_Assigned, new Action<decimal>(value => newSalesLine.Qty_Assigned = value), new Action<bool>(value => newSalesLine.Qty_AssignedSpecified = value));
            SetDate(salesLine.Requested_Delivery_Date, new Action<DateTime>(value => newSalesLine.Requested_Delivery_Date = value), new Action<bool>(value => newSalesLine.Requested_Delivery_DateSpecified = value));
            SetDate(salesLine.Promised_Delivery_Date, new Action<DateTime>(value => newSalesLine.Promised_Delivery_Date = value), new Action<bool>(value => newSalesLine.Promised_Delivery_DateSpecified = value));
            SetDate(salesLine.Planned_Delivery_Date, new Action<DateTime>(value => newSalesLine.Planned_Delivery_Date = value), new Action<bool>(value => newSalesLine.Planned_Delivery_DateSpecified = value));
            SetDate(salesLine.Planned_Shipment_Date, new Action<DateTime>(value => newSalesLine.Planned_Shipment_Date = value), new Action<bool>(value => newSalesLine.Planned_Shipment_DateSpecified = value));
            SetDate(salesLine.Shipment_Date, new Action<DateTime>(value => newSalesLine.Shipment_Date = value), new Action<bool>(value => newSalesLine.Shipment_DateSpecified = value));
            newSalesLine.Shipping_Agent_Code = salesLine.Shipping_Agent_Code;
            newSalesLine.Shipping_Agent_Service_Code = salesLine.Shipping_Agent_Service_Code;
            newSalesLine.Shipping_Time = salesLine.Shipping_Time;
            newSalesLine.Work_Type_Code = salesLine.Work_Type_Code;
            SetDecimal(salesLine.Whse_Outstanding_Qty_Base, new Action<decimal>(value => newSalesLine.Whse_Outstanding_Qty_Base = value), new Action<bool>(value => newSalesLine.Whse_Outstanding_Qty_BaseSpecified = value));
            newSalesLine.Outbound_Whse_Handling_Time = salesLine.Outbound_Whse_Handling_Time;
            newSalesLine.Blanket_Order_No = salesLine.Blanket_Order_No;
            newSalesLine.Blanket_Order_Line_No = salesLine.Blanket_Order_Line_No;
            newSalesLine.Blanket_Order_Line_NoSpecified = true;
            SetDate(salesLine.FA_Posting_Date, new Action<DateTime>(value => newSalesLine.FA_Posting_Date = value), new Action<bool>(value => newSalesLine.FA_Posting_DateSpecified = value));
            newSalesLine.Depr_until_FA_Posting_Date = salesLine.Depr_until_FA_Posting_Date;
            newSalesLine.Depr_until_FA_Posting_DateSpecified = true;
            newSalesLine.Depreciation_Book_Code = salesLine.Depreciation_Book_Code;
            newSalesLine.Use_Duplication_List = salesLine.Use_Duplication_List;
            newSalesLine.Use_Duplication_ListSpecified = true;
            newSalesLine.Duplicate_in_Depreciation_Book = salesLine.Duplicate_in_Depreciation_Book;
            newSalesLine.Appl_from_Item_Entry = salesLine.Appl_from_Item_Entry;
            newSalesLine.Appl_from_Item_EntrySpecified = true;
            newSalesLine.Appl_to_Item_Entry = salesLine.Appl_to_Item_Entry;
            newSalesLine.Appl_to_Item_EntrySpecified = true;
            newSalesLine.Shortcut_Dimension_1_Code = salesLine.Shortcut_Dimension_1_Code;
            newSalesLine.Shortcut_Dimension_2_Code = salesLine.Shortcut_Dimension_2_Code;
            newSalesLine.ShortcutDimCode3 = salesLine.ShortcutDimCode3;
            newSalesLine.ShortcutDimCode4 = salesLine.ShortcutDimCode4;
            newSalesLine.ShortcutDimCode5 = salesLine.ShortcutDimCode5;
            newSalesLine.ShortcutDimCode6 = salesLine.ShortcutDimCode6;
            newSalesLine.ShortcutDimCode7 = salesLine.ShortcutDimCode7;
            newSalesLine.ShortcutDimCode8 = salesLine.ShortcutDimCode8;
            newSalesLine.Document_No = salesLine.Document_No;
        }

        void SetCustomerInformation(SalesOrders salesOrder)
        {
            _newSalesOrder.Sell_to_Customer_Name = salesOrder.Sell_to_Customer_Name;
            _newSalesOrder.Sell_to_Address = salesOrder.Sell_to_Address;
            _newSalesOrder.Sell_to_Address_2 = salesOrder.Sell_to_Address_2;
            _newSalesOrder.Sell_to_City = salesOrder.Sell_to_City;
            _newSalesOrder.Sell_to_County = salesOrder.Sell_to_County;
            _newSalesOrder.Sell_to_Post_Code = salesOrder.Sell_to_Post_Code;
            _newSalesOrder.Sell_to_Contact = salesOrder.Sell_to_Contact;

            Customers customer = null;

            // Bill-to data carried on the order takes precedence. Otherwise the sell-to customer
            // is looked up in NAV, and its bill-to customer is used when that customer has one and
            // it can be found.
            if(salesOrder.ContainsBillToCustomer())
            {
                customer = salesOrder.GenerateCustomer();
            }
            else
            {
                ImportCustomers importCustomers = new ImportCustomers();
                importCustomers.Parent = Parent;
                importCustomers.Connect();
                customer = importCustomers.GetCustomer(salesOrder.Sell_to_Customer_No, Customers_Fields.No);
                // Assumes the sell-to lookup returned a customer. A null result would throw here,
                // and the caller's rollback would then delete the order.
                if(!string.IsNullOrEmpty(customer.Bill_to_Customer_No))
                {
                    var temp = importCustomers.GetCustomer(customer.Bill_to_Customer_No, Customers_Fields.No);
                    if(temp != null)
                    {
                        customer = temp;
                    }
                }
            }
            SetBillToCustomerInformation(customer);

            _newSalesOrder.Ship_to_Code = salesOrder.Ship_to_Code;
            _newSalesOrder.Ship_to_Name = salesOrder.Ship_to_Name;
            _newSalesOrder.Ship_to_Address = salesOrder.Ship_to_Address;
            _newSalesOrder.Ship_to_Address_2 = salesOrder.Ship_to_Address_2;
            _newSalesOrder.Ship_to_City = salesOrder.Ship_to_City;
            _newSalesOrder.Ship_to_County = salesOrder.Ship_to_County;
            _newSalesOrder.Ship_to_Post_Code = salesOrder.Ship_to_Post_Code;
            _newSalesOrder.Ship_to_Contact = salesOrder.Ship_to_Contact;
            _newSalesOrder.Ship_To_Phone_No = salesOrder.Ship_To_Phone_No;
        }

        void SetBillToCustomerInformation(Customers customer)
        {
            // With no customer, the bill-to fields are left as NAV set them from the sell-to
            // customer.
            if (customer != null)
            {
                _newSalesOrder.Bill_to_Customer_No = customer.No;
                _newSalesOrder.Bill_to_Contact_No = customer.Primary_Contact_No;
                _newSalesOrder.Bill_to_Name = customer.Name;
                _newSalesOrder.Bill_to_Address = customer.Address;
                _newSalesOrder.Bill_to_Address_2 = customer.Address_2;
                _newSalesOrder.Bill_to_City = customer.City;
                _newSalesOrder.Bill_to_County = customer.County;
                _newSalesOrder.Bill_to_Post_Code = customer.Post_Code;
                _newSalesOrder.Bill_to_Contact = customer.Contact;
            }
        }

        void SetHeaderInformation(SalesOrders salesOrder)
        {
            _newSalesOrder.Sell_to_Customer_No = salesOrder.Sell_to_Customer_No;
            _newSalesOrder.Sell_to_Contact_No = salesOrder.Sell_to_Contact_No;
            SetDate(salesOrder.Posting_Date, new Action<DateTime>(value => _newSalesOrder.Posting_Date = value), new Action<bool>(value => _newSalesOrder.Posting_DateSpecified = value));
            SetDate(salesOrder.Order_Date, new Action<DateTime>(value => _newSalesOrder.Order_Date = value), new Action<bool>(value => _newSalesOrder.Order_DateSpecified = value));
            SetDate(salesOrder.Document_Date, new Action<DateTime>(value => _newSalesOrder.Document_Date = value), new Action<bool>(value => _newSalesOrder.Document_DateSpecified = value));
            SetDate(salesOrder.Requested_Delivery_Date, new Action<DateTime>(value => _newSalesOrder.Requested_Delivery_Date = value), new Action<bool>(value => _newSalesOrder.Requested_Delivery_DateSpecified = value));
            SetDate(salesOrder.Promised_Delivery_Date, new Action<DateTime>(value => _newSalesOrder.Promised_Delivery_Date = value), new Action<bool>(value => _newSalesOrder.Promised_Delivery_DateSpecified = value));
            SetDate(salesOrder.Due_Date, new Action<DateTime>(value => _newSalesOrder.Due_Date = value), new Action<bool>(value => _newSalesOrder.Due_DateSpecified = value));
            SetDate(salesOrder.Pmt_Discount_Date, new Action<DateTime>(value => _newSalesOrder.Pmt_Discount_Date = value), new Action<bool>(value => _newSalesOrder.Pmt_Discount_DateSpecified = value));
            SetDate(salesOrder.Date_Received, new Action<DateTime>(value => _newSalesOrder.Date_Received = value), new Action<bool>(value => _newSalesOrder.Date_ReceivedSpecified = value));
            SetDate(salesOrder.Time_Received, new Action<DateTime>(value => _newSalesOrder.Time_Received = value), new Action<bool>(value => _newSalesOrder.Time_ReceivedSpecified = value));
            SetDate(salesOrder.Date_Sent, new Action<DateTime>(value => _newSalesOrder.Date_Sent = value), new Action<bool>(value => _newSalesOrder.Date_SentSpecified = value));
            SetDate(salesOrder.Time_Sent, new Action<DateTime>(value => _newSalesOrder.Time_Sent = value), new Action<bool>(value => _newSalesOrder.Time_SentSpecified = value));
            SetDate(salesOrder.Shipment_Date, new Action<DateTime>(value => _newSalesOrder.Shipment_Date = value), new Action<bool>(value => _newSalesOrder.Shipment_DateSpecified = value));
            SetDate(salesOrder.Prepmt_Pmt_Discount_Date, new Action<DateTime>(value => _newSalesOrder.Prepmt_Pmt_Discount_Date = value), new Action<bool>(value => _newSalesOrder.Prepmt_Pmt_Discount_DateSpecified = value));
            SetDate(salesOrder.Prepayment_Due_Date, new Action<DateTime>(value => _newSalesOrder.Prepayment_Due_Date = value), new Action<bool>(value => _newSalesOrder.Prepayment_Due_DateSpecified = value));
            _newSalesOrder.External_Document_No = salesOrder.External_Document_No;
            _newSalesOrder.Customer_Order_No = salesOrder.Customer_Order_No;
            _newSalesOrder.Campaign_No = salesOrder.Campaign_No;
            _newSalesOrder.Opportunity_No = salesOrder.Opportunity_No;
            _newSalesOrder.Responsibility_Center = salesOrder.Responsibility_Center;
            _newSalesOrder.Location_Code = salesOrder.Location_Code;
            _newSalesOrder.Assigned_User_ID = salesOrder.Assigned_User_ID;
            _newSalesOrder.Prices_Including_VAT = salesOrder.Prices_Including_VAT;
            _newSalesOrder.Prices_Including_VATSpecified = true;
            _newSalesOrder.VAT_Bus_Posting_Group = salesOrder.VAT_Bus_Posting_Group;
            _newSalesOrder.Currency_Code = salesOrder.Currency_Code;
            _newSalesOrder.EU_3_Party_Trade = salesOrder.EU_3_Party_Trade;
            _newSalesOrder.EU_3_Party_TradeSpecified = true;
            _newSalesOrder.Transaction_Type = salesOrder.Transaction_Type;
            _newSalesOrder.Transaction_Specification = salesOrder.Transaction_Specification;
            _newSalesOrder.Transport_Method = salesOrder.Transport_Method;
            _newSalesOrder.Exit_Point = salesOrder.Exit_Point;
            _newSalesOrder.Area = salesOrder.Area;
            _newSalesOrder.Outbound_Whse_Handling_Time = salesOrder.Outbound_Whse_Handling_Time;
            _newSalesOrder.Shipment_Method_Code = salesOrder.Shipment_Method_Code;
            _newSalesOrder.Shipping_Agent_Code = salesOrder.Shipping_Agent_Code;
            _newSalesOrder.Shipping_Agent_Service_Code = salesOrder.Shipping_Agent_Service_Code;
            _newSalesOrder.Shipping_Time = salesOrder.Shipping_Time;
            _newSalesOrder.Late_Order_Shipping = salesOrder.Late_Order_Shipping;
            _newSalesOrder.Late_Order_ShippingSpecified = true;
            _newSalesOrder.Package_Tracking_No = salesOrder.Package_Tracking_No;
            _newSalesOrder.Shipping_Advice = salesOrder.Shipping_Advice;
            _newSalesOrder.Shipping_AdviceSpecified = true;
            _newSalesOrder.BizTalk_Sales_Order = salesOrder.BizTalk_Sales_Order;
            // Unlike the other booleans, this flag is passed through from the source rather than
            // forced to true.
            _newSalesOrder.BizTalk_Sales_OrderSpecified = salesOrder.BizTalk_Sales_OrderSpecified;
            _newSalesOrder.BizTalk_Sales_Order_Cnfmn = salesOrder.BizTalk_Sales_Order_Cnfmn;
            _newSalesOrder.BizTalk_Sales_Order_CnfmnSpecified = true;
            _newSalesOrder.Compress_Prepayment = salesOrder.Compress_Prepayment;
            _newSalesOrder.Compress_PrepaymentSpecified = true;
            _newSalesOrder.Prepmt_Payment_Terms_Code = salesOrder.Prepmt_Payment_Terms_Code;
            _newSalesOrder.Payment_Terms_Code = salesOrder.Payment_Terms_Code;
            _newSalesOrder.Payment_Method_Code = salesOrder.Payment_Method_Code;
            SetDecimal(salesOrder.Prepayment_Percent, new Action<decimal>(value => _newSalesOrder.Prepayment_Percent = value), new Action<bool>(value => _newSalesOrder.Prepayment_PercentSpecified = value));
            SetDecimal(salesOrder.Payment_Discount_Percent, new Action<decimal>(value => _newSalesOrder.Payment_Discount_Percent = value), new Action<bool>(value => _newSalesOrder.Payment_Discount_PercentSpecified = value));
            SetDecimal(salesOrder.Prepmt_Payment_Discount_Percent, new Action<decimal>(value => _newSalesOrder.Prepmt_Payment_Discount_Percent = value), new Action<bool>(value => _newSalesOrder.Prepmt_Payment_Discount_PercentSpecified = value));
        }

        /// <summary>
        /// Only values above zero are sent. Zero and negative amounts leave the field unspecified,
        /// so NAV keeps its own value or default.
        /// </summary>
        void SetDecimal(decimal value, Action<decimal> setValue, Action<bool> setValueSpecified)
        {
            if (value > 0)
            {
                setValue(value);
                setValueSpecified(true);
            }
        }

        /// <summary>
        /// DateTime.MinValue marks an absent date. Such dates are left unspecified rather than
        /// sent.
        /// </summary>
        void SetDate(DateTime value, Action<DateTime> setValue, Action<bool> setValueSpecified)
        {
            if (value != DateTime.MinValue)
            {
                setValue(value);
                setValueSpecified(true);
            }
        }
    }
}
