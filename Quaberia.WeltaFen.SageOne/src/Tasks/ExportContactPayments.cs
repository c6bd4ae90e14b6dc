/*
 * Exports contact payments through the modified-records export base and adds an optional
 * transaction type filter. The TransactionType setting is read only in GetParameters, which takes
 * the base parameters first and then appends the filter to them. The same resource name is given
 * to the base constructor and to GetResource.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using WeltaFen.SageOne.Api.Objects;
using WeltaFen.SageOne.Api.Objects.Contact;
using WeltaFen.SageOne.Objects;
using Quaberia.Core.Attributes;

namespace WeltaFen.SageOne.Tasks
{
    [Serializable]
    [Task("Export Contact Payments")]
    [HelpLink("sage-business-cloud/export-contact-payments.html")]
    public class ExportContactPayments : SageOneBaseModifiedExport<ContactPayment>
    {
        #region Settings
        /// <summary>
        /// These attributes place the setting in its category with a display name and description
        /// for property editors. Choosing a value other than ALL narrows the export to that
        /// transaction type.
        /// </summary>
        [Category("Sage Business Cloud Accounting Settings")]
        [DisplayName("Transaction Type")]
        [Description("Optionally filter the export by transaction type.")]
        public TransactionTypeIdEnum TransactionType { get; set; }
        #endregion

        public ExportContactPayments()
            : base("contact_payments")
        {
            this.Name = "Export Contact Payments";
            // By default no transaction type filter is applied.
            this.TransactionType = TransactionTypeIdEnum.ALL;
        }

        /// <summary>
        /// Supplies the company's contact payment list to the base export.
        /// </summary>
        protected override List<ContactPayment> GetCollection(SageOneCompany company)
        {
            return company.contact_payments;
        }

        protected override NameValueCollection GetParameters()
        {
            NameValueCollection nvc = base.GetParameters();
            // ALL adds no parameter. Any other value is sent as its enum name in
            // transaction_type_id.
            if (this.TransactionType != TransactionTypeIdEnum.ALL)
                nvc.Add("transaction_type_id", this.TransactionType.ToString());
            return nvc;
        }

        /// <summary>
        /// Matches the resource name given to the base constructor, so both must be changed
        /// together.
        /// </summary>
        protected override string GetResource()
        {
            return "contact_payments";
        }
    }
}
