using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace WeltaFen.Objects
{
    /// <summary>
    /// A transaction which will allow the import of the transaction into the 
    /// accounting application.
    /// </summary>
    [Serializable()]
    public class Transaction : BaseObject
    {
        #region Member Variables


        private Objects.TransactionType _transactionType;

        private string _customerId;
        private string _accountReference;
        private DateTime? _transactionDate;
        private DateTime? _postedDate;
        private DateTime? _dueDate;
        private string _analysisCode;
        private string _nominalCode;
        private string _costCentre;
        private string _department;
        private string _fund;
        private string _reference;
        private string _secondReference;
        private string _paymentReference;
        private string _details;
        private double? _netAmount;
        private double? _outstandingAmount;
        private double? _taxRate;
        private int? _taxCode;
        private double? _taxAmount;
        private string _projectRef;
        private string _projectItem;
        private string _bankReference;
        private string _transactionNumber;
        private double? _discount;
        private double? _exchangeRate;
        private bool? _electronicTransaction;
        private bool? _vatInclusive;
        private string _queryFlag;

        #endregion
        #region Properties

        public virtual string CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }


        /// <summary>
        /// Get or set the type of the transaction
        /// </summary>
        [Category("Misc"), DisplayName("Transaction Type")]
        [Description("The type of the transaction.")]
        public virtual Objects.TransactionType TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value; }
        }

        /// <summary>
        /// Get or set the customer/supplier account name for the transaction
        /// </summary>
        public virtual string AccountReference
        {
            get { return _accountReference; }
            // Stored upper-cased so account comparisons, such as the one in IsSplit, do not depend
            // on the caller's casing; null is kept as null.
            set { _accountReference = (value != null) ? value.ToUpper() : value; }
        }


        /// <summary>
        /// Get or set the date of the transaction being imported.
        /// </summary>
        public virtual DateTime? TransactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }

        public virtual DateTime? DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        /// <summary>
        /// Get or set the posted date of the transaction being imported.
        /// </summary>
        public virtual DateTime? PostedDate
        {
            get { return _postedDate; }
            set { _postedDate = value; }
        }

        /// <summary>
        /// Get or set the analysis code for the transaction 
        /// </summary>
        public virtual string AnalysisCode
        {
            // Never returns null, so callers can use the value without a null check; an unset code
            // reads as an empty string.
            get { return _analysisCode ?? string.Empty; }
            set { _analysisCode = value; }
        }

        /// <summary>
        /// Get or set the nominal code for the transaction 
        /// </summary>
        public virtual string NominalCode
        {
            // Never returns null; an unset nominal code reads as an empty string, which
            // BankReference also falls back to.
            get { return _nominalCode ?? string.Empty; }
            set { _nominalCode = value; }
        }

        /// <summary>
        /// Get or set the cost centre for the transaction
        /// </summary>
        public virtual string CostCentre
        {
            get { return _costCentre; }
            set { _costCentre = value; }

        }


        /// <summary>
        /// Get or set the department for the transaction
        /// </summary>
        public virtual string Department
        {
            // The ?? null has no effect, so an unset department still reads as null, unlike
            // AnalysisCode and NominalCode.
            get { return _department ?? null; }
            set { _department = value; }
        }

        /// <summary>
        /// Get or set the fund for the transaction
        /// </summary>
        public virtual string Fund
        {
            get { return _fund ?? null; }
            set { _fund = value; }
        }

        /// <summary>
        /// Get or set the reference for the transaction to be imported
        /// </summary>
        public virtual string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }
        public virtual string SecondReference
        {
            get { return _secondReference; }
            set { _secondReference = value; }
        }
        public virtual string PaymentReference
        {
            get { return _paymentReference; }
            set { _paymentReference = value; }
        }

        /// <summary>
        /// Get or set the details the transaction being imported.
        /// </summary>
        public virtual string Details
        {
            // Never returns null; unset details read as an empty string.
            get { return _details ?? string.Empty; }
            set { _details = value; }
        }



        /// <summary>
        /// Get or set the net amount of the transaction being imported.
        /// </summary>
        public virtual double? NetAmount
        {
            get { return _netAmount; }
            set { _netAmount = value; }
        }

        /// <summary>
        /// Get or set the tax rate of the transaction being imported.
        /// </summary>
        public virtual double? TaxRate
        {
            get { return _taxRate; }
            set { _taxRate = value; }
        }

        /// <summary>
        /// Get or set the tax code of the transaction being imported.
        /// </summary>
        public virtual int? TaxCode
        {
            get { return _taxCode; }
            set { _taxCode = value; }
        }


        /// <summary>
        /// Get or set the TaxAmount of the transaction being imported.
        /// </summary>
        public virtual double? TaxAmount
        {
            get { return _taxAmount; }
            set { _taxAmount = value; }
        }

        /// <summary>
        /// Get or set the country of the customer/supplier if OSS
        /// </summary>
        public virtual string OssCountryOfVat { get; set; }

        /// <summary>
        /// Get or set the ossReportType flag
        /// </summary>
        public virtual OssReportTypeEnum? OssReportType { get; set; }

        public virtual bool? ElectronicTransaction
        {
            get
            {
                return _electronicTransaction;
            }
            set { _electronicTransaction = value; }
        }

        /// <summary>
        /// Calculate the grossAmount which is NetAmount + TaxAmount
        /// </summary>
        public virtual double? TotalAmount
        {
            // Missing amounts count as zero, so the total is never null even when both parts are
            // unset, e.g. net 100 and no tax gives 100, and neither set gives 0.
            get { return (double?)0 + (NetAmount ?? 0) + (TaxAmount ?? 0); }
        }


        public virtual double? OutstandingAmount
        {
            get { return _outstandingAmount; }
            set { _outstandingAmount = value; }
        }

        /// <summary>
        /// Get or set the project ref for the Transaction
        /// </summary>
        public virtual string ProjectRef
        {
            get { return _projectRef; }
            set { _projectRef = value; }
        }
        /// <summary>
        /// Get or set the project item for the Transaction
        /// </summary>
        public virtual string ProjectItem
        {
            get { return _projectItem; }
            set { _projectItem = value; }
        }

        /// <summary>
        /// Get or set the transactionNumber for  the Transaction
        /// </summary>
        public virtual string TransactionNumber
        {
            // The ?? null has no effect; an unset number still reads as null.
            get { return _transactionNumber ?? null; }
            set { _transactionNumber = value; }
        }
        /// <summary>
        /// Get or set the bankReference for the Transaction
        /// </summary>
        public virtual string BankReference
        {
            // Falls back to NominalCode when no bank reference was set, so the result is never
            // null, at worst an empty string.
            get { return _bankReference ?? NominalCode; }
            set { _bankReference = value; }
        }
        public virtual double? Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }
        public virtual double? ExchangeRate
        {
            get
            {
                return _exchangeRate;
            }
            set { _exchangeRate = value; }
        }
        public virtual bool? VatInclusive
        {
            get
            {
                return _vatInclusive;
            }
            set { _vatInclusive = value; }
        }

        public virtual string QueryFlag
        {
            get
            {
                return _queryFlag;
            }
            set { _queryFlag = value; }
        }

        public string FromBankAccount { get; set; }
        /// <summary>
        /// XmlSerializer only writes FromBankAccount for bank transfers; for every other type it is
        /// left out of the output even when set.
        /// </summary>
        public virtual bool ShouldSerializeFromBankAccount() { return this.TransactionType == Objects.TransactionType.BankTransfer; }

        public double? PaymentAmount { get; set; }
        /// <summary>
        /// PaymentAmount is written only for bank transfers.
        /// </summary>
        public virtual bool ShouldSerializePaymentAmount() { return this.TransactionType == Objects.TransactionType.BankTransfer; }

        public string ToBankAccount { get; set; }
        /// <summary>
        /// ToBankAccount is written only for bank transfers.
        /// </summary>
        public virtual bool ShouldSerializeToBankAccount() { return this.TransactionType == Objects.TransactionType.BankTransfer; }

        public double? ReceiptAmount { get; set; }
        /// <summary>
        /// ReceiptAmount is written only for bank transfers.
        /// </summary>
        public virtual bool ShouldSerializeReceiptAmount() { return this.TransactionType == Objects.TransactionType.BankTransfer; }
        public bool? Disputed { get; set; }
        public int? DisputeCode { get; set; }
        public string DisputeReason { get; set; }

        public string DocumentLink { get; set; }


        #endregion
        #region Constructor
        public Transaction() : base() { }
        #endregion

        /// <summary>
        /// Decides whether the given transaction is another line of the same split entry as this
        /// one. Returns false for null, for this same instance as judged by Equals, for any receipt
        /// or payment type on this side, and whenever Reference is null or empty. The sage200 flag
        /// allows invoice and credit lines to pair across types and also requires matching payment
        /// references.
        /// </summary>
        public bool IsSplit(Transaction transaction, bool sage200 = false)
        {
            /*
             *  Invoice 100.0
	            Invoice 50.0
	            Receipt -50.0
             */

            bool result = false;

            if (transaction != null
                && !transaction.Equals(this))
            {
                // Receipts and payments never count as split, whatever the other transaction
                // holds.
                if (TransactionType == Objects.TransactionType.SalesReceipt
                    || TransactionType == Objects.TransactionType.SalesReceiptOnAccount
                    || TransactionType == Objects.TransactionType.SalesPayment
                    || TransactionType == Objects.TransactionType.PurchaseReceipt
                    || TransactionType == Objects.TransactionType.PurchasePayment
                    || TransactionType == Objects.TransactionType.PurchasePaymentOnAccount)
                {
                    result = false;
                }
                else if (TransactionType == Objects.TransactionType.JournalCredit
                         || TransactionType == Objects.TransactionType.JournalDebit)
                {
                    // Journal lines are grouped without comparing account or type, since a
                    // journal's debit and credit sides share a reference but not an account.
                    if (!String.IsNullOrEmpty(Reference)
                        && Reference == transaction.Reference
                        && SecondReference == transaction.SecondReference
                        && TransactionDate == transaction.TransactionDate
                        && PostedDate == transaction.PostedDate)
                    {
                        result = true;
                    }

                }
                else if (!String.IsNullOrEmpty(Reference)
                    && AccountReference == transaction.AccountReference
                    && Reference == transaction.Reference
                    && SecondReference == transaction.SecondReference
                    && TransactionDate == transaction.TransactionDate
                    && PostedDate == transaction.PostedDate
                    && (
                        this.TransactionType == transaction.TransactionType
                        || ( 
                            sage200 && (
                                transaction.TransactionType == Objects.TransactionType.JournalCredit
                                || transaction.TransactionType == Objects.TransactionType.JournalDebit
                                || (this.TransactionType == Objects.TransactionType.SalesCredit && transaction.TransactionType == Objects.TransactionType.SalesInvoice)
                                || (this.TransactionType == Objects.TransactionType.SalesInvoice && transaction.TransactionType == Objects.TransactionType.SalesCredit)
                                || (this.TransactionType == Objects.TransactionType.PurchaseInvoice && transaction.TransactionType == Objects.TransactionType.PurchaseCredit)
                                || (this.TransactionType == Objects.TransactionType.PurchaseCredit && transaction.TransactionType == Objects.TransactionType.PurchaseInvoice)
                             )
                        ) 
                        )
                    && (!sage200 ||  PaymentReference == transaction.PaymentReference)
                    )
                {
                    result = true;
                }
            }
            return result;
        }

        public bool IsProjectTransaction()
        {
            // Both the project reference and the item must be set; a reference with no item does
            // not count.
            return !string.IsNullOrEmpty(ProjectRef) && !string.IsNullOrEmpty(ProjectItem);
                
        }
    }
}
