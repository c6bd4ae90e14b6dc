/*
 * Declares serializable payment kinds and a sales-or-purchase ledger account kind.
 */
using System;

namespace WeltaFen.Sage50 {
    [Serializable]
    public enum PaymentType {
        SalesReceipt,
        SalesReceiptOnAccount,
        PaymentAlreadyReceived
    }

    public enum LedgerAccountType {
        Sales,
        Purchase
    }
}
