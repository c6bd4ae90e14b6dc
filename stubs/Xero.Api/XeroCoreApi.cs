// Stands in for the Xero accounting API client library (Xero.Api): the API of one organisation
// and its endpoints, each a list of the API (Contacts, Invoices, ...) under the base address.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xero.Api.Common;
using Xero.Api.Core.Endpoints;
using Xero.Api.Core.Model;
using Xero.Api.Core.Response;
using Xero.Api.Infrastructure.Interfaces;

namespace Xero.Api.Core
{
    public class XeroCoreApi
    {
        private readonly XeroHttpClient _client;

        /// <param name="baseUri">The API's address, e.g. https://api.xero.com/api.xro/2.0/</param>
        /// <param name="accessToken">Gives the access token for each request (renewing it when it has expired).</param>
        /// <param name="tenantId">The organisation the requests apply to.</param>
        public XeroCoreApi(string baseUri, Func<string> accessToken, string tenantId)
        {
            _client = new XeroHttpClient(baseUri, accessToken, tenantId);
            Accounts = new AccountsEndpoint(_client);
            Contacts = new ContactsEndpoint(_client);
            CreditNotes = new CreditNotesEndpoint(_client);
            Invoices = new InvoicesEndpoint(_client);
            Items = new ItemsEndpoint(_client);
            Overpayments = new OverpaymentsEndpoint(_client);
            Payments = new PaymentsEndpoint(_client);
            PurchaseOrders = new PurchaseOrdersEndpoint(_client);
            RepeatingInvoices = new RepeatingInvoicesEndpoint(_client);
            TaxRates = new TaxRatesEndpoint(_client);
            Allocations = new AllocationsEndpoint(_client);
            Setup = new SetupEndpoint(_client);
        }

        public IAccountsEndpoint Accounts { get; }
        public IContactsEndpoint Contacts { get; }
        public ICreditNotesEndpoint CreditNotes { get; }
        public IInvoicesEndpoint Invoices { get; }
        public IItemsEndpoint Items { get; }
        public IOverpaymentsEndpoint Overpayments { get; }
        public IPaymentsEndpoint Payments { get; }
        public IPurchaseOrdersEndpoint PurchaseOrders { get; }
        public IRepeatingInvoicesEndpoint RepeatingInvoices { get; }
        public ITaxRatesEndpoint TaxRates { get; }
        public AllocationsEndpoint Allocations { get; }
        public SetupEndpoint Setup { get; }

        /// <summary>The organisation's details, read on each call.</summary>
        public Organisation Organisation => _client.Send<OrganisationsResponse>("GET", "Organisation", null, null, null).Values.First();
    }
}

namespace Xero.Api.Core.Endpoints
{
    public interface IAccountsEndpoint : IXeroReadEndpoint<AccountsEndpoint, Account, AccountsResponse> { }
    public interface ITaxRatesEndpoint : IXeroReadEndpoint<TaxRatesEndpoint, TaxRate, TaxRatesResponse> { }
    public interface IRepeatingInvoicesEndpoint : IXeroReadEndpoint<RepeatingInvoicesEndpoint, RepeatingInvoice, RepeatingInvoicesResponse> { }
    public interface IOverpaymentsEndpoint : IXeroReadEndpoint<OverpaymentsEndpoint, Overpayment, OverpaymentsResponse> { }

    public interface IContactsEndpoint : IXeroReadEndpoint<ContactsEndpoint, Contact, ContactsResponse>
    {
        ContactsEndpoint IncludeArchived(bool include);
        ContactsEndpoint SummarizeErrors(bool summarizeErrors);
        Contact Update(Contact item);
        IEnumerable<Contact> Update(IEnumerable<Contact> items);
    }

    public interface IInvoicesEndpoint : IXeroReadEndpoint<InvoicesEndpoint, Invoice, InvoicesResponse>
    {
        InvoicesEndpoint SummarizeErrors(bool summarizeErrors);
        IEnumerable<Invoice> Update(IEnumerable<Invoice> items);
    }

    public interface ICreditNotesEndpoint : IXeroReadEndpoint<CreditNotesEndpoint, CreditNote, CreditNotesResponse>
    {
        CreditNotesEndpoint SummarizeErrors(bool summarizeErrors);
        IEnumerable<CreditNote> Update(IEnumerable<CreditNote> items);
    }

    public interface IItemsEndpoint : IXeroReadEndpoint<ItemsEndpoint, Item, ItemsResponse>
    {
        ItemsEndpoint SummarizeErrors(bool summarizeErrors);
        IEnumerable<Item> Update(IEnumerable<Item> items);
    }

    public interface IPaymentsEndpoint : IXeroReadEndpoint<PaymentsEndpoint, Payment, PaymentsResponse>
    {
        PaymentsEndpoint SummarizeErrors(bool summarizeErrors);
        IEnumerable<Payment> Create(IEnumerable<Payment> items);
    }

    public interface IPurchaseOrdersEndpoint : IXeroReadEndpoint<PurchaseOrdersEndpoint, PurchaseOrder, PurchaseOrdersResponse>
    {
        PurchaseOrdersEndpoint SummarizeErrors(bool summarizeErrors);
        IEnumerable<PurchaseOrder> Update(IEnumerable<PurchaseOrder> items);
    }

    public class AccountsEndpoint : XeroReadEndpoint<AccountsEndpoint, Account, AccountsResponse>, IAccountsEndpoint
    {
        internal AccountsEndpoint(XeroHttpClient client) : base(client, "Accounts") { }
    }

    public class TaxRatesEndpoint : XeroReadEndpoint<TaxRatesEndpoint, TaxRate, TaxRatesResponse>, ITaxRatesEndpoint
    {
        internal TaxRatesEndpoint(XeroHttpClient client) : base(client, "TaxRates") { }
    }

    public class RepeatingInvoicesEndpoint : XeroReadEndpoint<RepeatingInvoicesEndpoint, RepeatingInvoice, RepeatingInvoicesResponse>, IRepeatingInvoicesEndpoint
    {
        internal RepeatingInvoicesEndpoint(XeroHttpClient client) : base(client, "RepeatingInvoices") { }
    }

    public class OverpaymentsEndpoint : XeroReadEndpoint<OverpaymentsEndpoint, Overpayment, OverpaymentsResponse>, IOverpaymentsEndpoint
    {
        internal OverpaymentsEndpoint(XeroHttpClient client) : base(client, "Overpayments") { }
    }

    public class ContactsEndpoint : XeroUpdateEndpoint<ContactsEndpoint, Contact, ContactsResponse>, IContactsEndpoint
    {
        internal ContactsEndpoint(XeroHttpClient client) : base(client, "Contacts") { }

        public ContactsEndpoint IncludeArchived(bool include) => Parameter("includeArchived", include ? "true" : "false");
    }

    public class InvoicesEndpoint : XeroUpdateEndpoint<InvoicesEndpoint, Invoice, InvoicesResponse>, IInvoicesEndpoint
    {
        internal InvoicesEndpoint(XeroHttpClient client) : base(client, "Invoices") { }
    }

    public class CreditNotesEndpoint : XeroUpdateEndpoint<CreditNotesEndpoint, CreditNote, CreditNotesResponse>, ICreditNotesEndpoint
    {
        internal CreditNotesEndpoint(XeroHttpClient client) : base(client, "CreditNotes") { }
    }

    public class ItemsEndpoint : XeroUpdateEndpoint<ItemsEndpoint, Item, ItemsResponse>, IItemsEndpoint
    {
        internal ItemsEndpoint(XeroHttpClient client) : base(client, "Items") { }
    }

    public class PaymentsEndpoint : XeroUpdateEndpoint<PaymentsEndpoint, Payment, PaymentsResponse>, IPaymentsEndpoint
    {
        internal PaymentsEndpoint(XeroHttpClient client) : base(client, "Payments") { }
    }

    public class PurchaseOrdersEndpoint : XeroUpdateEndpoint<PurchaseOrdersEndpoint, PurchaseOrder, PurchaseOrdersResponse>, IPurchaseOrdersEndpoint
    {
        internal PurchaseOrdersEndpoint(XeroHttpClient client) : base(client, "PurchaseOrders") { }
    }

    public class OverpaymentsResponse : IXeroResponse<Overpayment>
    {
        public List<Overpayment> Overpayments { get; set; }
        public List<Overpayment> Values => Overpayments;
    }

    /// <summary>Applies a credit note or an overpayment to an invoice.</summary>
    public class AllocationsEndpoint
    {
        private readonly XeroHttpClient _client;

        internal AllocationsEndpoint(XeroHttpClient client)
        {
            _client = client;
        }

        public CreditNoteAllocation Add(CreditNoteAllocation allocation)
        {
            return Allocate<CreditNoteAllocation>("CreditNotes/" + allocation.CreditNote.Id + "/Allocations", allocation.Invoice, allocation.AppliedAmount);
        }

        public OverpaymentAllocation Add(OverpaymentAllocation allocation)
        {
            return Allocate<OverpaymentAllocation>("Overpayments/" + allocation.Overpayment.Id + "/Allocations", allocation.Invoice, allocation.AppliedAmount);
        }

        private T Allocate<T>(string path, Invoice invoice, decimal amount)
        {
            var body = new JObject { ["Allocations"] = new JArray(new JObject { ["Invoice"] = new JObject { ["InvoiceID"] = invoice.Id }, ["AppliedAmount"] = amount }) };
            return _client.Send<AllocationsResponse<T>>("PUT", path, null, body, null).Allocations.First();
        }

        private class AllocationsResponse<T>
        {
            public List<T> Allocations { get; set; }
        }
    }

    /// <summary>Sets up the chart of accounts: PUT creates, POST creates or updates.</summary>
    public class SetupEndpoint
    {
        private readonly XeroHttpClient _client;

        internal SetupEndpoint(XeroHttpClient client)
        {
            _client = client;
        }

        public Model.Setup.ImportSummary Create(Model.Setup.Setup setup) => Send("PUT", setup);

        public Model.Setup.ImportSummary Update(Model.Setup.Setup setup) => Send("POST", setup);

        private Model.Setup.ImportSummary Send(string method, Model.Setup.Setup setup)
        {
            var body = JObject.FromObject(setup, XeroHttpClient.Serializer);
            return _client.Send<ImportSummaryResponse>(method, "Setup", null, body, null).ImportSummary;
        }

        private class ImportSummaryResponse
        {
            public Model.Setup.ImportSummary ImportSummary { get; set; }
        }
    }
}

namespace Xero.Api.Core.Response
{
    public class AccountsResponse : IXeroResponse<Account> { public List<Account> Accounts { get; set; } public List<Account> Values => Accounts; }
    public class ContactsResponse : IXeroResponse<Contact> { public List<Contact> Contacts { get; set; } public List<Contact> Values => Contacts; }
    public class CreditNotesResponse : IXeroResponse<CreditNote> { public List<CreditNote> CreditNotes { get; set; } public List<CreditNote> Values => CreditNotes; }
    public class InvoicesResponse : IXeroResponse<Invoice> { public List<Invoice> Invoices { get; set; } public List<Invoice> Values => Invoices; }
    public class ItemsResponse : IXeroResponse<Item> { public List<Item> Items { get; set; } public List<Item> Values => Items; }
    public class PaymentsResponse : IXeroResponse<Payment> { public List<Payment> Payments { get; set; } public List<Payment> Values => Payments; }
    public class PurchaseOrdersResponse : IXeroResponse<PurchaseOrder> { public List<PurchaseOrder> PurchaseOrders { get; set; } public List<PurchaseOrder> Values => PurchaseOrders; }
    public class RepeatingInvoicesResponse : IXeroResponse<RepeatingInvoice> { public List<RepeatingInvoice> RepeatingInvoices { get; set; } public List<RepeatingInvoice> Values => RepeatingInvoices; }
    public class TaxRatesResponse : IXeroResponse<TaxRate> { public List<TaxRate> TaxRates { get; set; } public List<TaxRate> Values => TaxRates; }
    public class OrganisationsResponse : IXeroResponse<Organisation> { public List<Organisation> Organisations { get; set; } public List<Organisation> Values => Organisations; }
}
