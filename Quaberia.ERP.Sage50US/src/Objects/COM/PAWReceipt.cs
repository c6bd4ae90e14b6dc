/*
 * Serializes a receipt and its distribution lines to and from XML. WriteXml emits one ElementName
 * element with the header fields, then a Distributions wrapper holding one Distribution per
 * PAWReceiptRow. ReadFrom walks the reader forward, assigns each header field whose element it
 * meets, builds a row per Distribution and appends it to ReceiptRows, stopping at the receipt's
 * end tag. The element sequence in WriteXml and the sequence of name checks in ReadFrom are the
 * same, and that ordering matters when adjacent elements are read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects.COM
{
    public class PAWReceipt : BaseComObject
    {
        /// <summary>
        /// Neither WriteXml nor ReadFrom in this class uses the list element name; only ElementName
        /// takes part in reading and writing here.
        /// </summary>
        public override string ListElementName
        {
            get { return "PAW_Receipts"; }
        }
        /// <summary>
        /// ElementName is both the element WriteXml opens for the receipt and the end tag that
        /// stops ReadFrom, so a change here affects both directions at once.
        /// </summary>
        public override string ElementName
        {
            get { return "PAW_Receipt"; }
        }

        /// <summary>
        /// Each scalar property is a reference or nullable type, so an instance can hold a partly
        /// filled receipt; ReadFrom assigns only the fields whose elements it encounters and leaves
        /// the rest as they were.
        /// </summary>
        public string DepositTicketID { get; set; }
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime? Date { get; set; }
        public string PaymentMethod { get; set; }
        public string CashAccount { get; set; }
        public decimal? CashAmount { get; set; }
        public string SalesTaxCode { get; set; }
        public decimal? TotalPaidOnInvoices { get; set; }
        public string DiscountAccount { get; set; }
        public bool? IsVendorReceipt { get; set; }
        public bool? IsPrepayment { get; set; }
        public DateTime? ARDateClearedInBankReconciliation { get; set; }
        public string SalesRepID { get; set; }
        public string CreditCardName { get; set; }
        public string CreditCardAddressLine1 { get; set; }
        public string CreditCardAddressLine2 { get; set; }
        public string CreditCardAddressCity { get; set; }
        public string CreditCardAddressState { get; set; }
        public string CreditCardAddressZip { get; set; }
        public string CreditCardAddressCountry { get; set; }
        public string CreditCardStoredAccountReference { get; set; }
        public string LastKnownCreditCardNumber { get; set; }
        public DateTime? LastKnownCreditCardExpirationDate { get; set; }
        public string CreditCardAuthorizationCode { get; set; }
        /// <summary>
        /// Read back with ReadElementContentAsInt, so a CC_Auth_Status element must contain a valid
        /// integer.
        /// </summary>
        public int? CreditCardAuthorizationStatus { get; set; }
        public string CreditCardComment { get; set; }
        public decimal? CreditCardAuthorizationAmount { get; set; }
        public int? TransactionPeriod { get; set; }
        public int? TransactionNumber { get; set; }
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Stored and written as set, never computed from ReceiptRows.Count by this class, and
        /// ReadFrom reads it separately from the rows it collects, so the two can differ.
        /// </summary>
        public int? NumberOfDistributions { get; set; }
        /// <summary>
        /// Each entry becomes one Distribution element on output; ReadFrom appends to this list
        /// rather than replacing it, so reading into an instance that already has rows keeps them
        /// and adds the new ones after.
        /// </summary>
        public List<PAWReceiptRow> ReceiptRows { get; set; }

        public PAWReceipt()
            : base()
        {
            // The empty list lets WriteXml enumerate rows and ReadFrom add rows without a null
            // check; assigning null through the public setter would make either method throw a
            // NullReferenceException once it reaches the rows.
            ReceiptRows = new List<PAWReceiptRow>();
        }

        /// <summary>
        /// Writes a single receipt element: header fields first, then the Distributions wrapper
        /// with one Distribution per row. Each field goes through the base WriteXmlElement with the
        /// element name, an integer and the value; fields that refer to another record by ID also
        /// pass "id" as a fourth argument.
        /// </summary>
        protected override void WriteXml(XmlWriter xmlWriter)
        {

            #region Receipt Element

            xmlWriter.WriteStartElement(ElementName);
            xmlWriter.WriteAttributeString("xsi:type", "paw:receipt");

            // Header elements go out in exactly this sequence, and ReadFrom tests element names in
            // the same sequence; keep the two in step when adding or moving a field, because
            // ReadFrom can miss an element whose check comes before that of the element just read.
            WriteXmlElement(xmlWriter, "Deposit_Ticket_ID", 0, DepositTicketID, "id");
            WriteXmlElement(xmlWriter, "Customer_ID", 1, CustomerID, "id");
            WriteXmlElement(xmlWriter, "Customer_Name", 2, CustomerName);
            WriteXmlElement(xmlWriter, "Reference", 3, ReferenceNumber);
            WriteXmlElement(xmlWriter, "Date", 4, Date);
            WriteXmlElement(xmlWriter, "Payment_Method", 5, PaymentMethod);
            WriteXmlElement(xmlWriter, "Cash_Account", 6, CashAccount, "id");
            WriteXmlElement(xmlWriter, "Cash_Amount", 7, CashAmount);
            WriteXmlElement(xmlWriter, "Sales_Tax_Code", 9, SalesTaxCode, "id");
            WriteXmlElement(xmlWriter, "Total_Paid_On_Invoices", 10, TotalPaidOnInvoices);
            WriteXmlElement(xmlWriter, "Discount_Account", 11, DiscountAccount, "id");
            WriteXmlElement(xmlWriter, "VendorReceipt", 12, IsVendorReceipt);
            WriteXmlElement(xmlWriter, "Prepayment", 13, IsPrepayment);
            WriteXmlElement(xmlWriter, "ARDateClearedInBankRec", 14, ARDateClearedInBankReconciliation);
            WriteXmlElement(xmlWriter, "Sales_Representative_ID", 8, SalesRepID, "id");
            WriteXmlElement(xmlWriter, "CC_Name", 34, CreditCardName);
            WriteXmlElement(xmlWriter, "CC_Address1", 35, CreditCardAddressLine1);
            WriteXmlElement(xmlWriter, "CC_Address2", 36, CreditCardAddressLine2);
            WriteXmlElement(xmlWriter, "CC_City", 37, CreditCardAddressCity);
            WriteXmlElement(xmlWriter, "CC_State", 38, CreditCardAddressState);
            WriteXmlElement(xmlWriter, "CC_Zip", 39, CreditCardAddressZip);
            WriteXmlElement(xmlWriter, "CC_Country", 40, CreditCardAddressCountry);
            WriteXmlElement(xmlWriter, "CC_STORED_ACCOUNT_REFERENCE", 46, CreditCardStoredAccountReference);
            WriteXmlElement(xmlWriter, "Last_Known_CC_Number", 48, LastKnownCreditCardNumber);
            WriteXmlElement(xmlWriter, "Last_Known_CC_Expiration_Date", 49, LastKnownCreditCardExpirationDate);
            WriteXmlElement(xmlWriter, "CC_Auth_Code", 54, CreditCardAuthorizationCode);
            WriteXmlElement(xmlWriter, "CC_Auth_Status", 55, CreditCardAuthorizationStatus);
            WriteXmlElement(xmlWriter, "CC_Comment", 56, CreditCardComment);
            WriteXmlElement(xmlWriter, "CC_Auth_Amount", 57, CreditCardAuthorizationAmount);

            WriteXmlElement(xmlWriter, "Transaction_Period", 30, TransactionPeriod);
            WriteXmlElement(xmlWriter, "Transaction_Number", 31, TransactionNumber);
            WriteXmlElement(xmlWriter, "ReceiptNumber", 32, ReceiptNumber);

            WriteXmlElement(xmlWriter, "Number_of_Distributions", 15, NumberOfDistributions);

            // Distributions Element
            xmlWriter.WriteStartElement("Distributions");
            // The Distributions wrapper is opened even when ReceiptRows is empty; with no rows,
            // XmlWriter closes it as a self-closing element, which is the case ReadFrom's
            // IsEmptyElement check handles.
            foreach (PAWReceiptRow row in ReceiptRows)
            {

                #region Distribution Element
                // Each row gets its own Distribution element carrying that row's fields, and rows
                // go out in list order.
                xmlWriter.WriteStartElement("Distribution");

                // Row fields follow the same rule as the header: this sequence matches the name
                // checks in ReadFrom's innermost loop, including Amount coming after Job_ID.
                WriteXmlElement(xmlWriter, "InvoicePaid", 16, row.InvoicePaid);
                WriteXmlElement(xmlWriter, "DiscountAmount", 17, row.DiscountAmount);
                WriteXmlElement(xmlWriter, "Quantity", 18, row.Quantity);
                WriteXmlElement(xmlWriter, "Item_ID", 19, row.ItemID, "id");
                WriteXmlElement(xmlWriter, "Description", 20, row.Description);
                WriteXmlElement(xmlWriter, "GL_Account", 21, row.GLAccount, "id");
                WriteXmlElement(xmlWriter, "Unit_Price", 22, row.UnitPrice);
                WriteXmlElement(xmlWriter, "Tax_Type", 23, row.TaxType);
                WriteXmlElement(xmlWriter, "UM_ID", 64, row.UnitOfMeasureID, "id");
                WriteXmlElement(xmlWriter, "UM_Stocking_Units", 65, row.UMStockingUnits);
                WriteXmlElement(xmlWriter, "Stocking_Quantity", 66, row.UMStockingQuantity);
                WriteXmlElement(xmlWriter, "Stocking_Unit_Price", 67, row.UMStockingUnitPrice);
                WriteXmlElement(xmlWriter, "Weight", 59, row.Weight);
                WriteXmlElement(xmlWriter, "UPC_SKU", 58, row.UPC_SKU);
                WriteXmlElement(xmlWriter, "GL_Inventory_Account", 25, row.InventoryAccount, "id");
                WriteXmlElement(xmlWriter, "Cost_of_Sales_Account", 26, row.CostOfSalesAccount, "id");
                WriteXmlElement(xmlWriter, "Cost_of_Sales_Amount", 27, row.CostOfSalesAmount);
                WriteXmlElement(xmlWriter, "Sales_Tax_Authority", 29, row.SalesTaxAuthority, "id");
                WriteXmlElement(xmlWriter, "Job_ID", 28, row.JobID, "id");
                WriteXmlElement(xmlWriter, "Amount", 24, row.Amount);
                WriteXmlElement(xmlWriter, "GLDateClearedInBankRec", 60, row.GLDateClearedInBankReconciliation);
                WriteXmlElement(xmlWriter, "InvAcntDateClearedInBankRec", 61, row.InventoryDateClearedInBankReconciliation);
                WriteXmlElement(xmlWriter, "COSAcntDateClearedInBankRec", 62, row.CostOfSalesDateClearedInBankReconciliation);
                WriteXmlElement(xmlWriter, "DiscDateClearedInBankRec", 63, row.DiscountDateClearedInBankReconciliation);
                WriteXmlElement(xmlWriter, "Serial_Number", 68, row.SerialNumber, "id");

                xmlWriter.WriteEndElement();
                #endregion

            }
            // Closes the Distributions wrapper; the next WriteEndElement closes the receipt
            // element, so start and end calls must stay balanced or later output nests inside the
            // wrong element.
            xmlWriter.WriteEndElement();


            xmlWriter.WriteEndElement();
            #endregion
        }

        /// <summary>
        /// Reads forward from the reader's current position, filling properties from elements by
        /// name, until it meets the end tag named ElementName, and leaves the reader on that end
        /// tag. Elements whose names are not tested here are stepped through node by node, so their
        /// own children are still checked by name. Names are compared through reader.Name, which
        /// includes any prefix, so prefixed elements are not recognized.
        /// </summary>
        public override void ReadFrom(XmlReader reader)
        {
            while (reader.Read())
            {
                // Stops only on the receipt's own end tag; end tags of child elements fall through
                // to the checks below.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == ElementName) break;

                // These are separate ifs, not else-ifs. ReadElementContentAsString and
                // ReadElementContentAsInt consume the whole element and leave the reader on the
                // node after its end tag, which later checks in the same pass can then match. For
                // example, with <Customer_ID>C1</Customer_ID><Customer_Name>N</Customer_Name> and
                // no whitespace between them, reading Customer_ID leaves the reader on the
                // Customer_Name start tag and the next check reads it at once; had that check come
                // earlier in the list, the loop's next Read would step past the start tag and the
                // name would be lost.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Deposit_Ticket_ID")
                    this.DepositTicketID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Customer_ID")
                    this.CustomerID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Customer_Name")
                    this.CustomerName = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Reference")
                    this.ReferenceNumber = reader.ReadElementContentAsString();
                // Dates, decimals and booleans go through the base helpers
                // ReadXmlElementAsDateTime, ReadXmlElementAsDecimal and ReadXmlElementAsBool,
                // while integers use the reader's ReadElementContentAsInt directly.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Date")
                    this.Date = this.ReadXmlElementAsDateTime(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Payment_Method")
                    this.PaymentMethod = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cash_Account")
                    this.CashAccount = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cash_Amount")
                    this.CashAmount = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Tax_Code")
                    this.SalesTaxCode = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Total_Paid_On_Invoices")
                    this.TotalPaidOnInvoices = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Discount_Account")
                    this.DiscountAccount = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "VendorReceipt")
                    this.IsVendorReceipt = this.ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Prepayment")
                    this.IsPrepayment = this.ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ARDateClearedInBankRec")
                    this.ARDateClearedInBankReconciliation = this.ReadXmlElementAsDateTime(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Representative_ID")
                    this.SalesRepID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Name")
                    this.CreditCardName = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Address1")
                    this.CreditCardAddressLine1 = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Address2")
                    this.CreditCardAddressLine2 = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_City")
                    this.CreditCardAddressCity = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_State")
                    this.CreditCardAddressState = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Zip")
                    this.CreditCardAddressZip = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Country")
                    this.CreditCardAddressCountry = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_STORED_ACCOUNT_REFERENCE")
                    this.CreditCardStoredAccountReference = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Last_Known_CC_Number")
                    this.LastKnownCreditCardNumber = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Last_Known_CC_Expiration_Date")
                    this.LastKnownCreditCardExpirationDate = this.ReadXmlElementAsDateTime(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Auth_Code")
                    this.CreditCardAuthorizationCode = reader.ReadElementContentAsString();
                // ReadElementContentAsInt throws when the content is not a valid integer,
                // including an empty element; the same holds for Transaction_Period,
                // Transaction_Number and Number_of_Distributions.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Auth_Status")
                    this.CreditCardAuthorizationStatus = reader.ReadElementContentAsInt();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Comment")
                    this.CreditCardComment = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Auth_Amount")
                    this.CreditCardAuthorizationAmount = this.ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Transaction_Period")
                    this.TransactionPeriod = reader.ReadElementContentAsInt();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Transaction_Number")
                    this.TransactionNumber = reader.ReadElementContentAsInt();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ReceiptNumber")
                    this.ReceiptNumber = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Number_of_Distributions")
                    this.NumberOfDistributions = reader.ReadElementContentAsInt();

                // The IsEmptyElement test matters because a self-closing Distributions element has
                // no end tag; without it the loop below would never see an EndElement named
                // Distributions and would read on past the receipt.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Distributions" && !reader.IsEmptyElement)
                {
                    // Distributions Element
                    while (reader.Read())
                    {

                        // Each Distribution start tag begins a new row, and the middle loop keeps
                        // reading until the Distributions end tag.
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Distribution")
                        {

                            // A fresh row per Distribution, so fields absent from one Distribution
                            // element stay null in that row rather than carrying over from the
                            // previous one.
                            PAWReceiptRow row = new PAWReceiptRow();

                            // Reads the row's child elements; only the names tested below are
                            // assigned, and any other node is read past.
                            while (reader.Read())
                            {

                                // Same separate-if pattern and same ordering rule as the header
                                // checks, matching the sequence WriteXml uses for row fields.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "InvoicePaid")
                                    row.InvoicePaid = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "DiscountAmount")
                                    row.DiscountAmount = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Quantity")
                                    row.Quantity = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Item_ID")
                                    row.ItemID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description")
                                    row.Description = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Account")
                                    row.GLAccount = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Unit_Price")
                                    row.UnitPrice = this.ReadXmlElementAsDecimal(reader);
                                // Tax_Type is the only integer row field and is read with
                                // ReadElementContentAsInt, so non-integer content throws here.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tax_Type")
                                    row.TaxType = reader.ReadElementContentAsInt();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UM_ID")
                                    row.UnitOfMeasureID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UM_Stocking_Units")
                                    row.UMStockingUnits = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Stocking_Quantity")
                                    row.UMStockingQuantity = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Stocking_Unit_Price")
                                    row.UMStockingUnitPrice = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Weight")
                                    row.Weight = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UPC_SKU")
                                    row.UPC_SKU = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Inventory_Account")
                                    row.InventoryAccount = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cost_of_Sales_Account")
                                    row.CostOfSalesAccount = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cost_of_Sales_Amount")
                                    row.CostOfSalesAmount = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Tax_Authority")
                                    row.SalesTaxAuthority = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Job_ID")
                                    row.JobID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Amount")
                                    row.Amount = this.ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GLDateClearedInBankRec")
                                    row.GLDateClearedInBankReconciliation = this.ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "InvAcntDateClearedInBankRec")
                                    row.InventoryDateClearedInBankReconciliation = this.ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "COSAcntDateClearedInBankRec")
                                    row.CostOfSalesDateClearedInBankReconciliation = this.ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "DiscDateClearedInBankRec")
                                    row.DiscountDateClearedInBankReconciliation = this.ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Serial_Number")
                                    row.SerialNumber = reader.ReadElementContentAsString();

                                // A row is added only when its Distribution end tag arrives, and
                                // the break hands control back to the middle loop with the reader
                                // still on that end tag. Trace: for
                                // <Distribution><Item_ID>A1</Item_ID></Distribution>, the start
                                // tag creates the row, Read reaches Item_ID, which sets ItemID to
                                // A1 and leaves the reader on the Distribution end tag, so this
                                // check adds the row in the same pass.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Distribution")
                                {
                                    this.ReceiptRows.Add(row);
                                    break;
                                }
                            }
                        }

                        // Checked after the row loop returns, when the reader sits on the row's
                        // end tag, so it only fires on a later pass once Read reaches the
                        // Distributions end tag; control then returns to the outer loop, which
                        // continues with any following header elements until the receipt's end
                        // tag.
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Distributions")
                        {
                            break;
                        }
                    }
                }
            }
        }
    }
}
