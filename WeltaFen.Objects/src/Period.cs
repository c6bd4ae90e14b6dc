/*
 * Holds figures for one numbered period: optional start and end dates and nullable decimal totals
 * for invoices, credits, receipts or payments, profit and exchange-rate gain or loss.
 */
using System;

namespace WeltaFen.Objects
{ public class PeriodCollection : BaseCollection<Period>
    {
        public PeriodCollection()
            : base()
        {
        }
    }


    public class Period : BaseObject
    {
        /// <summary>
        /// PeriodNo is not nullable, so it is 0 until set; every other value is null when unset.
        /// </summary>
        public Int32 PeriodNo { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Decimal? Invoices { get; set; }
        public Decimal? InvoicesBase { get; set; }
        public Decimal? Credits { get; set; }
        public Decimal? CreditsBase { get; set; }
        public Decimal? ReceiptsPayments { get; set; }
        public Decimal? ReceiptsPaymentsBase { get; set; }
        public Decimal? Profit { get; set; }
        public Decimal? ProfitBase { get; set; }
        public Decimal? ExchangeRateGainOrLoss { get; set; }
        public Period() : base()
        {
        }
    } 
}
