/*
 * Summarises an account at a date with its invoice address, balance, credit limit and listed
 * transactions.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable()]
    public class Statement : BaseObject
    {
        #region Properties

        public string AccountReference { get; set; }
        /// <summary>
        /// Not nullable, so an unset Date is DateTime.MinValue.
        /// </summary>
        public DateTime Date { get; set; }
        public Contact InvoiceAddress { get; set; }
        public double? Balance { get; set; }
        public double? CreditLimit { get; set; }
        public TransactionCollection Transactions { get; set; }

        #endregion

        #region Constructors

        public Statement()
        {
            // Both are created here so a new statement has no null address or transaction list
            // unless null is assigned later.
            InvoiceAddress = new Contact();
            Transactions = new TransactionCollection();
        }

        #endregion
    }
}
