using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using SageDataObject120;
using WeltaFen.Objects;
using WeltaFen.Objects.Editors;
using WeltaFen.Objects.TypeConverters;
using WeltaFen.Sage50.Helpers;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Base class for the order import tasks (invoices, sales orders, purchase orders): they match
    /// or create the account of each order as the account imports do, and number the documents
    /// either by Sage or by the number given in the import.
    /// </summary>
    [Serializable]
    public abstract class OrderBase<T> : AccountBase<T> where T : BaseObject
    {
        /// <summary>
        /// The company's last document number before the first manual number was used, put back
        /// when the import ends so that manual numbers do not move Sage's own numbering.
        /// </summary>
        [NonSerialized]
        private int? _lastDocumentNumber;

        /// <summary>
        /// The company's decimal places of unit prices and quantities, and whether discounts are
        /// taken off the unit price; read by Initialise.
        /// </summary>
        protected int _pricePrecision;
        protected int _qtyPrecision;
        protected bool _discountByUnitPrice;

        [Category("Import Settings"), DisplayName("Prevent Duplicates"), Description("Do not import a record whose Id was already imported by this workflow.")]
        public bool PreventDuplicates { get; set; }

        [Category("Import Settings"), DisplayName("Auto Create Customer"), Description("Create the account when it does not exist in Sage.")]
        public bool AutoCreateCustomer { get; set; }

        [Category("Import Settings"), DisplayName("Read Sales Ledger Data"), Description("Fill the addresses of each record from its account in Sage.")]
        public bool ReadSalesLedgerData { get; set; }

        [Category("Import Settings"), DisplayName("Prices Include Tax"), Description("The prices given include tax.")]
        public bool PricesIncludeTax { get; set; }

        [Category("Import Settings"), DisplayName("Default Product Code"), Description("The product code of lines that name no product.")]
        public QuaberiaObject DefaultProductCode { get; set; }

        [Category("Import Settings"), DisplayName("Use Manual Document Number"), Description("Set to True to use the document number given in the XML, or False to use the next available number. Fails if the number already exists.")]
        public virtual bool UseManualDocumentNumber { get; set; }

        [Category("Import Settings"), DisplayName("Convert To Account Currency"), Description("Convert the prices to the currency of the account when the currencies differ.")]
        public bool ConvertToAccountCurrency { get; set; }

        [Category("Import Settings"), DisplayName("Auto Create Products"), Description("Create products that do not exist in Sage.")]
        public bool AutoCreateProducts { get; set; }

        [Category("Import Settings"), DisplayName("VAT Settings"), Description("The tax codes to use for UK, EU and rest of the world addresses.")]
        [TypeConverter(typeof(VatSettingsTypeConverter))]
        [Editor(typeof(VatSettingsTypeEditor), typeof(UITypeEditor))]
        public VatSettings VatSettings { get; set; }

        public OrderBase(string dataType)
            : base(dataType)
        {
            VatSettings = new VatSettings();
            DefaultProductCode = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Reads the company settings the order lines are priced with.
        /// </summary>
        protected void Initialise()
        {
            _pricePrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_UNITDP"));
            _qtyPrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_QTYDP"));
            _discountByUnitPrice = GeneralHelper.GetSetupValue(Company.Workspace, "INVOICE_DISC_UNITPRICE") != "0";
            _lastDocumentNumber = null;
        }

        protected abstract int GetNextDocumentNumber();

        protected abstract bool RecordWithDocumentNumberExists(int documentNumber);

        /// <summary>
        /// The field of the company's control record holding the last number of this document type.
        /// </summary>
        protected abstract string GetLastDocumentNumberField();

        /// <summary>
        /// The number to give the document: empty when Sage numbers it; with manual numbers, the
        /// number given (or the next free one when none is given), which must be a number that no
        /// document of this type has yet.
        /// </summary>
        protected bool GenerateDocumentNumber(string providedNumber, string documentTypeName, out string documentNumber, out string failureReason)
        {
            documentNumber = string.Empty;
            failureReason = string.Empty;
            if (!UseManualDocumentNumber)
            {
                return true;
            }

            int number;
            if (string.IsNullOrWhiteSpace(providedNumber))
            {
                number = GetNextDocumentNumber();
            }
            else if (!int.TryParse(providedNumber, out number) || number <= 0)
            {
                failureReason = string.Format("The {0} number '{1}' is not a valid number.", documentTypeName, providedNumber);
                return false;
            }
            else if (RecordWithDocumentNumberExists(number))
            {
                failureReason = string.Format("The {0} number {1} already exists.", documentTypeName, number);
                return false;
            }

            if (_lastDocumentNumber == null)
            {
                _lastDocumentNumber = ReadControl().Fields.GetInt(GetLastDocumentNumberField());
            }
            documentNumber = number.ToString();
            return true;
        }

        /// <summary>
        /// Keeps a number that Sage gave as the last one to put back.
        /// </summary>
        protected void UpdateLastDocumentNumber(int documentNumber)
        {
            if (!UseManualDocumentNumber && _lastDocumentNumber != null && documentNumber > _lastDocumentNumber)
            {
                _lastDocumentNumber = documentNumber;
            }
        }

        /// <summary>
        /// Puts back the company's last document number kept before manual numbers were used.
        /// </summary>
        protected void ResetLastDocumentNumber()
        {
            if (_lastDocumentNumber != null)
            {
                var control = ReadControl();
                control.Fields.SetField(GetLastDocumentNumberField(), _lastDocumentNumber.Value);
                control.Write(1);
                _lastDocumentNumber = null;
            }
        }

        private ControlData ReadControl()
        {
            var control = (ControlData)Company.Workspace.CreateObject("ControlData");
            control.Read(1);
            return control;
        }
    }
}
