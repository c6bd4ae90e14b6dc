/*
 * Defines two list types and two plain data objects; each list type derives from BaseCollection
 * with its element type and adds only a parameterless constructor. Turnover holds one period's
 * nullable totals, most with a matching Base figure, plus a nested collection of periods, and
 * UnitOfMeasure pairs a name with a quantity.
 */
using System;

namespace WeltaFen.Objects
{
    public class TurnoverCollection : BaseCollection<Turnover>
    {
        public TurnoverCollection() : base() { }
    }

    /// <summary>
    /// Turnover Period
    /// </summary>
    public class Turnover : BaseObject
    {
        public int? YearRelativeToCurrentYear { get; set; }

        public DateTime? StartDate { get; set; }
        public decimal? Invoices { get; set; }
        public decimal? InvoicesBase { get; set; }

        public decimal? Credits { get; set; }
        public decimal? CreditsBase { get; set; }

        public decimal? ReceiptsPayments { get; set; }
        public decimal? ReceiptsPaymentsBase { get; set; }

        public decimal? Profit { get; set; }
        public decimal? ProfitBase { get; set; }

        public decimal? ExchangeRateGainOrLoss { get; set; }

        /// <summary>
        /// Not created by the constructor, so Periods stays null until a caller assigns it.
        /// </summary>
        public PeriodCollection Periods { get; set; }

        public Turnover() : base() { }

    }

    public class UnitOfMeasureCollection : BaseCollection<UnitOfMeasure>
    {
        public UnitOfMeasureCollection() : base() { }
    }

    /// <summary>
    /// Unit of Measurement
    /// </summary>
    [Serializable]
    public class UnitOfMeasure : BaseObject
    {
        public string Name { get; set; }
        public double? Quantity { get; set; }

        public UnitOfMeasure() : base() { }
        /// <summary>
        /// The quantity arrives as a plain double, so objects built here always have a non-null
        /// Quantity, while the parameterless constructor leaves both properties null.
        /// </summary>
        public UnitOfMeasure(string name, double qty) : base()
        {
            Name = name;
            Quantity = qty;
        }

    }
}
