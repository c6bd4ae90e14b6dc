/*
 * A plain serializable record for an account. It nests a ContactCompany, a Contact, a Grouping and
 * a User as the owner, and it has no logic of its own. Every value is whatever a setter or a
 * serializer puts in.
 */
#region using

using System;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    /// <summary>
    /// Account class.
    /// </summary>
    [Serializable]
    public class Account {

        #region Public Properties

        /// <summary>
        /// Id is nullable, so a record with no id can be told apart from one whose id is 0. Version
        /// is not nullable and defaults to 0.
        /// </summary>
        public long? Id { get; set; }
        public long Version { get; set; }
        public string Name { get; set; }
        public string RefCode { get; set; }
        public string Status { get; set; }
        public string Description { get; set; }
        public string OrderCode { get; set; }
        public string PaymentTerms { get; set; }
        public decimal Billed { get; set; }
        public decimal Tax { get; set; }
        public decimal Cost { get; set; }
        public decimal CurrencyCost { get; set; }
        public decimal Margin { get; set; }
        public decimal CurrencyMargin { get; set; }
        public decimal TotalCost { get; set; }
        public decimal CurrencyTotalCost { get; set; }
        /// <summary>
        /// These dates are raw long numbers rather than DateTime and default to 0 when absent.
        /// ModifiedDate below is nullable and stays null instead.
        /// </summary>
        public long CreatedDate { get; set; }
        public long IssuedDate { get; set; }
        public ContactCompany Company { get; set; }
        public string DeliveryAddress { get; set; }
        public Contact Contact { get; set; }
        public Grouping Grouping { get; set; }
        public User Owner { get; set; }
        public decimal Discount { get; set; }
        public bool Archive { get; set; }
        public string Tag { get; set; }
        public bool HideQtyAndCost { get; set; }
        public long? ModifiedDate { get; set; }
        public string Currency { get; set; }
        public decimal ExchangeRate { get; set; }

        #endregion
    }

}
