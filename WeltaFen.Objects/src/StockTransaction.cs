/*
 * Holds one stock transaction as a serializable record of plain fields plus a few derived values.
 * Total reads the transaction type, the quantity and either the cost or the sales price, and gives
 * zero when any input is missing. StockCode and Location soften missing data when read. The
 * ShouldSerialize methods keep the transfer endpoints out of XML output unless the type is
 * Transfer, so the type should be set before the object is serialized.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable]
    public class StockTransaction : BaseObject
    {
        /// <summary>
        /// Read by Total to choose which price to use, and by both ShouldSerialize methods to
        /// decide whether the transfer endpoints are written.
        /// </summary>
        private StockTransactionType _StockTransactionType;
        /// <summary>
        /// Gets or sets Type.
        /// </summary>
        /// <value>Type.</value>
        public StockTransactionType StockTransactionType
        {
            get { return _StockTransactionType; }
            set { _StockTransactionType = value; }
        }

        /// <summary>
        /// Calculates the total from the qty and cost or sales price depending on transaction type
        /// </summary>
        public double? Total
        {
            get
            {
                // Starts at zero, so any type not listed in the switch, such as Transfer, yields
                // 0. Every branch assigns a plain double, so Total never returns null despite its
                // nullable type.
                double? total = new double?(0);

                switch (_StockTransactionType)
                {
                    case StockTransactionType.AdjustmentIn:
                    case StockTransactionType.GoodsIn:
                    case StockTransactionType.MovementIn:
                    case StockTransactionType.DamagesIn:
                        // Nullable multiplication gives null if either quantity or cost price is
                        // null, and GetValueOrDefault turns that into 0. For example, qty 4 and
                        // CostPrice 2.5 give 10, while qty 4 with no cost price gives 0.
                        total = (_qty * CostPrice).GetValueOrDefault();
                        break;
                    case StockTransactionType.AdjustmentOut:
                    case StockTransactionType.GoodsOut:
                    case StockTransactionType.MovementOut:
                    case StockTransactionType.GoodsReturned:
                    case StockTransactionType.DamagesOut:
                        // Outgoing types, including GoodsReturned, are valued at the sales price
                        // with the same null handling; qty 3 and SalesPrice 5 give 15.
                        total = (_qty * SalesPrice).GetValueOrDefault();
                        break;
                    // Unlisted types keep the initial zero rather than throwing.
                    default:
                        break;
                }

                return total;
            }
        }

        private string _stockCode;
        /// <summary>
        /// Stock Code.
        /// </summary>
        public string StockCode
        {
            // Reading never yields null: an unset or null code reads back as an empty string,
            // while the field itself keeps the null.
            get { return _stockCode ?? string.Empty; }
            set { _stockCode = value; }
        }

        private DateTime? _StockTransactionDate;
        /// <summary>
        /// Gets or sets StockTransactionDate.
        /// </summary>
        /// <value>Transaction date and time.</value>
        public DateTime? StockTransactionDate
        {
            get { return _StockTransactionDate; }
            set { _StockTransactionDate = value; }
        }

        private string _department;
        /// <summary>
        /// Gets or sets Department.
        /// </summary>
        /// <value>department.</value>
        public string Department
        {
            get { return _department; }
            set { _department = value; }
        }

        private string _location;
        public string Location
        {
            // Falls back to Department only when no location was assigned or it was set to null.
            // An empty string is returned as is and does not trigger the fallback. If both are
            // null, the result is null.
            get { return _location ?? _department; }
            set { _location = value; }
        }

        private string _bin;
        /// <summary>
        /// Gets or sets Bin.
        /// </summary>
        /// <value>Bin.</value>
        public string Bin
        {
            get { return _bin; }
            set { _bin = value; }
        }

        private string _reference;
        /// <summary>
        /// Gets or sets Reference.
        /// </summary>
        /// <value>Reference.</value>
        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        /// <summary>
        /// Gets or sets SourceAreaReference
        /// </summary>
        public string SourceAreaReference { get; set; }

        private string _secondReference;
        /// <summary>
        /// Gets or sets SecondReference.
        /// </summary>
        /// <value>SecondReference.</value>
        public string SecondReference
        {
            get { return _secondReference; }
            set { _secondReference = value; }
        }

        private string _details;
        /// <summary>
        /// Gets or sets Details.
        /// </summary>
        /// <value>Details.</value>
        public string Details
        {
            get { return _details; }
            set { _details = value; }
        }

        private string _analysisCode1;
        /// <summary>
        /// Gets or sets AnalysisCode1.
        /// </summary>
        /// <value>AnalysisCode1.</value>
        public string AnalysisCode1
        {
            get { return _analysisCode1; }
            set { _analysisCode1 = value; }
        }

        private string _analysisCode2;
        /// <summary>
        /// Gets or sets AnalysisCode2.
        /// </summary>
        /// <value>AnalysisCode2.</value>
        public string AnalysisCode2
        {
            get { return _analysisCode2; }
            set { _analysisCode2 = value; }
        }

        private string _analysisCode3;
        /// <summary>
        /// Gets or sets AnalysisCode3.
        /// </summary>
        /// <value>AnalysisCode3.</value>
        public string AnalysisCode3
        {
            get { return _analysisCode3; }
            set { _analysisCode3 = value; }
        }

        /// <summary>
        /// Shared by Qty and Total; a null quantity makes Total zero for every transaction type.
        /// </summary>
        private double? _qty;
        /// <summary>
        /// Gets or sets Qty.
        /// </summary>
        /// <value>Qty.</value>
        public double? Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        private double? _costPrice;
        /// <summary>
        /// Gets or sets CostPrice.
        /// </summary>
        /// <value>CostPrice.</value>
        public double? CostPrice
        {
            get { return _costPrice; }
            set { _costPrice = value; }
        }

        private double? _salesPrice;
        /// <summary>
        /// Gets or sets SalesPrice.
        /// </summary>
        /// <value>SalesPrice.</value>
        public double? SalesPrice
        {
            get { return _salesPrice; }
            set { _salesPrice = value; }
        }

        private int? _StockTransactionNumber;
        public int? StockTransactionNumber
        {
            get { return _StockTransactionNumber; }
            set { _StockTransactionNumber = value; }
        }

        private string _reasonCode;
        public string ReasonCode
        {
            get { return _reasonCode; }
            set { _reasonCode = value; }
        }

        public ReportingCategory CreditNominalSpecification { get; set; }
        public ReportingCategory DebitNominalSpecification { get; set; }
        public StockItemLocation TransferFrom { get; set; }
        public StockItemLocation TransferTo { get; set; }
        public Batches Batches { get; set; }
        public string Narrative { get; set; }

        #region Serializations -- for proper XML serialization of variables in this class

        /// <summary>
        /// XmlSerializer calls ShouldSerialize methods to decide whether to write the matching
        /// property. TransferFrom is written only when the type is Transfer and the value is set.
        /// Changing the type away from Transfer drops both endpoints from the XML, even though the
        /// properties keep their values.
        /// </summary>
        public bool ShouldSerializeTransferFrom() { return this.StockTransactionType == StockTransactionType.Transfer && TransferFrom != null; }

        public bool ShouldSerializeTransferTo() { return this.StockTransactionType == StockTransactionType.Transfer && TransferTo != null; }

        #endregion
    }
}
