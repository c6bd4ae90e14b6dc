/*
 * Holds one customer receipt with its distribution lines and converts it to and from XML in which
 * each field is a named element. WriteXml opens a PAW_Receipt element typed paw:receipt and writes
 * the header fields through the inherited WriteXmlElement, passing a field number with each. It
 * then nests one Distribution element for each entry of ReceiptRows inside a Distributions
 * element. ReadFrom walks an XmlReader forward, copies each recognised header element into its
 * property, builds a PAWReceiptRow for each Distribution and appends it to ReceiptRows, and stops
 * at the closing PAW_Receipt tag.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quaberia.ERP.Sage50USV2023_0.Objects.COM
{
    public class PAWReceipt : BaseComObject
    {
        /// <summary>
        /// Neither WriteXml nor ReadFrom in this class uses this name; both rely on ElementName.
        /// </summary>
        public override string ListElementName
        {
            get { return "PAW_Receipts"; }
        }

        /// <summary>
        /// WriteXml opens its element with this name and ReadFrom stops at the end tag bearing it,
        /// so a change here affects both directions.
        /// </summary>
        public override string ElementName
        {
            get { return "PAW_Receipt"; }
        }

        /// <summary>
        /// Each header property maps to one XML element whose name can differ from the property's,
        /// for example ReferenceNumber to Reference and SalesRepID to Sales_Representative_ID.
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
        /// <summary>
        /// Nullable like the other value-typed properties, so a receipt can leave them unset; the
        /// constructor assigns none of them.
        /// </summary>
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
        /// ReadFrom reads this, TransactionPeriod, TransactionNumber and NumberOfDistributions with
        /// ReadElementContentAsInt, so their elements must hold an integer; an empty element makes
        /// the read throw instead of leaving the property null.
        /// </summary>
        public int? CreditCardAuthorizationStatus { get; set; }
        public string CreditCardComment { get; set; }
        public decimal? CreditCardAuthorizationAmount { get; set; }
        public int? TransactionPeriod { get; set; }
        public int? TransactionNumber { get; set; }
        public string ReceiptNumber { get; set; }
        /// <summary>
        /// Set and written on its own; nothing here keeps it equal to ReceiptRows.Count.
        /// </summary>
        public int? NumberOfDistributions { get; set; }

        /// <summary>
        /// Written as one Distribution element per entry; ReadFrom appends to this list without
        /// clearing it, so rows already present are kept.
        /// </summary>
        public List<PAWReceiptRow> ReceiptRows { get; set; }

        public PAWReceipt()
            : base()
        {
            // Gives WriteXml's foreach and ReadFrom's Add a list to work on; assigning null
            // through the setter afterwards would make both throw.
            this.ReceiptRows = new List<PAWReceiptRow>();
        }

        protected override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(this.ElementName);
            // The attribute name and the paw:receipt value are passed as literal strings.
            xmlWriter.WriteAttributeString("xsi:type", "paw:receipt");

            // The number after each element name goes to WriteXmlElement together with the value;
            // the optional last argument "id" is passed only for fields that hold IDs of other
            // records.
            this.WriteXmlElement(xmlWriter, "Deposit_Ticket_ID", 0, this.DepositTicketID, "id");
            this.WriteXmlElement(xmlWriter, "Customer_ID", 1, this.CustomerID, "id");
            this.WriteXmlElement(xmlWriter, "Customer_Name", 2, this.CustomerName);
            this.WriteXmlElement(xmlWriter, "Reference", 3, this.ReferenceNumber);
            this.WriteXmlElement(xmlWriter, "Date", 4, this.Date);
            this.WriteXmlElement(xmlWriter, "Payment_Method", 5, this.PaymentMethod);
            this.WriteXmlElement(xmlWriter, "Cash_Account", 6, this.CashAccount, "id");
            this.WriteXmlElement(xmlWriter, "Cash_Amount", 7, this.CashAmount);
            // Field Number 8 (Sales_Representative_ID)
            this.WriteXmlElement(xmlWriter, "Sales_Tax_Code", 9, this.SalesTaxCode, "id");
            this.WriteXmlElement(xmlWriter, "Total_Paid_On_Invoices", 10, this.TotalPaidOnInvoices);
            this.WriteXmlElement(xmlWriter, "Discount_Account", 11, this.DiscountAccount, "id");
            this.WriteXmlElement(xmlWriter, "VendorReceipt", 12, this.IsVendorReceipt);
            this.WriteXmlElement(xmlWriter, "Prepayment", 13, this.IsPrepayment);
            this.WriteXmlElement(xmlWriter, "ARDateClearedInBankRec", 14, this.ARDateClearedInBankReconciliation);
            // Written here, after field 14, although its number is 8; ReadFrom matches elements by
            // name, so this order does not affect reading back.
            this.WriteXmlElement(xmlWriter, "Sales_Representative_ID", 8, this.SalesRepID, "id");
            // The credit card fields take the numbers 34 to 40, 46, 48, 49 and 54 to 57, and are
            // written ahead of fields 30 to 32 below.
            this.WriteXmlElement(xmlWriter, "CC_Name", 34, this.CreditCardName);
            this.WriteXmlElement(xmlWriter, "CC_Address1", 35, this.CreditCardAddressLine1);
            this.WriteXmlElement(xmlWriter, "CC_Address2", 36, this.CreditCardAddressLine2);
            this.WriteXmlElement(xmlWriter, "CC_City", 37, this.CreditCardAddressCity);
            this.WriteXmlElement(xmlWriter, "CC_State", 38, this.CreditCardAddressState);
            this.WriteXmlElement(xmlWriter, "CC_Zip", 39, this.CreditCardAddressZip);
            this.WriteXmlElement(xmlWriter, "CC_Country", 40, this.CreditCardAddressCountry);
            this.WriteXmlElement(xmlWriter, "CC_STORED_ACCOUNT_REFERENCE", 46, this.CreditCardStoredAccountReference);
            this.WriteXmlElement(xmlWriter, "Last_Known_CC_Number", 48, this.LastKnownCreditCardNumber);
            this.WriteXmlElement(xmlWriter, "Last_Known_CC_Expiration_Date", 49, this.LastKnownCreditCardExpirationDate);
            this.WriteXmlElement(xmlWriter, "CC_Auth_Code", 54, this.CreditCardAuthorizationCode);
            this.WriteXmlElement(xmlWriter, "CC_Auth_Status", 55, this.CreditCardAuthorizationStatus);
            this.WriteXmlElement(xmlWriter, "CC_Comment", 56, this.CreditCardComment);
            this.WriteXmlElement(xmlWriter, "CC_Auth_Amount", 57, this.CreditCardAuthorizationAmount);
            this.WriteXmlElement(xmlWriter, "Transaction_Period", 30, this.TransactionPeriod);
            this.WriteXmlElement(xmlWriter, "Transaction_Number", 31, this.TransactionNumber);
            this.WriteXmlElement(xmlWriter, "ReceiptNumber", 32, this.ReceiptNumber);
            // Written last among the header fields with number 15, straight from the property and
            // not from the row count.
            this.WriteXmlElement(xmlWriter, "Number_of_Distributions", 15, this.NumberOfDistributions);

            // The wrapper is written even when ReceiptRows is empty, giving an empty Distributions
            // element; ReadFrom checks IsEmptyElement for that case.
            xmlWriter.WriteStartElement("Distributions");
            foreach (var row in this.ReceiptRows)
            {
                xmlWriter.WriteStartElement("Distribution");
                // Row fields use the numbers 16 to 29 and 58 to 68, and like the header fields
                // they are written in an order that does not follow those numbers.
                this.WriteXmlElement(xmlWriter, "InvoicePaid", 16, row.InvoicePaid);
                this.WriteXmlElement(xmlWriter, "DiscountAmount", 17, row.DiscountAmount);
                this.WriteXmlElement(xmlWriter, "Quantity", 18, row.Quantity);
                this.WriteXmlElement(xmlWriter, "Item_ID", 19, row.ItemID, "id");
                this.WriteXmlElement(xmlWriter, "Description", 20, row.Description);
                this.WriteXmlElement(xmlWriter, "GL_Account", 21, row.GLAccount, "id");
                this.WriteXmlElement(xmlWriter, "Unit_Price", 22, row.UnitPrice);
                this.WriteXmlElement(xmlWriter, "Tax_Type", 23, row.TaxType);
                this.WriteXmlElement(xmlWriter, "UM_ID", 64, row.UnitOfMeasureID, "id");
                this.WriteXmlElement(xmlWriter, "UM_Stocking_Units", 65, row.UMStockingUnits);
                this.WriteXmlElement(xmlWriter, "Stocking_Quantity", 66, row.UMStockingQuantity);
                this.WriteXmlElement(xmlWriter, "Stocking_Unit_Price", 67, row.UMStockingUnitPrice);
                this.WriteXmlElement(xmlWriter, "Weight", 59, row.Weight);
                this.WriteXmlElement(xmlWriter, "UPC_SKU", 58, row.UPC_SKU);
                this.WriteXmlElement(xmlWriter, "GL_Inventory_Account", 25, row.InventoryAccount, "id");
                this.WriteXmlElement(xmlWriter, "Cost_of_Sales_Account", 26, row.CostOfSalesAccount, "id");
                this.WriteXmlElement(xmlWriter, "Cost_of_Sales_Amount", 27, row.CostOfSalesAmount);
                this.WriteXmlElement(xmlWriter, "Sales_Tax_Authority", 29, row.SalesTaxAuthority, "id");
                this.WriteXmlElement(xmlWriter, "Job_ID", 28, row.JobID, "id");
                // Amount is written near the end of the row with number 24; reading finds it by
                // name wherever it appears.
                this.WriteXmlElement(xmlWriter, "Amount", 24, row.Amount);
                this.WriteXmlElement(xmlWriter, "GLDateClearedInBankRec", 60, row.GLDateClearedInBankReconciliation);
                this.WriteXmlElement(xmlWriter, "InvAcntDateClearedInBankRec", 61, row.InventoryDateClearedInBankReconciliation);
                this.WriteXmlElement(xmlWriter, "COSAcntDateClearedInBankRec", 62, row.CostOfSalesDateClearedInBankReconciliation);
                this.WriteXmlElement(xmlWriter, "DiscDateClearedInBankRec", 63, row.DiscountDateClearedInBankReconciliation);
                this.WriteXmlElement(xmlWriter, "Serial_Number", 68, row.SerialNumber, "id");
                // Closes this row's Distribution element.
                xmlWriter.WriteEndElement();
            }
            // Closes Distributions; the closing call below then ends the PAW_Receipt element
            // opened at the start.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads forward from the reader's current position until the closing PAW_Receipt tag or
        /// the end of input, ignoring elements it does not recognise. Properties whose elements are
        /// absent keep their earlier values, and rows are added to any already in ReceiptRows.
        /// </summary>
        public override void ReadFrom(XmlReader reader)
        {
            while (reader.Read())
            {
                // Ends the read at the receipt's own end tag, leaving the reader on that tag for
                // the caller.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == this.ElementName)
                {
                    break;
                }

                // Every check tests the reader's current node, and a successful ReadElementContent
                // call moves the reader past that element onto the following node, so a later
                // check in the same pass sees that node; the order of these lines therefore
                // matters.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Deposit_Ticket_ID") this.DepositTicketID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Customer_ID") this.CustomerID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Customer_Name") this.CustomerName = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Reference") this.ReferenceNumber = reader.ReadElementContentAsString();
                // Dates, decimals and booleans go through inherited helpers, while strings and
                // integers use XmlReader methods directly.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Date") this.Date = ReadXmlElementAsDateTime(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Payment_Method") this.PaymentMethod = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cash_Account") this.CashAccount = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cash_Amount") this.CashAmount = ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Tax_Code") this.SalesTaxCode = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Total_Paid_On_Invoices") this.TotalPaidOnInvoices = ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Discount_Account") this.DiscountAccount = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "VendorReceipt") this.IsVendorReceipt = ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Prepayment") this.IsPrepayment = ReadXmlElementAsBool(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ARDateClearedInBankRec") this.ARDateClearedInBankReconciliation = ReadXmlElementAsDateTime(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Representative_ID") this.SalesRepID = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Name") this.CreditCardName = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Address1") this.CreditCardAddressLine1 = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Address2") this.CreditCardAddressLine2 = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_City") this.CreditCardAddressCity = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_State") this.CreditCardAddressState = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Zip") this.CreditCardAddressZip = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Country") this.CreditCardAddressCountry = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_STORED_ACCOUNT_REFERENCE") this.CreditCardStoredAccountReference = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Last_Known_CC_Number") this.LastKnownCreditCardNumber = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Last_Known_CC_Expiration_Date") this.LastKnownCreditCardExpirationDate = ReadXmlElementAsDateTime(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Auth_Code") this.CreditCardAuthorizationCode = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Auth_Status") this.CreditCardAuthorizationStatus = reader.ReadElementContentAsInt();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Comment") this.CreditCardComment = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CC_Auth_Amount") this.CreditCardAuthorizationAmount = ReadXmlElementAsDecimal(reader);
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Transaction_Period") this.TransactionPeriod = reader.ReadElementContentAsInt();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Transaction_Number") this.TransactionNumber = reader.ReadElementContentAsInt();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "ReceiptNumber") this.ReceiptNumber = reader.ReadElementContentAsString();
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Number_of_Distributions") this.NumberOfDistributions = reader.ReadElementContentAsInt();

                // An empty Distributions element has no end tag, so without the IsEmptyElement
                // test the inner loop would read on past it into the rest of the receipt.
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Distributions" && !reader.IsEmptyElement)
                {
                    // Runs until the closing Distributions tag, which sends control back to the
                    // outer loop so that it can continue with the remaining header fields.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Distribution")
                        {
                            // The new row is added to ReceiptRows only once its closing
                            // Distribution tag is reached.
                            var entry = new PAWReceiptRow();
                            while (reader.Read())
                            {
                                // Row element names such as Description and Amount are matched
                                // only inside a Distribution, so they cannot overwrite header
                                // properties.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "InvoicePaid") entry.InvoicePaid = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "DiscountAmount") entry.DiscountAmount = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Quantity") entry.Quantity = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Item_ID") entry.ItemID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Description") entry.Description = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Account") entry.GLAccount = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Unit_Price") entry.UnitPrice = ReadXmlElementAsDecimal(reader);
                                // Read with ReadElementContentAsInt, so Tax_Type must contain an
                                // integer.
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Tax_Type") entry.TaxType = reader.ReadElementContentAsInt();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UM_ID") entry.UnitOfMeasureID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UM_Stocking_Units") entry.UMStockingUnits = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Stocking_Quantity") entry.UMStockingQuantity = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Stocking_Unit_Price") entry.UMStockingUnitPrice = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Weight") entry.Weight = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "UPC_SKU") entry.UPC_SKU = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GL_Inventory_Account") entry.InventoryAccount = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cost_of_Sales_Account") entry.CostOfSalesAccount = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Cost_of_Sales_Amount") entry.CostOfSalesAmount = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sales_Tax_Authority") entry.SalesTaxAuthority = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Job_ID") entry.JobID = reader.ReadElementContentAsString();
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Amount") entry.Amount = ReadXmlElementAsDecimal(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "GLDateClearedInBankRec") entry.GLDateClearedInBankReconciliation = ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "InvAcntDateClearedInBankRec") entry.InventoryDateClearedInBankReconciliation = ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "COSAcntDateClearedInBankRec") entry.CostOfSalesDateClearedInBankReconciliation = ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "DiscDateClearedInBankRec") entry.DiscountDateClearedInBankReconciliation = ReadXmlElementAsDateTime(reader);
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "Serial_Number") entry.SerialNumber = reader.ReadElementContentAsString();

                                // Stores the finished row and returns to the Distributions loop to
                                // look for the next Distribution.
                                if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Distribution")
                                {
                                    this.ReceiptRows.Add(entry);
                                    break;
                                }
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Distributions")
                        {
                            // Jump out early..
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One distribution line of a receipt. It has no constructor, so every property starts as null
    /// until ReadFrom or a caller sets it.
    /// </summary>
    public class PAWReceiptRow
    {
        public string InvoicePaid { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? Quantity { get; set; }
        public string ItemID { get; set; }
        public string Description { get; set; }
        public string GLAccount { get; set; }
        public decimal? UnitPrice { get; set; }
        /// <summary>
        /// The only integer row field; every other numeric row field is a decimal.
        /// </summary>
        public int? TaxType { get; set; }
        public string UnitOfMeasureID { get; set; }
        public decimal? UMStockingUnits { get; set; }
        public decimal? UMStockingQuantity { get; set; }
        public decimal? UMStockingUnitPrice { get; set; }
        public decimal? Weight { get; set; }
        public string UPC_SKU { get; set; }
        public string InventoryAccount { get; set; }
        public string CostOfSalesAccount { get; set; }
        public decimal? CostOfSalesAmount { get; set; }
        public string SalesTaxAuthority { get; set; }
        public string JobID { get; set; }
        public decimal? Amount { get; set; }
        public DateTime? GLDateClearedInBankReconciliation { get; set; }
        public DateTime? InventoryDateClearedInBankReconciliation { get; set; }
        public DateTime? CostOfSalesDateClearedInBankReconciliation { get; set; }
        public DateTime? DiscountDateClearedInBankReconciliation { get; set; }
        public string SerialNumber { get; set; }
    }
}
