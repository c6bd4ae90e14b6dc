using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Describes Bank information.
    /// </summary>
    [Serializable]
    public class Bank : BaseObject
    {
        /// <summary>
        /// Explicit backing fields behave exactly like auto-properties; BinaryFormatter stores them
        /// under these field names.
        /// </summary>
        private string _bankName;
        /// <summary>
        /// The name of the bank.
        /// </summary>
        public string BankName { get { return _bankName; } set { _bankName = value; } }

        /// <summary>
        /// Renaming a backing field changes the binary form used by Company.Clone within one run.
        /// </summary>
        private string _address1;
        /// <summary>
        /// The first line of bank's address.
        /// </summary>
        public string Address1 { get { return _address1; } set { _address1 = value; } }
        private string _address2;

        /// <summary>
        /// The second line of bank's address.
        /// </summary>
        public string Address2 { get { return _address2; } set { _address2 = value; } }

        private string _town;
        /// <summary>
        /// The town of the bank.
        /// </summary>
        public string Town { get { return _town; } set { _town = value; } }

        private string _county;
        /// <summary>
        /// The county of the bank.
        /// </summary>
        public string County { get { return _county; } set { _county = value; } }

        private string _postcode;
        /// <summary>
        /// The postcode of the bank.
        /// </summary>
        public string Postcode { get { return _postcode; } set { _postcode = value; } }

        private string _accountName;
        /// <summary>
        /// The name of the bank account.
        /// </summary>
        public string AccountName { get { return _accountName; } set { _accountName = value; } }

        private string _sortCode;
        /// <summary>
        /// The sort code of the bank.
        /// </summary>
        public string SortCode { get { return _sortCode; } set { _sortCode = value; } }

        private string _accountNumber;
        /// <summary>
        /// The account number of the bank.
        /// </summary>
        public string AccountNumber { get { return _accountNumber; } set { _accountNumber = value; } }

        private string _bacsRef;
        /// <summary>
        /// The BACS reference of the bank.
        /// </summary>
        public string BACSRef { get { return _bacsRef; } set { _bacsRef = value; } }

        /// <summary>
        /// The value is stored as given, with no format check here.
        /// </summary>
        private string _iban;
        /// <summary>
        /// The IBAN of the bank.
        /// </summary>
        public string IBAN { get { return _iban; } set { _iban = value; } }

        private string _bicSwift;
        /// <summary>
        /// The BIC / SWIF of the bank.
        /// </summary>
        public string BICSwift { get { return _bicSwift; } set { _bicSwift = value; } }

        private string _rollNumber;
        /// <summary>
        /// The roll number of the bank.
        /// </summary>
        public string RollNumber { get { return _rollNumber; } set { _rollNumber = value; } }

        /// <summary>
        /// Additional reference of the bank.
        /// </summary>
        public string AdditionalReference { get; set; }

        /// <summary>
        /// Non UK Bank Sort Code of the bank.
        /// </summary>
        public string NonUKSortCode { get; set; }


        /// <summary>
        /// Starts as false, not null, so a new Bank reports false until something sets it.
        /// </summary>
        private bool? _onlineReceipts = false;
        /// <summary>
        /// Gets or sets onlineReceipts.
        /// </summary>
        /// <value><c>true</c> if onlineReceipts; otherwise, <c>false</c>.</value>
        public bool? OnlineReceipts
        {
            // May return null once a caller assigns null.
            get
            {
                return _onlineReceipts;
            }

            set
            {
                _onlineReceipts = value;
            }
        }

        /// <summary>
        /// Gets or sets bankPaymentReference.
        /// </summary>
        /// <value>The bankPaymentReference.</value>
        public string BankPaymentReference { get; set; }

        /// <summary>
        /// This and the next two references are omitted from XML while null; see the
        /// ShouldSerialize methods below.
        /// </summary>
        private string _additionalRef1;
        /// <summary>
        /// Additional reference 1 of the bank.
        /// </summary>
        public string AdditionalRef1
        {
            get
            {
                return _additionalRef1;
            }

            set
            {
                _additionalRef1 = value;
            }
        }
        private string _additionalRef2;
        /// <summary>
        /// Additional reference 2 of the bank.
        /// </summary>
        public string AdditionalRef2
        {
            get
            {
                return _additionalRef2;
            }

            set
            {
                _additionalRef2 = value;
            }
        }

        private string _additionalRef3;
        /// <summary>
        /// Additional reference 3 of the bank.
        /// </summary>
        public string AdditionalRef3
        {
            get
            {
                return _additionalRef3;
            }

            set
            {
                _additionalRef3 = value;
            }
        }
        /// <summary>
        /// XmlSerializer calls ShouldSerialize plus the property name to decide whether to write an
        /// element. Returning false for null keeps the element out, so a reader sees it as absent
        /// rather than empty.
        /// </summary>
        public virtual bool ShouldSerializeBankPaymentReference()
        {
            return BankPaymentReference != null;
        }
        /// <summary>
        /// An empty string is still written; only null is skipped.
        /// </summary>
        public virtual bool ShouldSerializeAdditionalRef1()
        {
            return AdditionalRef1 != null;
        }
        public virtual bool ShouldSerializeAdditionalRef2()
        {
            return AdditionalRef2 != null;
        }
        public virtual bool ShouldSerializeAdditionalRef3()
        {
            return AdditionalRef3 != null;
        }
        /// <summary>
        /// Renaming a property without renaming its method silently turns the rule off and the
        /// element is always written.
        /// </summary>
        public virtual bool ShouldSerializeAdditionalReference()
        {
            return AdditionalReference != null;
        }
        public virtual bool ShouldSerializeNonUKSortCode()
        {
            return NonUKSortCode != null;
        }
    }
}
