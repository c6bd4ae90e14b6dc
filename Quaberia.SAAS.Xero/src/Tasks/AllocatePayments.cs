/*
 * Pulls outstanding invoices, credit notes and overpayments from Xero, pairs them by contact and
 * posts allocations back through the Xero API, writing each accepted allocation to an XML file.
 * RunXeroInternal first checks the settings and dates and builds optional lists of contacts to
 * skip. It then fetches each kind of document through GetOutstanding, which applies a shared date
 * range, and turns them into OutstandingAllocation items. Those items are de-duplicated by Id,
 * ordered by date or by type preference, grouped by contact and split into a credit side and an
 * invoice side. Each credit is applied to the contact's invoices in turn through
 * PerformAllocation, which retries throttled calls, and the shared items' remaining amounts are
 * reduced after every accepted allocation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Xero.Api.Common;
using Xero.Api.Core.Endpoints;
using Xero.Api.Core.Model;
using Xero.Api.Core.Model.Status;
using Xero.Api.Core.Model.Types;
using Xero.Api.Core.Response;
using Xero.Api.Infrastructure.Exceptions;
using Xero.Api.Infrastructure.Interfaces;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Helpers;
using Quaberia.SAAS.Xero.Objects;
using Allocation = Quaberia.SAAS.Xero.Objects.Allocation;
using Contact = Xero.Api.Core.Model.Contact;
using CreditNote = Xero.Api.Core.Model.CreditNote;
using CreditNoteAllocation = Quaberia.SAAS.Xero.Objects.CreditNoteAllocation;
using CreditNoteType = Xero.Api.Core.Model.Types.CreditNoteType;
using Invoice = Xero.Api.Core.Model.Invoice;
using InvoiceAllocation = Quaberia.SAAS.Xero.Objects.InvoiceAllocation;
using InvoiceType = Xero.Api.Core.Model.Types.InvoiceType;
using Overpayment = Xero.Api.Core.Model.Overpayment;
using OverpaymentAllocation = Quaberia.SAAS.Xero.Objects.OverpaymentAllocation;
using OverpaymentsResponse = Xero.Api.Core.Endpoints.OverpaymentsResponse;
using OverpaymentType = Xero.Api.Core.Model.Types.OverpaymentType;
using XeroCreditNoteAllocation = Xero.Api.Core.Model.CreditNoteAllocation;
using XeroOverpaymentAllocation = Xero.Api.Core.Model.OverpaymentAllocation;

namespace Quaberia.SAAS.Xero.Tasks
{
    /// <summary>
    /// Settings are plain properties carrying Category, DisplayName and Description attributes. The
    /// two non-serialized fields hold writer state that exists only for the length of one
    /// RunXeroInternal call.
    /// </summary>
    [Serializable]
    [Task("Allocate Payments", "Workflow")]
    public class AllocatePayments : BaseXeroTask
    {
        /// <summary>
        /// Chooses which side of the ledger is processed. It drives the invoice and credit note
        /// Type filters, which overpayment kind is loaded, and how IsDebit splits each contact's
        /// items into a credit side and an invoice side.
        /// </summary>
        public enum AccountTypeEnum
        {
            AccountsReceivable,
            AccountsPayable
        }

        /// <summary>
        /// Sets the order of all loaded items before they are grouped by contact. Each of the six
        /// preference values maps to a type array in RunXeroInternal that always puts invoices
        /// last, and ties keep fetch order because OrderBy is stable. ClosestDateMatch only sorts
        /// every item by Date ascending, so older credits meet older invoices first; no gap between
        /// dates is measured.
        /// </summary>
        public enum MatchingOptionsEnum
        {
            [Description("Credits, then Receive Overpayments, then Spend Overpayments")]
            CreditsThenReceiveOverpaymentsThenSpendOverpayments,
            [Description("Credits, then Spend Overpayments, then Receive Overpayments")]
            CreditsThenSpendOverpaymentsThenReceiveOverpayments,
            [Description("Receive Overpayments, then Credits, then Spend Overpayments")]
            ReceiveOverpaymentsThenCreditsThenSpendOverpayments,
            [Description("Receive Overpayments, then Spend Overpayments, then Credits")]
            ReceiveOverpaymentsThenSpendOverpaymentsThenCredits,
            [Description("Spend Overpayments, then Credits, then Receive Overpayments")]
            SpendOverpaymentsThenCreditsThenReceiveOverpayments,
            [Description("Spend Overpayments, then Receive Overpayments, then Credits")]
            SpendOverpaymentsThenReceiveOverpaymentsThenCredits,
            [Description("Closest Date Match")]
            ClosestDateMatch
        }

        /// <summary>
        /// Created at the start of each run and reused to write every accepted Allocation as a
        /// child element. It is excluded from both binary and XML serialization of the task
        /// settings.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private XmlSerializer _xmlSerializer;
        /// <summary>
        /// Assigned by the using block around the output file and disposed with it. Because the
        /// writer is created with CloseOutput, disposing it also closes the underlying FileStream.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private XmlWriter _xmlWriter;

        /// <summary>
        /// Evaluated to a string path. The file is created, or truncated if it exists, on every run
        /// that gets past loading.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the allocations to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Allocation Settings")]
        [DisplayName("Account Type")]
        [Description("Select whether you would like to allocate accounts receivable (sales) or accounts payable (purchases).")]
        public AccountTypeEnum AccountType { get; set; }

        [Category("Allocation Settings")]
        [DisplayName("Allocate Credits to Invoices")]
        [Description("Enable this setting if you would like to allocate credits against invoices.")]
        public bool AllocateCredits { get; set; }

        [Category("Allocation Settings")]
        [DisplayName("Allocate Receive Money Overpayments against AR Invoices")]
        [Description("Enable this setting if you would like to allocate receive money overpayments against accounts receiveable invoices.")]
        public bool AllocateReceiveMoneyOverpayments { get; set; }

        [Category("Allocation Settings")]
        [DisplayName("Allocate Spend Money Overpayments against AP Invoices")]
        [Description("Enable this setting if you would like to allocate spend money overpayments against accounts payable invoices.")]
        public bool AllocateSpendMoneyOverpayments { get; set; }

        /// <summary>
        /// Compared against the credit's running remaining balance, not its original amount. A
        /// credit already partly used can therefore still match a smaller invoice exactly.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Match Amounts")]
        [Description(
            "Enable this setting if you would only like to allocate in instances where the amount to allocate matches the amount available to allocate.")]
        public bool MatchAmounts { get; set; }

        /// <summary>
        /// When false, a credit whose remaining balance exceeds an invoice's outstanding amount is
        /// skipped for that invoice instead of being split. A credit smaller than the invoice can
        /// still be applied, which leaves the invoice partly paid.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Allow Partial Allocations")]
        [Description(
            "Enable this setting if you would like to allow allocations to be split, e.g. To allow a single credit to be allocated against multple invoices where the credit amount exceeds the amount outstanding of the first invoice.")]
        public bool AllowPartialAllocations { get; set; }

        /// <summary>
        /// The contacts come from every authorised credit note with remaining credit, with no sales
        /// or purchase type filter and no date range. All items of such a contact are left
        /// unallocated.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Skip Accounts with Unallocated Credits")]
        [Description(
            "Enable this setting if you would like to skip any contacts which have unallocated credits.")]
        public bool SkipAccountsWithUnallocatedCredits { get; set; }

        /// <summary>
        /// Works by skipping contacts whose Xero balance for the chosen account type has
        /// Outstanding greater than zero.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Only Check Zero Balance Accounts")]
        [Description("Enable this setting if you would only like to process allocations for contacts where the amount of outstanding invoices, credits and overpayments balance to 0.")]
        public bool OnlyCheckZeroBalanceAccounts { get; set; }

        [Category("Allocation Settings")]
        [DisplayName("Matching Options")]
        [Description("Select which order the allocations should be processed.")]
        public MatchingOptionsEnum MatchingOptions { get; set; }

        /// <summary>
        /// Added to every fetch filter as a strict Date greater-than condition, so a record dated
        /// exactly on this value is excluded.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Date From")]
        [Description("Optionally specify a date to filter which records will be processed by the allocation routine. Only records dated after this date will be processed.")]
        public QuaberiaObject DateFrom { get; set; }

        /// <summary>
        /// Added as a strict Date less-than condition, so a record dated exactly on this value is
        /// excluded as well.
        /// </summary>
        [Category("Allocation Settings")]
        [DisplayName("Date To")]
        [Description("Optionally specify a date to filter which records will be processed by the allocation routine. Only records dated before this date will be processed.")]
        public QuaberiaObject DateTo { get; set; }

        /// <summary>
        /// The defaults turn on every allocation source, allow partial allocations and use date
        /// ordering. Both date bounds are left without a value, so ParseDateTimeProperty returns
        /// null and no date filter is applied.
        /// </summary>
        public AllocatePayments()
        {
            Name = "Allocate Payments";
            // A relative path, so the file lands in whatever the process's working directory is
            // when the run starts.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, "xero_allocated_payments.xml");
            AccountType = AccountTypeEnum.AccountsReceivable;
            AllocateCredits = true;
            AllocateSpendMoneyOverpayments = true;
            AllocateReceiveMoneyOverpayments = true;
            MatchAmounts = false;
            AllowPartialAllocations = true;
            SkipAccountsWithUnallocatedCredits = false;
            OnlyCheckZeroBalanceAccounts = false;
            MatchingOptions = MatchingOptionsEnum.ClosestDateMatch;
            DateFrom = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            DateTo = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Classifies types by their natural ledger side: sales invoices, purchase credits and
        /// spend overpayments count as debits. RunXeroInternal combines this with AccountType. For
        /// receivables the debits form the invoice side, while sales credits and receive
        /// overpayments form the credit side. For payables the test is inverted, so purchase
        /// invoices form the invoice side and purchase credits and spend overpayments the credit
        /// side.
        /// </summary>
        private bool IsDebit(TypeEnum type)
        {
            switch (type)
            {
                case TypeEnum.SalesInvoice:
                case TypeEnum.PurchaseCredit:
                case TypeEnum.SpendOverpayment:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a StaticValue holding the output path once the allocation loop has run. It
        /// returns an empty QuaberiaObject when validation fails, with LastResult set to Fail, or
        /// when Cancelled is seen before the file is opened. Validation runs in a fixed order:
        /// output file, each date, the date order, then that at least one allocation source fits
        /// the account type.
        /// </summary>
        protected override QuaberiaObject RunXeroInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();

            var outputFile = (string) OutputFile;
            if (OutputFile == null || !OutputFile.HasValue)
            {
                log.Error("You must specify an Output File.");
                LastResult = ResultCode.Fail;
                return result;
            }

            DateTime workingDateFromDt;
            // A null result means the property was empty and no lower bound applies. Only false,
            // meaning a value was given but could not be parsed, stops the run.
            var dateFromParsed = ParseDateTimeProperty(log, DateFrom, "Date From", out workingDateFromDt);
            if (dateFromParsed != null && !dateFromParsed.Value)
            {
                log.Error($"The 'Date From' value '{DateFrom.Value}' could not be parsed as a date");
                LastResult = ResultCode.Fail;
                return result;
            }

            DateTime workingDateToDt;
            var dateToParsed = ParseDateTimeProperty(log, DateTo, "Date To", out workingDateToDt);
            if (dateToParsed != null && !dateToParsed.Value)
            {
                log.Error($"The 'Date To' value '{DateTo.Value}' could not be parsed as a date");
                LastResult = ResultCode.Fail;
                return result;
            }

            // The order check runs only when both bounds parsed. Equal dates pass here, but
            // because both filters are strict they then match no records.
            if (dateFromParsed != null && dateFromParsed.Value && dateToParsed != null && dateToParsed.Value)
            {
                if (workingDateFromDt > workingDateToDt)
                {
                    log.Error("If specifying the 'Date From' and 'Date To' on the task, the 'Date From' must be before the 'Date To'");
                    LastResult = ResultCode.Fail;
                    return result;
                }
            }

            // For receivables only credits and receive overpayments can settle invoices, so
            // enabling spend overpayments alone would leave nothing to allocate. The payables
            // check below mirrors this with spend overpayments.
            if (AccountType == AccountTypeEnum.AccountsReceivable && !AllocateCredits && !AllocateReceiveMoneyOverpayments)
            {
                log.Error("You must set at least one of the following options on the task to true when allocating payments for accounts receivable: 'Allocate Credits to Invoices', 'Allocate Receive Money Overpayments'");
                LastResult = ResultCode.Fail;
                return result;
            }

            if (AccountType == AccountTypeEnum.AccountsPayable && !AllocateCredits && !AllocateSpendMoneyOverpayments)
            {
                log.Error("You must set at least one of the following options on the task to true when allocating payments for accounts payable: 'Allocate Credits to Invoices', 'Allocate Spend Money Overpayments'");
                LastResult = ResultCode.Fail;
                return result;
            }

            log.Debug($"Processing {AccountType}");
            log.Debug($"Allocate Credits to Invoices {AllocateCredits}");
            log.Debug($"Allocate Receive Money Overpayments to Invoices {AllocateReceiveMoneyOverpayments}");
            log.Debug($"Allocate Spend Money Overpayments to Credits {AllocateSpendMoneyOverpayments}");
            log.Debug($"Match Amounts {MatchAmounts}");
            log.Debug($"Allow Partial Allocations {AllowPartialAllocations}");
            log.Debug($"Skip Accounts with Unallocated CreditsAllow Partial Allocations {SkipAccountsWithUnallocatedCredits}");
            log.Debug($"Only Check Zero Balance Accounts {OnlyCheckZeroBalanceAccounts}");
            log.Debug($"Matching Options {MatchingOptions}");

            if (dateFromParsed != null && dateFromParsed.Value)
            {
                log.Debug($"Processing records created since {workingDateFromDt}");
            }

            if (dateToParsed != null && dateToParsed.Value)
            {
                log.Debug($"Processing records created before {workingDateToDt}");
            }

            //If the user has ticked the option to Skip Accounts with Unallocated Credits then we need to find the contacts who have credits

            List<Guid> unallocatedCreditContactIds = null;
            if (SkipAccountsWithUnallocatedCredits)
            {
                log.Debug($"Searching for any contacts with unallocated credits");
                unallocatedCreditContactIds = new List<Guid>();

                var creditNotes = XeroApiHelper.GetData<ICreditNotesEndpoint, CreditNotesEndpoint, CreditNote, CreditNotesResponse>(Parent.Progress, log, () => XeroApi.CreditNotes,
                    "RemainingCredit > 0 AND Status == \"AUTHORISED\"");
                // Distinct removes repeated contacts, since a contact can have several open credit
                // notes. The list is then searched once per contact group.
                unallocatedCreditContactIds.AddRange(creditNotes.Select(t => t.Contact.Id).Distinct());
            }

            //If the user has opted to check only zero balanced accounts we need to find out which contacts have balances other than zero (and skip them)

            List<Guid> zeroBalanceContactIds = null;
            if (OnlyCheckZeroBalanceAccounts)
            {
                log.Debug($"Searching for any contacts with balances not equal to 0");
                zeroBalanceContactIds = new List<Guid>();

                // The contacts returned here are the ones later skipped: those whose Outstanding
                // for the chosen account type is greater than zero. No date range applies to this
                // query.
                var filter = AccountType == AccountTypeEnum.AccountsReceivable ? "Balances != null && Balances.AccountsReceivable != null && Balances.AccountsReceivable.Outstanding > 0" : "Balances != null && Balances.AccountsPayable != null && Balances.AccountsPayable.Outstanding > 0";

                var contacts = XeroApiHelper.GetData<IContactsEndpoint, ContactsEndpoint, Contact, ContactsResponse>(Parent.Progress, log, () => XeroApi.Contacts, filter);

                zeroBalanceContactIds.AddRange(contacts.Select(t => t.Id));
            }

            var outstandingAllocations = new List<OutstandingAllocation>();

            // One serializer for the Allocation type is created per run and reused for every
            // record written inside the loop below.
            _xmlSerializer = new XmlSerializer(typeof(Allocation));
            var settings = new XmlWriterSettings {CloseOutput = true, Indent = true};

            // Because && binds tighter than ||, invoices are fetched when credits are enabled, or
            // when the overpayment option that fits the account type is enabled. After the
            // validation above, this holds for every run that reaches here.
            if (AllocateCredits || AllocateReceiveMoneyOverpayments && AccountType == AccountTypeEnum.AccountsReceivable || AllocateSpendMoneyOverpayments && AccountType == AccountTypeEnum.AccountsPayable)
            {
                //Invoices
                var filter = "AmountDue > 0 AND Status == \"AUTHORISED\"";
                if (AccountType == AccountTypeEnum.AccountsPayable)
                {
                    filter += " AND Type == \"ACCPAY\"";
                }
                else
                {
                    filter += " AND Type == \"ACCREC\"";
                }

                // A missing date becomes the load time, so such items sort after all past-dated
                // items under ClosestDateMatch. Amount keeps the invoice total for the written
                // record, while AmountOutstanding starts at AmountDue and is the value drawn down
                // by allocations.
                outstandingAllocations.AddRange(GetOutstanding<IInvoicesEndpoint, InvoicesEndpoint, Invoice, InvoicesResponse>(log, () => XeroApi.Invoices, filter, dateFromParsed, workingDateFromDt, dateToParsed, workingDateToDt).Select(
                            t => new OutstandingAllocation
                            {
                                ContactId = t.Contact.Id,
                                ContactName = t.Contact.Name,
                                Id = t.Id,
                                Number = t.Number,
                                Date = t.Date ?? DateTime.Now,
                                Type = t.Type == InvoiceType.AccountsReceivable ? TypeEnum.SalesInvoice : TypeEnum.PurchaseInvoice,
                                Amount = t.Total.GetValueOrDefault(),
                                AmountOutstanding = t.AmountDue.GetValueOrDefault()
                            }));
            }

            // LastResult is only read here. A value of Cancelled stops the run before the next
            // fetch and before the output file is created, and the empty result is returned.
            if (LastResult == ResultCode.Cancelled)
            {
                return result;
            }

            if (AllocateCredits)
            {
                //Credits
                var filter = "RemainingCredit > 0 AND Status == \"AUTHORISED\"";
                if (AccountType == AccountTypeEnum.AccountsPayable)
                {
                    filter += " AND Type == \"ACCPAYCREDIT\"";
                }
                else
                {
                    filter += " AND Type == \"ACCRECCREDIT\"";
                }

                // RemainingCredit becomes the starting balance that the credit loop draws down.
                // Total is kept only for the written record.
                outstandingAllocations.AddRange(GetOutstanding<ICreditNotesEndpoint, CreditNotesEndpoint, CreditNote, CreditNotesResponse>(log, () => XeroApi.CreditNotes, filter, dateFromParsed, workingDateFromDt, dateToParsed, workingDateToDt).Select(
                    t => new OutstandingAllocation
                    {
                        ContactId = t.Contact.Id,
                        ContactName = t.Contact.Name,
                        Id = t.Id,
                        Number = t.Number,
                        Date = t.Date ?? DateTime.Now,
                        Type = t.Type == CreditNoteType.AccountsReceivable ? TypeEnum.SalesCredit : TypeEnum.PurchaseCredit,
                        Amount = t.Total.GetValueOrDefault(),
                        AmountOutstanding = t.RemainingCredit
                    }));
            }

            if (LastResult == ResultCode.Cancelled)
            {
                return result;
            }

            // Only the overpayment kind that fits the account type is loaded. The filter excludes
            // paid and voided overpayments rather than testing remaining credit, so one with zero
            // RemainingCredit could be loaded.
            if (AllocateSpendMoneyOverpayments && AccountType == AccountTypeEnum.AccountsPayable)
            {
                //Spend money overpayments
                var filter = "Status != \"PAID\" AND Status != \"VOIDED\" AND Type = \"SPEND-OVERPAYMENT\"";

                // No Number is set for overpayments, so only their Id identifies them in the
                // written allocation.
                outstandingAllocations.AddRange(GetOutstanding<IOverpaymentsEndpoint, OverpaymentsEndpoint, Overpayment, OverpaymentsResponse>(log, () => XeroApi.Overpayments, filter, dateFromParsed, workingDateFromDt, dateToParsed, workingDateToDt).Select(
                    t => new OutstandingAllocation
                    {
                        ContactId = t.Contact.Id,
                        ContactName = t.Contact.Name,
                        Id = t.Id,
                        Date = t.Date ?? DateTime.Now,
                        Type = TypeEnum.SpendOverpayment,
                        Amount = t.Total.GetValueOrDefault(),
                        AmountOutstanding = t.RemainingCredit
                    }));
            }

            if (LastResult == ResultCode.Cancelled)
            {
                return result;
            }

            if (AllocateReceiveMoneyOverpayments && AccountType == AccountTypeEnum.AccountsReceivable)
            {
                //Receive money overpayments
                var filter = "Status != \"PAID\" AND Status != \"VOIDED\" AND Type = \"RECEIVE-OVERPAYMENT\"";

                outstandingAllocations.AddRange(GetOutstanding<IOverpaymentsEndpoint, OverpaymentsEndpoint, Overpayment, OverpaymentsResponse>(log, () => XeroApi.Overpayments, filter, dateFromParsed, workingDateFromDt, dateToParsed, workingDateToDt).Select(
                    t => new OutstandingAllocation
                    {
                        ContactId = t.Contact.Id,
                        ContactName = t.Contact.Name,
                        Id = t.Id,
                        Date = t.Date ?? DateTime.Now,
                        Type = TypeEnum.ReceiveOverpayment,
                        Amount = t.Total.GetValueOrDefault(),
                        AmountOutstanding = t.RemainingCredit
                    }));
            }

            if (LastResult == ResultCode.Cancelled)
            {
                return result;
            }

            //Check for duplicates

            outstandingAllocations = new List<OutstandingAllocation>(
                outstandingAllocations.GroupBy(t => t.Id).Select(u => u.First()));

            //Start assigning the allocations
            IOrderedEnumerable<OutstandingAllocation> sortableAllocations = null;

            // Sorts every item by Date ascending. Items without a date in Xero carry the time they
            // were loaded.
            if (MatchingOptions == MatchingOptionsEnum.ClosestDateMatch)
            {
                sortableAllocations = outstandingAllocations.OrderBy(t => t.Date);
            }
            else
            {
                TypeEnum[] orderPreference = null;
                switch (MatchingOptions)
                {
                    case MatchingOptionsEnum.CreditsThenReceiveOverpaymentsThenSpendOverpayments:
                        orderPreference = new[] { TypeEnum.SalesCredit, TypeEnum.PurchaseCredit, TypeEnum.ReceiveOverpayment, TypeEnum.SpendOverpayment, TypeEnum.SalesInvoice, TypeEnum.PurchaseInvoice };
                        break;
                    case MatchingOptionsEnum.CreditsThenSpendOverpaymentsThenReceiveOverpayments:
                        orderPreference = new[] { TypeEnum.SalesCredit, TypeEnum.PurchaseCredit, TypeEnum.SpendOverpayment, TypeEnum.ReceiveOverpayment, TypeEnum.SalesInvoice, TypeEnum.PurchaseInvoice };
                        break;
                    case MatchingOptionsEnum.ReceiveOverpaymentsThenCreditsThenSpendOverpayments:
                        orderPreference = new[] { TypeEnum.ReceiveOverpayment, TypeEnum.SalesCredit, TypeEnum.PurchaseCredit, TypeEnum.SpendOverpayment, TypeEnum.SalesInvoice, TypeEnum.PurchaseInvoice };
                        break;
                    case MatchingOptionsEnum.ReceiveOverpaymentsThenSpendOverpaymentsThenCredits:
                        orderPreference = new[] { TypeEnum.ReceiveOverpayment, TypeEnum.SpendOverpayment, TypeEnum.SalesCredit, TypeEnum.PurchaseCredit, TypeEnum.SalesInvoice, TypeEnum.PurchaseInvoice };
                        break;
                    case MatchingOptionsEnum.SpendOverpaymentsThenCreditsThenReceiveOverpayments:
                        orderPreference = new[] { TypeEnum.SpendOverpayment, TypeEnum.SalesCredit, TypeEnum.PurchaseCredit, TypeEnum.ReceiveOverpayment, TypeEnum.SalesInvoice, TypeEnum.PurchaseInvoice };
                        break;
                    case MatchingOptionsEnum.SpendOverpaymentsThenReceiveOverpaymentsThenCredits:
                        orderPreference = new[] { TypeEnum.SpendOverpayment, TypeEnum.ReceiveOverpayment, TypeEnum.SalesCredit, TypeEnum.PurchaseCredit, TypeEnum.SalesInvoice, TypeEnum.PurchaseInvoice };
                        break;
                }

                // The sort keys are positions in orderPreference, so an item whose type the array
                // does not list sorts after every listed type.
                sortableAllocations = outstandingAllocations.OrderBy(t =>
                    {
                        var index = Array.IndexOf(orderPreference, t.Type);
                        if (index == -1)
                        {
                            return int.MaxValue;
                        }
                        return index;
                    });
            }

            // Clearing the variable does not affect sortableAllocations, which already holds its
            // own reference to the source list. The sort itself runs lazily when the grouping
            // below first enumerates it.
            outstandingAllocations = null;

            // FileMode.Create truncates any existing file, so the output starts fresh even if the
            // run then posts nothing.
            using (var fileStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
            using (_xmlWriter = XmlWriter.Create(fileStream, settings))
            {
                // The root element, named ArrayOfXeroAllocation, is written by hand so each
                // Allocation can be added as a child as soon as Xero accepts it, instead of
                // collecting them for one array serialization.
                _xmlWriter.WriteStartElement($"ArrayOfXero{typeof(Allocation).Name}");

                // GroupBy keeps the sorted order in two ways. Groups are ordered by each contact's
                // first item, and items inside a group keep their sorted order, so the chosen
                // matching order carries into the per-contact loops.
                foreach (var contactGroup in sortableAllocations.GroupBy(t => t.ContactId))
                {
                    //Has the user cancelled the run?
                    if (LastResult == ResultCode.Cancelled)
                    {
                        break;
                    }

                    // FirstOrDefault always finds an item here because GroupBy never yields an
                    // empty group.
                    log.Debug($"Processing allocations for contact '{contactGroup.FirstOrDefault().ContactName}' with Id '{contactGroup.Key}'");

                    var skipContact = false;
                    // Both skip checks run for the same contact, and either one leaves all of that
                    // contact's items unallocated.
                    if (unallocatedCreditContactIds != null && unallocatedCreditContactIds.Contains(contactGroup.Key))
                    {
                        log.Debug($"Skipping contact '{contactGroup.FirstOrDefault().ContactName}' with Id '{contactGroup.Key}' as the contact has outstanding credits.");
                        skipContact = true;
                    }

                    //If the user has requested to skip zero balance accounts and the balance for the contact is not 0 then skip
                    if (zeroBalanceContactIds != null && zeroBalanceContactIds.Contains(contactGroup.Key))
                    {
                        log.Debug($"Skipping contact '{contactGroup.FirstOrDefault().ContactName}' with Id '{contactGroup.Key}' as the contact's balance is not 0.");
                        skipContact = true;
                    }

                    if (!skipContact)
                    {
                        // These are deferred queries over the group, re-evaluated each time they
                        // are enumerated, so later passes see amounts reduced by earlier
                        // allocations. With && binding tighter than ||, receivables take IsDebit
                        // items as the invoice side and the rest as credits; payables do the
                        // reverse.
                        var contactDebitAllocations = contactGroup.Where(t => IsDebit(t.Type) && AccountType == AccountTypeEnum.AccountsReceivable || !IsDebit(t.Type) && AccountType == AccountTypeEnum.AccountsPayable);
                        var contactCreditAllocations = contactGroup.Where(t => !IsDebit(t.Type) && AccountType == AccountTypeEnum.AccountsReceivable || IsDebit(t.Type) && AccountType == AccountTypeEnum.AccountsPayable);

                        // Count enumerates the query again and only feeds these messages. An empty
                        // side simply makes the loops below do nothing.
                        if (contactCreditAllocations.Count() == 0)
                        {
                            log.Debug("There are no outstanding credits to allocate for the contact");
                        }

                        if (contactDebitAllocations.Count() == 0)
                        {
                            log.Debug("There are no outstanding debits to allocate for the contact");
                        }

                        foreach (var outstandingAllocationCredit in contactCreditAllocations)
                        {
                            //Has the user cancelled the run?
                            if (LastResult == ResultCode.Cancelled)
                            {
                                break;
                            }

                            // A local running balance for this credit, kept in step with the
                            // item's AmountOutstanding after each success. The MatchAmounts and
                            // partial-allocation checks compare against this value.
                            var credit = outstandingAllocationCredit.AmountOutstanding;
                            // The AmountOutstanding filter runs again for each credit, so invoices
                            // fully settled by an earlier credit drop out before they are reached.
                            foreach (var outstandingAllocationDebit in contactDebitAllocations.Where(t => t.AmountOutstanding > 0))
                            {
                                var creditReference = outstandingAllocationCredit.DisplayName;
                                var debitReference = outstandingAllocationDebit.DisplayName;

                                // A failure for one pair is logged and counted. The loop then
                                // moves on to the next invoice with the credit's balance
                                // unchanged.
                                try
                                {
                                    decimal allocationAmount = 0;

                                    //Can't allocate a ReceiveOverpayment against a SpendOverpayment
                                    if (outstandingAllocationCredit.Type == TypeEnum.ReceiveOverpayment && outstandingAllocationDebit.Type == TypeEnum.SpendOverpayment ||
                                        outstandingAllocationCredit.Type == TypeEnum.SpendOverpayment && outstandingAllocationDebit.Type == TypeEnum.ReceiveOverpayment)
                                    {
                                        log.Debug("Skipping allocation between CR " + outstandingAllocationCredit.DisplayName + " and DR " + outstandingAllocationDebit.DisplayName + " as it is not valid to allocate a ReceiveOverpayment against a SpendOverpayment in Xero.");
                                        continue;
                                    }

                                    //If the option is set to match amounts, check they are equal
                                    if (MatchAmounts && credit != outstandingAllocationDebit.AmountOutstanding)
                                    {
                                        log.Debug($"Skipping allocation between CR {outstandingAllocationCredit.DisplayName} and DR {outstandingAllocationDebit.DisplayName} as the task is set to match on amounts but the CR amount outstanding {credit} and the DR amount outstanding {outstandingAllocationDebit.AmountOutstanding} are not equal.");
                                        continue;
                                    }

                                    //Can't allocate the credit amount if it exceeds the debit amount and the option is not to allow partial allocations
                                    if (!AllowPartialAllocations && credit > outstandingAllocationDebit.AmountOutstanding)
                                    {
                                        log.Debug($"Skipping allocation between CR {outstandingAllocationCredit.DisplayName} and DR {outstandingAllocationDebit.DisplayName} as the task is not set to allow partial allocations, but the CR amount {credit} exceeds the DR amount {outstandingAllocationDebit.AmountOutstanding}.");
                                        continue;
                                    }

                                    // The applied amount is the smaller of the two balances. For
                                    // example, a credit of 150 against an invoice with 100
                                    // outstanding applies 100 and leaves 50 for the next invoice.
                                    // A credit of 80 against the same invoice applies 80 and
                                    // leaves the invoice at 20.
                                    if (credit > outstandingAllocationDebit.AmountOutstanding)
                                    {
                                        allocationAmount = outstandingAllocationDebit.AmountOutstanding;
                                    }
                                    else
                                    {
                                        allocationAmount = credit;
                                    }

                                    // Nothing is posted when the credit's balance is zero or
                                    // below, which the overpayment filter does not rule out. The
                                    // check further down then ends this credit's loop.
                                    if (allocationAmount > 0)
                                    {
                                        // The contact is taken from the credit side. Both sides
                                        // share it because the items were grouped by ContactId.
                                        var allocation = new Allocation {ContactId = outstandingAllocationCredit.ContactId, ContactName = outstandingAllocationCredit.ContactName, Amount = allocationAmount};
                                        // Which parts get set decides the call made in
                                        // PerformAllocation: a credit note with an invoice, or an
                                        // overpayment with an invoice.
                                        if (outstandingAllocationCredit.Type == TypeEnum.PurchaseCredit || outstandingAllocationCredit.Type == TypeEnum.SalesCredit)
                                        {
                                            allocation.CreditNote = new CreditNoteAllocation() {Total = outstandingAllocationCredit.Amount, Id = outstandingAllocationCredit.Id, Number = outstandingAllocationCredit.Number, Type = outstandingAllocationCredit.Type == TypeEnum.SalesCredit ? CreditNoteType.AccountsReceivable : CreditNoteType.AccountsPayable};
                                        }

                                        if (outstandingAllocationDebit.Type == TypeEnum.PurchaseInvoice || outstandingAllocationDebit.Type == TypeEnum.SalesInvoice)
                                        {
                                            allocation.Invoice = new InvoiceAllocation() {Total = outstandingAllocationDebit.Amount, Id = outstandingAllocationDebit.Id, Number = outstandingAllocationDebit.Number, Type = outstandingAllocationDebit.Type == TypeEnum.SalesInvoice ? InvoiceType.AccountsReceivable : InvoiceType.AccountsPayable};
                                        }

                                        if (outstandingAllocationCredit.Type == TypeEnum.SpendOverpayment || outstandingAllocationCredit.Type == TypeEnum.ReceiveOverpayment)
                                        {
                                            allocation.Overpayment = new OverpaymentAllocation() {Total = outstandingAllocationCredit.Amount, Id = outstandingAllocationCredit.Id, Type = outstandingAllocationCredit.Type == TypeEnum.SpendOverpayment ? OverpaymentType.SpendOverpayment : OverpaymentType.ReceiveOverpayment };
                                        }

                                        // An overpayment on the invoice side would replace any
                                        // Overpayment set from the credit side. With the data
                                        // loaded above, though, the invoice side holds only
                                        // invoices.
                                        if (outstandingAllocationDebit.Type == TypeEnum.SpendOverpayment || outstandingAllocationDebit.Type == TypeEnum.ReceiveOverpayment)
                                        {
                                            allocation.Overpayment = new OverpaymentAllocation() { Total = outstandingAllocationDebit.Amount, Id = outstandingAllocationDebit.Id, Type = outstandingAllocationDebit.Type == TypeEnum.SpendOverpayment ? OverpaymentType.SpendOverpayment : OverpaymentType.ReceiveOverpayment };
                                        }

                                        //Perform the allocation

                                        CoreData validationResult = null;

                                        // Posts to Xero. This may block for several minutes while
                                        // PerformAllocation waits out throttling.
                                        validationResult = PerformAllocation(allocation);

                                        // Only an accepted result is written to the file and
                                        // subtracted from both balances. The XML therefore lists
                                        // the allocations Xero accepted, in the order they were
                                        // posted.
                                        if (validationResult != null && validationResult.ValidationStatus != ValidationStatus.Error)
                                        {
                                            _xmlSerializer.Serialize(_xmlWriter, allocation);
                                            OutCount++;
                                            credit -= allocationAmount;
                                            // These updates change the shared items, so the
                                            // deferred queries see them when later credits for the
                                            // same contact are processed.
                                            outstandingAllocationCredit.AmountOutstanding -= allocationAmount;
                                            outstandingAllocationDebit.AmountOutstanding -= allocationAmount;
                                            log.Debug($"CR {creditReference} has {credit} remaining.");
                                            log.Debug($"DR {debitReference} has {outstandingAllocationDebit.AmountOutstanding} remaining.");
                                        }
                                        else
                                        {
                                            // A null result means PerformAllocation found neither
                                            // a credit-note nor an overpayment pairing. Both
                                            // throws here are caught by the handlers below, logged
                                            // and counted.
                                            if (validationResult == null)
                                            {
                                                throw new QuaberiaException("Failed to identify the appropriate type of allocation");
                                            }

                                            throw new QuaberiaException(string.Join(", ", validationResult.Errors.Select(t => t.Message)));
                                        }
                                    }

                                    // Stops walking invoices once this credit is used up, and the
                                    // outer loop moves to the next credit.
                                    if (credit <= 0)
                                    {
                                        break;
                                    }
                                }
                                catch (ValidationException ex)
                                {
                                    // ValidationException carries one message per error, and they
                                    // are joined into a single log line.
                                    var message = string.Join(", ", ex.ValidationErrors.Select(t => t.Message));
                                    log.Error($"An error occurred while attempting to allocate CR {creditReference} against DR {debitReference}: {message}", ex);
                                    ErrorCount++;
                                }
                                catch (XeroApiException ex)
                                {
                                    // Other API failures are logged with their code and are not
                                    // retried, unlike throttling, which PerformAllocation handles.
                                    log.Error($"A {ex.Code} error occurred while attempting to allocate CR {creditReference} against DR {debitReference}", ex);
                                    ErrorCount++;
                                }
                                catch (Exception ex)
                                {
                                    log.Error($"An error occurred while attempting to allocate CR {creditReference} against DR {debitReference}", ex);
                                    ErrorCount++;
                                }
                            }
                        }
                    }
                }

                // Also reached after a cancellation breaks out of the loops, so the root element
                // is closed around whatever was written so far.
                _xmlWriter.WriteEndElement();
            }

            // A cancelled run keeps its Cancelled result. Otherwise at least one accepted
            // allocation is needed for Success, and a run with only errors ends as
            // NoRecordsProcessed.
            if (LastResult != ResultCode.Cancelled)
            {
                LastResult = OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
            }

            result.Type = QuaberiaObjectType.StaticValue;
            // The caller receives the output path so it can pass the file to later steps.
            result.Value = outputFile;

            return result;
        }

        /// <summary>
        /// Optional attempt variable so that the recusive function doesn't go into an infinite loop
        /// </summary>
        private CoreData PerformAllocation(Allocation allocation, int attempt = 1)
        {
            // Tries the credit-note pairing first, then the overpayment pairing, and any other
            // combination falls through to return null. Each request carries only the two Ids and
            // the applied amount.
            try
            {
                if (allocation.CreditNote != null && allocation.Invoice != null)
                {
                    var creditNoteAllocation = new XeroCreditNoteAllocation
                    {
                        AppliedAmount = allocation.Amount,
                        CreditNote = new CreditNote
                        {
                            Id = allocation.CreditNote.Id
                        },
                        Invoice = new Invoice
                        {
                            Id = allocation.Invoice.Id
                        }
                    };

                    // The returned object carries the API's validation status, which the caller
                    // checks before recording the allocation.
                    return XeroApi.Allocations.Add(creditNoteAllocation);
                }

                if (allocation.Overpayment != null && allocation.Invoice != null)
                {
                    var overpaymentAllocation = new XeroOverpaymentAllocation
                    {
                        AppliedAmount = allocation.Amount,
                        Overpayment = new Overpayment
                        {
                            Id = allocation.Overpayment.Id
                        },
                        Invoice = new Invoice
                        {
                            Id = allocation.Invoice.Id
                        }
                    };

                    return XeroApi.Allocations.Add(overpaymentAllocation);
                }
            }
            catch (RateExceededException)
            {
                // attempt counts the calls made, so at most five calls happen. The first four
                // throttled responses each wait 60 seconds before a retry, and the fifth is
                // rethrown to the caller's handlers.
                if (attempt < 5)
                {
                    _log.Debug("The request was throttled by the Xero API. Waiting 60 seconds before retrying.");
                    // Blocks the task thread for the full minute. Cancellation is not checked
                    // during the wait.
                    Thread.Sleep(60000);
                    attempt = attempt + 1;
                    return PerformAllocation(allocation, attempt);
                }
                else
                {
                    throw;
                }
            }

            // Reached when the allocation holds no Invoice, or has neither a CreditNote nor an
            // Overpayment alongside it.
            return null;
        }

        /// <summary>
        /// Appends the optional date bounds to the caller's filter and fetches every matching
        /// record through XeroApiHelper.GetData, reporting to the parent's progress. Strings are
        /// immutable, so each call builds its own filter and the caller's text is unchanged.
        /// </summary>
        private IEnumerable<TXero> GetOutstanding<IEndpoint, TEndpoint, TXero, TResponse>(ILog log, Func<IXeroReadEndpoint<TEndpoint, TXero, TResponse>> createEndpoint, string filter, bool? workingDateFromSpecified, DateTime workingDateFromDt, bool? workingDateToSpecified, DateTime workingDateToDt) where TEndpoint : XeroReadEndpoint<TEndpoint, TXero, TResponse>, IEndpoint where TResponse : IXeroResponse<TXero>, new() where IEndpoint : IXeroReadEndpoint<TEndpoint, TXero, TResponse>
        {
            // The bool? flags come from ParseDateTimeProperty. Only true adds a condition; null,
            // meaning no date was entered, leaves the filter as given.
            if (workingDateFromSpecified != null && workingDateFromSpecified.Value)
            {
                filter += $" AND Date > {XeroApiHelper.GetDateFilter(workingDateFromDt)}";
            }

            if (workingDateToSpecified != null && workingDateToSpecified.Value)
            {
                filter += $" AND Date < {XeroApiHelper.GetDateFilter(workingDateToDt)}";
            }

            return XeroApiHelper.GetData<IEndpoint, TEndpoint, TXero, TResponse>(Parent.Progress, log, createEndpoint, filter);
        }

        /// <summary>
        /// Returns one of three states: null when the property is missing or has no value, true
        /// when its evaluated string parses, and false otherwise. dateTime stays MinValue unless
        /// parsing succeeds.
        /// </summary>
        private bool? ParseDateTimeProperty(ILog log, QuaberiaObject dateTimeQuaberiaObject, string dateTimePropertyName, out DateTime dateTime)
        {
            bool? response = null;

            dateTime = DateTime.MinValue;

            if (dateTimeQuaberiaObject != null && dateTimeQuaberiaObject.HasValue)
            {
                var evaluatedDateValue = (string) dateTimeQuaberiaObject;
                // Logs both the raw Value and the string the cast evaluates it to, so a computed
                // date can be traced when parsing fails.
                log.Debug($"The '{dateTimePropertyName}' value specified in the task was '{dateTimeQuaberiaObject.Value}', with a calculated value of '{evaluatedDateValue}'");

                // DateTime.TryParse uses the current culture, so the same text can parse
                // differently, or fail, on machines with different regional settings.
                if (DateTime.TryParse(evaluatedDateValue, out dateTime))
                {
                    response = true;
                }
                else
                {
                    response = false;
                }
            }

            return response;
        }
    }
}
