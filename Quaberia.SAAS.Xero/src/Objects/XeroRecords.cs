using System;
using Quaberia.SAAS.Xero.Interfaces;
using Xero.Api.Common;

namespace Quaberia.SAAS.Xero.Objects
{
    // The records as the tasks read and write them in files: each is the Xero record with the id
    // it has in the other system.

    [Serializable]
    public class XeroAccount : global::Xero.Api.Core.Model.Account, IHasExternalId
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroContact : global::Xero.Api.Core.Model.Contact, IHasExternalId
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroCreditNote : global::Xero.Api.Core.Model.CreditNote, IHasExternalId, IHasContact, IHasLineItems
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroInvoice : global::Xero.Api.Core.Model.Invoice, IHasExternalId, IHasContact, IHasLineItems
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroItem : global::Xero.Api.Core.Model.Item, IHasExternalId
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroPayment : global::Xero.Api.Core.Model.Payment, IHasExternalId
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroPurchaseOrder : global::Xero.Api.Core.Model.PurchaseOrder, IHasExternalId, IHasContact, IHasLineItems
    {
        public string ExternalId { get; set; }
    }

    [Serializable]
    public class XeroRepeatingInvoice : global::Xero.Api.Core.Model.RepeatingInvoice, IHasExternalId
    {
        public string ExternalId { get; set; }
    }

    /// <summary>
    /// Tax rates have no id in Xero; the id stays empty, so no external id is looked up.
    /// </summary>
    [Serializable]
    public class XeroTaxRate : global::Xero.Api.Core.Model.TaxRate, IHasId, IHasExternalId
    {
        public Guid Id { get; set; }

        public string ExternalId { get; set; }
    }
}
