// Stands in for the tables of the Sage 50 US company database that its ODBC driver shows (Customers,
// Chart, Employee, JrnlHdr, ...): kept in company.db beside the records, rewritten from a record each
// time it is saved, and read through the stand-in ODBC driver (stubs/PervasiveOdbc).
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Sage.Peachtree.API
{
    internal static class OdbcTables
    {
        /// <summary>JrnlHdr.JournalEx of a receipt.</summary>
        private const int ReceiptJournal = 3;

        internal static void Create(CompanyStore store)
        {
            store.Execute("CREATE TABLE IF NOT EXISTS Customers (CustomerRecordNumber INTEGER PRIMARY KEY, CustomerID VARCHAR(20), Customer_Bill_Name VARCHAR(39), CustomerIsInactive SMALLINT, Balance DOUBLE)");
            store.Execute("CREATE TABLE IF NOT EXISTS Vendors (VendorRecordNumber INTEGER PRIMARY KEY, VendorID VARCHAR(20), Name VARCHAR(39), VendorIsInactive SMALLINT)");
            store.Execute("CREATE TABLE IF NOT EXISTS Chart (GLAcntNumber INTEGER PRIMARY KEY, AccountID VARCHAR(15), AccountDescription VARCHAR(30), AccountType SMALLINT, AccountIsInactive SMALLINT)");
            store.Execute("CREATE TABLE IF NOT EXISTS Employee (EmpRecordNumber INTEGER PRIMARY KEY, EmployeeID VARCHAR(20), EmployeeName VARCHAR(50), IsSalesRep SMALLINT)");
            store.Execute("CREATE TABLE IF NOT EXISTS JrnlHdr (PostOrder INTEGER PRIMARY KEY, JournalGUID BLOB, JournalEx SMALLINT, IsBegBal SMALLINT, PayCustOrRecVend SMALLINT, Reference VARCHAR(20), " +
                "TransactionDate DATE, MainAmount DOUBLE, LastPostedAt TIMESTAMP, TrxIsPosted SMALLINT, ReceiptNum VARCHAR(20), SalesTaxCode VARCHAR(8), DepositTicketID VARCHAR(8), " +
                "TrxName VARCHAR(39), TrxAddress1 VARCHAR(30), TrxAddress2 VARCHAR(30), TrxCity VARCHAR(20), TrxState VARCHAR(2), TrxZIP VARCHAR(12), TrxCountry VARCHAR(15), " +
                "PaymentMethod VARCHAR(20), CustVendId INTEGER, GLAcntNumber INTEGER, EmpRecordNumber INTEGER)");
            store.Execute("CREATE TABLE IF NOT EXISTS JrnlRow (PostOrder INTEGER, RowNumber SMALLINT, DistNumber SMALLINT, RowType SMALLINT, Amount DOUBLE, RowDescription VARCHAR(160), Quantity DOUBLE, " +
                "SalesTaxType SMALLINT, UnitCost DOUBLE, InvNumForThisTrx VARCHAR(20), GLAcntNumber INTEGER, ItemRecordNumber INTEGER, JobRecordNumber INTEGER, PRIMARY KEY (PostOrder, RowType, RowNumber))");
            store.Execute("CREATE TABLE IF NOT EXISTS LineItem (ItemRecordNumber INTEGER PRIMARY KEY, ItemID VARCHAR(20), ItemDescription VARCHAR(30), ItemClass SMALLINT, ItemIsInactive SMALLINT)");
            store.Execute("CREATE TABLE IF NOT EXISTS Jobs (JobRecordNumber INTEGER PRIMARY KEY, JobID VARCHAR(20), JobDescription VARCHAR(30))");
        }

        /// <summary>The record number of a referenced record, 0 when the reference is empty.</summary>
        private static int Number(Company company, EntityReference reference)
        {
            if (reference == null || reference.IsEmpty) return 0;
            var record = company.OpenStore().Find(reference.Guid);
            return record == null ? 0 : record.RecordNumber;
        }

        private static string Timestamp(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        internal static void Write(CompanyStore store, Entity entity)
        {
            var company = entity.Company;
            var number = entity.RecordNumber;
            switch (entity)
            {
                case Customer customer:
                    store.Execute("INSERT OR REPLACE INTO Customers VALUES (@p0, @p1, @p2, @p3, @p4)", number, customer.ID, customer.Name, customer.IsInactive ? 1 : 0, (double)customer.Balance);
                    break;
                case Vendor vendor:
                    store.Execute("INSERT OR REPLACE INTO Vendors VALUES (@p0, @p1, @p2, @p3)", number, vendor.ID, vendor.Name, vendor.IsInactive ? 1 : 0);
                    break;
                case Account account:
                    store.Execute("INSERT OR REPLACE INTO Chart VALUES (@p0, @p1, @p2, @p3, @p4)", number, account.ID, account.Description, (int)account.Classification, account.IsInactive ? 1 : 0);
                    break;
                case Employee employee:
                    store.Execute("INSERT OR REPLACE INTO Employee VALUES (@p0, @p1, @p2, @p3)", number, employee.ID, employee.Name, employee.IsSalesRepresentative ? 1 : 0);
                    break;
                case InventoryItem item:
                    store.Execute("INSERT OR REPLACE INTO LineItem VALUES (@p0, @p1, @p2, @p3, @p4)", number, item.ID, item.Description, (int)item.Classification - 1, item.IsInactive ? 1 : 0);
                    break;
                case Job job:
                    store.Execute("INSERT OR REPLACE INTO Jobs VALUES (@p0, @p1, @p2)", number, job.ID, job.Description);
                    break;
                case Receipt receipt:
                    WriteRows(store, receipt);
                    var address = receipt.MainAddress.Address;
                    var taxCode = receipt.SalesTaxCodeReference == null || receipt.SalesTaxCodeReference.IsEmpty ? string.Empty : ((SalesTaxCode)store.Find(receipt.SalesTaxCodeReference.Guid))?.ID;
                    store.Execute("INSERT OR REPLACE INTO JrnlHdr (PostOrder, JournalGUID, JournalEx, IsBegBal, PayCustOrRecVend, Reference, TransactionDate, MainAmount, LastPostedAt, " +
                        "TrxIsPosted, ReceiptNum, SalesTaxCode, DepositTicketID, TrxName, TrxAddress1, TrxAddress2, TrxCity, TrxState, TrxZIP, TrxCountry, PaymentMethod, CustVendId, " +
                        "GLAcntNumber, EmpRecordNumber) VALUES (@p0, @p1, @p2, 0, 0, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21)",
                        number, receipt.Key.Guid.ToByteArray(), ReceiptJournal, receipt.ReferenceNumber, receipt.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        (double)receipt.Amount, Timestamp(receipt.LastSavedAt), receipt.IsPosted ? 1 : 0, receipt.ReceiptNumber, taxCode ?? string.Empty, receipt.DepositTicketID,
                        receipt.MainAddress.Name, address.Address1, address.Address2, address.City, address.State, address.Zip, address.Country, receipt.PaymentMethod,
                        Number(company, receipt.CustomerReference), Number(company, receipt.AccountReference), Number(company, receipt.SalesRepresentativeReference));
                    break;
            }
        }

        /// <summary>The journal rows of a receipt: row 0 the cash it brought in, then a credit row for each line
        /// (paying an invoice or selling), a discount row for each discounted invoice, and the sales tax; a row's distribution
        /// number is its row number. Receipts are normal postings, never beginning balances (JrnlHdr.IsBegBal 0).</summary>
        private static void WriteRows(CompanyStore store, Receipt receipt)
        {
            var company = receipt.Company;
            const string insert = "INSERT INTO JrnlRow (PostOrder, RowNumber, DistNumber, RowType, Amount, RowDescription, Quantity, SalesTaxType, UnitCost, InvNumForThisTrx, " +
                "GLAcntNumber, ItemRecordNumber, JobRecordNumber) VALUES (@p0, @p1, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)";
            int postOrder = receipt.RecordNumber;
            store.Execute("DELETE FROM JrnlRow WHERE PostOrder = @p0", postOrder);
            store.Execute(insert, postOrder, 0, 0, (double)receipt.Amount, receipt.ReferenceNumber, 0.0, 0, 0.0, string.Empty, Number(company, receipt.AccountReference), 0, 0);
            int row = 0;
            foreach (var line in receipt.ReceiptSalesLines)
            {
                row++;
                store.Execute(insert, postOrder, row, 0, -(double)line.Amount, line.Description, (double)line.Quantity, line.SalesTaxType - 1, (double)line.UnitPrice, string.Empty,
                    Number(company, line.AccountReference), Number(company, line.InventoryItemReference), Number(company, line.JobReference));
            }
            foreach (var line in receipt.ReceiptInvoiceLines)
            {
                row++;
                var invoice = line.InvoiceReference == null || line.InvoiceReference.IsEmpty ? null : store.Find(line.InvoiceReference.Guid) as SalesInvoice;
                store.Execute(insert, postOrder, row, 0, -(double)(line.AmountPaid + line.DiscountAmount), line.Description, 0.0, 0, 0.0, invoice == null ? string.Empty : invoice.ReferenceNumber,
                    Number(company, line.AccountReference), 0, Number(company, line.JobReference));
                if (line.DiscountAmount != 0)
                {
                    store.Execute(insert, postOrder, row, 4, (double)line.DiscountAmount, line.Description, 0.0, 0, 0.0, string.Empty,
                        Number(company, line.DiscountAccountReference.IsEmpty ? receipt.DiscountAccountReference : line.DiscountAccountReference), 0, 0);
                }
            }
            if (receipt.SalesTaxAmount != 0)
            {
                store.Execute(insert, postOrder, 1, 5, -(double)receipt.SalesTaxAmount, "Sales tax", 0.0, 0, 0.0, string.Empty, 0, 0, 0);
            }
        }

        internal static void Delete(CompanyStore store, Entity entity)
        {
            if (entity is Receipt)
            {
                store.Execute("DELETE FROM JrnlRow WHERE PostOrder = @p0", entity.RecordNumber);
            }
            var table = entity is Customer ? "Customers WHERE CustomerRecordNumber" : entity is Vendor ? "Vendors WHERE VendorRecordNumber" : entity is Account ? "Chart WHERE GLAcntNumber"
                : entity is Employee ? "Employee WHERE EmpRecordNumber" : entity is Receipt ? "JrnlHdr WHERE PostOrder" : entity is InventoryItem ? "LineItem WHERE ItemRecordNumber"
                : entity is Job ? "Jobs WHERE JobRecordNumber" : null;
            if (table != null)
            {
                store.Execute("DELETE FROM " + table + " = @p0", entity.RecordNumber);
            }
        }
    }
}
