/*
 * Converts invoice data between the service-proxy types in DorteRen.InvoiceApiService and the
 * local model types of the same names, copying each property by hand. GetLocalInvoice handles the
 * inbound direction: it copies the invoice's scalar fields and then passes the nested companies,
 * contact, addresses and each detail list to the matching GetLocal method, and those methods go on
 * into addresses, communication items and street lines. The GetApi methods go the other way for
 * companies, addresses, contacts, communication items and expense, product and time details, and
 * each one builds and fills a new proxy object. Every method returns null for null input. Nested
 * objects and collections are assigned only when the source has them, so a null list and an empty
 * list both leave the target property unassigned. Enum-typed fields cross between the two type
 * families by name through GetEnumValue, not by numeric value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorteRen
{
    internal partial class MappingHelper
    {
        #region Methods

        #region Invoice

        /// <summary>
        /// Builds a new local Invoice from a proxy Invoice by plain property assignment plus
        /// recursive conversion of every nested object and detail list. Reference-typed scalar
        /// values such as strings end up shared between the two objects, but no proxy object, list
        /// or address instance is reused in the local graph.
        /// </summary>
        internal Invoice GetLocalInvoice(DorteRen.InvoiceApiService.Invoice invoice)
        {
            // Null in gives null out, so a caller converting an absent invoice gets null back
            // instead of an exception from the first property read.
            if (invoice == null) { return null; }

            Invoice localInvoice = new Invoice();


            // Amounts, rates, dates, flags and descriptive strings are copied as they stand and
            // nothing is recomputed. InvoiceAmount, SalesTaxAmount, TaxableAmount and TaxRate
            // therefore hold whatever the service sent, and nothing here checks that they agree
            // with each other or with the detail lines.
            localInvoice.Id = invoice.Id;
            localInvoice.IsClientLocation = invoice.IsClientLocation;
            localInvoice.Taxable = invoice.Taxable;
            localInvoice.Email = invoice.Email;
            localInvoice.Closed = invoice.Closed;
            localInvoice.Sent = invoice.Sent;
            localInvoice.GlPosted = invoice.GlPosted;
            localInvoice.DueDate = invoice.DueDate;
            localInvoice.InvoiceDate = invoice.InvoiceDate;
            localInvoice.InvoiceType = invoice.InvoiceType;
            localInvoice.DownpaymentAmount = invoice.DownpaymentAmount;
            localInvoice.InvoiceAmount = invoice.InvoiceAmount;
            localInvoice.ProjectBillingAmount = invoice.ProjectBillingAmount;
            localInvoice.ProjectBillingRate = invoice.ProjectBillingRate;
            localInvoice.SalesTaxAmount = invoice.SalesTaxAmount;
            localInvoice.TaxableAmount = invoice.TaxableAmount;
            localInvoice.TaxRate = invoice.TaxRate;
            localInvoice.TicketBillingAmount = invoice.TicketBillingAmount;
            localInvoice.DueDays = invoice.DueDays;
            localInvoice.AgreementName = invoice.AgreementName;
            localInvoice.AgreementType = invoice.AgreementType;
            localInvoice.BillingDelivery = invoice.BillingDelivery;
            localInvoice.BillingMethod = invoice.BillingMethod;
            localInvoice.BillingTerms = invoice.BillingTerms;
            localInvoice.BillingTermsXref = invoice.BillingTermsXref;
            localInvoice.BusinessUnit = invoice.BusinessUnit;
            localInvoice.CurrencyName = invoice.CurrencyName;
            localInvoice.CurrencySymbol = invoice.CurrencySymbol;
            localInvoice.GlBatchId = invoice.GlBatchId;
            localInvoice.TopComment = invoice.TopComment;
            localInvoice.BottomComment = invoice.BottomComment;
            localInvoice.InvoiceNumber = invoice.InvoiceNumber;
            localInvoice.Location = invoice.Location;
            localInvoice.PoNumber = invoice.PoNumber;
            localInvoice.ProjectName = invoice.ProjectName;
            localInvoice.ProjectNumber = invoice.ProjectNumber;
            localInvoice.PhaseName = invoice.PhaseName;
            localInvoice.RoutedMemberIdentifier = invoice.RoutedMemberIdentifier;
            localInvoice.RoutedMemberName = invoice.RoutedMemberName;
            localInvoice.RemitName = invoice.RemitName;
            localInvoice.RemitPhone = invoice.RemitPhone;
            localInvoice.SalesRepIdentifier = invoice.SalesRepIdentifier;
            localInvoice.Status = invoice.Status;
            localInvoice.TaxCodeDescription = invoice.TaxCodeDescription;
            localInvoice.TaxCode = invoice.TaxCode;
            localInvoice.Territory = invoice.Territory;
            localInvoice.TicketNumber = invoice.TicketNumber;
            localInvoice.TicketResolution = invoice.TicketResolution;
            localInvoice.TicketSummary = invoice.TicketSummary;

            // Each related record goes through its own converter and becomes a new local object.
            // If Company and BillToCompany are the same proxy instance, the local invoice still
            // gets two separate Company objects, so a change to one does not show in the other.
            // When a source is null the property is left as the new Invoice holds it rather than
            // assigned.
            if (invoice.Company != null) { localInvoice.Company = this.GetLocalCompany(invoice.Company); }
            if (invoice.BillToCompany != null) { localInvoice.BillToCompany = this.GetLocalCompany(invoice.BillToCompany); }
            if (invoice.Contact != null) { localInvoice.Contact = this.GetLocalContact(invoice.Contact); }
            if (invoice.BillingAddress != null) { localInvoice.BillingAddress = this.GetLocalAddress(invoice.BillingAddress); }
            if (invoice.RemitAddress != null) { localInvoice.RemitAddress = this.GetLocalAddress(invoice.RemitAddress); }
            
            // All five detail lists follow one rule: a null or empty source list leaves the local
            // list unassigned, so callers must test for null, not only for Count == 0. For
            // example, three proxy expense details become a new list of three converted items in
            // the same order, while zero details leave ExpenseDetails unset.
            if (invoice.ExpenseDetails != null && invoice.ExpenseDetails.Count > 0)
            {
                localInvoice.ExpenseDetails = new List<ExpenseDetail>();
                // GetLocalExpenseDetail returns null for a null element, so a null entry in the
                // proxy list becomes a null entry at the same position. The converted list keeps
                // the source count.
                foreach (var i in invoice.ExpenseDetails) { localInvoice.ExpenseDetails.Add(this.GetLocalExpenseDetail(i)); }
            }
            
            // Product details go through GetLocalProductDetail, which also copies each detail's
            // serial numbers into a list of its own.
            if (invoice.ProductDetails != null && invoice.ProductDetails.Count > 0) {
                localInvoice.ProductDetails = new List<ProductDetail>();
                foreach (var i in invoice.ProductDetails) { localInvoice.ProductDetails.Add(this.GetLocalProductDetail(i)); }
            }
            
            // Time details are converted one by one through GetLocalTimeDetail, with the same
            // null-or-empty rule as the other lists.
            if (invoice.TimeDetails != null && invoice.TimeDetails.Count > 0)
            {
                localInvoice.TimeDetails = new List<TimeDetail>();
                foreach (var i in invoice.TimeDetails) { localInvoice.TimeDetails.Add(this.GetLocalTimeDetail(i)); }
            }

            // Sales tax details are converted through GetLocalSalesTaxDetail. The invoice-level
            // SalesTaxAmount copied above is not checked against these lines.
            if (invoice.SalesTaxDetails != null && invoice.SalesTaxDetails.Count > 0) {
                localInvoice.SalesTaxDetails = new List<SalesTaxDetail>();
                foreach (var i in invoice.SalesTaxDetails) { localInvoice.SalesTaxDetails.Add(this.GetLocalSalesTaxDetail(i)); }
            }
            
            // Agreement details are converted last among the lists, through
            // GetLocalAgreementDetail.
            if (invoice.AgreementDetails != null && invoice.AgreementDetails.Count > 0)
            {
                localInvoice.AgreementDetails = new List<AgreementDetail>();
                foreach (var i in invoice.AgreementDetails) { localInvoice.AgreementDetails.Add(this.GetLocalAgreementDetail(i)); }
            }

            // Payment fields are assigned after the lists. The order has no effect, because each
            // assignment reads only from the source invoice.
            localInvoice.PaidDate = invoice.PaidDate;
            localInvoice.PaidAmount = invoice.PaidAmount;

            // Audit and processing fields are carried over as they stand, so the local copy
            // reports the service's last-update and processing state, not the time of this
            // conversion.
            localInvoice.LastUpdated = invoice.LastUpdated;
            localInvoice.UpdatedBy = invoice.UpdatedBy;
            localInvoice.ProcessingFlag = invoice.ProcessingFlag;
            localInvoice.ProcessingDate = invoice.ProcessingDate;
            localInvoice.SalesRepFullName = invoice.SalesRepFullName;

            // The returned graph is fully built. Nothing in it points back at the proxy invoice's
            // nested objects or collections.
            return localInvoice;
        }

        #endregion

        #region Company

        /// <summary>
        /// Builds a new proxy Company from a local one and returns null for null input. It copies
        /// the same field set as GetLocalCompany, so a round trip keeps these fields. The one
        /// change is that an empty Addresses list comes back unassigned instead of empty.
        /// </summary>
        internal DorteRen.InvoiceApiService.Company GetApiCompany(Company company, DorteRen.InvoiceApiService.Company api2Company)
        {
            if (company == null) { return null; }

            // The result is always a freshly created proxy instance, filled field by field below.
            DorteRen.InvoiceApiService.Company apiCompany = new DorteRen.InvoiceApiService.Company();

            apiCompany.Id = company.Id;
            apiCompany.CompanyName = company.CompanyName;
            apiCompany.CompanyIdentifier = company.CompanyIdentifier;

            // DefaultAddress and each entry of Addresses are converted by separate calls. Even
            // when the local default address is the same object as one of the list entries, the
            // proxy company gets two distinct CompanyAddress copies.
            if (company.DefaultAddress != null) { apiCompany.DefaultAddress = this.GetApiCompanyAddress(company.DefaultAddress, new DorteRen.InvoiceApiService.CompanyAddress()); }
            if (company.Addresses != null && company.Addresses.Count > 0)
            {
                apiCompany.Addresses = new List<DorteRen.InvoiceApiService.CompanyAddress>();
                // Entries are converted in order, one GetApiCompanyAddress call each. A null entry
                // comes back from that method as null and keeps its position in the new list.
                foreach (var i in company.Addresses) { apiCompany.Addresses.Add(this.GetApiCompanyAddress(i, new DorteRen.InvoiceApiService.CompanyAddress())); }
            }

            // The remaining contact, classification and status fields are copied unchanged.
            // DefaultContactId and DefaultBillingContactId are ids only; the contacts themselves
            // are not looked up or converted here.
            apiCompany.PhoneNumber = company.PhoneNumber;
            apiCompany.FaxNumber = company.FaxNumber;
            apiCompany.WebSite = company.WebSite;
            apiCompany.Territory = company.Territory;
            apiCompany.Market = company.Market;
            apiCompany.Type = company.Type;
            apiCompany.Status = company.Status;
            apiCompany.AccountNumber = company.AccountNumber;
            apiCompany.DefaultContactId = company.DefaultContactId;
            apiCompany.DefaultBillingContactId = company.DefaultBillingContactId;
            apiCompany.LastUpdated = company.LastUpdated;

            return apiCompany;
        }

        /// <summary>
        /// Inverse of GetApiCompany. GetLocalInvoice calls it for both Company and BillToCompany,
        /// and it builds a new local Company and its address objects from the proxy one.
        /// </summary>
        internal Company GetLocalCompany(DorteRen.InvoiceApiService.Company company)
        {
            if (company == null) { return null; }

            Company localCompany = new Company();

            localCompany.Id = company.Id;
            localCompany.CompanyName = company.CompanyName;
            localCompany.CompanyIdentifier = company.CompanyIdentifier;

            // Same rule as the outbound direction: the default address and the list entries become
            // independent local objects, and a null or empty Addresses list leaves the local list
            // unassigned.
            if (company.DefaultAddress != null) { localCompany.DefaultAddress = this.GetLocalCompanyAddress(company.DefaultAddress); }
            if (company.Addresses != null && company.Addresses.Count > 0)
            {
                localCompany.Addresses = new List<CompanyAddress>();
                foreach (var i in company.Addresses) { localCompany.Addresses.Add(this.GetLocalCompanyAddress(i)); }
            }

            localCompany.PhoneNumber = company.PhoneNumber;
            localCompany.FaxNumber = company.FaxNumber;
            localCompany.WebSite = company.WebSite;
            localCompany.Territory = company.Territory;
            localCompany.Market = company.Market;
            localCompany.Type = company.Type;
            localCompany.Status = company.Status;
            localCompany.AccountNumber = company.AccountNumber;
            localCompany.DefaultContactId = company.DefaultContactId;
            localCompany.DefaultBillingContactId = company.DefaultBillingContactId;
            localCompany.LastUpdated = company.LastUpdated;

            return localCompany;
        }

        /// <summary>
        /// Builds a new proxy CompanyAddress carrying the Id, default and inactive flags, owning
        /// CompanyId, site name, street lines and the city, state, zip and country fields. Null
        /// input gives null.
        /// </summary>
        internal DorteRen.InvoiceApiService.CompanyAddress GetApiCompanyAddress(CompanyAddress companyAddress, DorteRen.InvoiceApiService.CompanyAddress api2CompanyAddress)
        {
            if (companyAddress == null) { return null; }

            DorteRen.InvoiceApiService.CompanyAddress apiCompanyAddress = new DorteRen.InvoiceApiService.CompanyAddress();
            apiCompanyAddress.Id = companyAddress.Id;
            apiCompanyAddress.DefaultFlag = companyAddress.DefaultFlag;
            apiCompanyAddress.CompanyId = companyAddress.CompanyId;
            apiCompanyAddress.SiteName = companyAddress.SiteName;
            apiCompanyAddress.InactiveFlag = companyAddress.InactiveFlag;
            
            // The proxy side holds street lines in ArrayOfString, so the lines are added one at a
            // time into a new collection instead of assigning the local list. Later edits to the
            // local list therefore do not change the proxy. Two local lines become an
            // ArrayOfString holding the same two strings in the same order; zero lines leave
            // StreetLines unassigned.
            if (companyAddress.StreetLines != null && companyAddress.StreetLines.Count > 0) {
                apiCompanyAddress.StreetLines = new InvoiceApiService.ArrayOfString();
                foreach (var i in companyAddress.StreetLines) { apiCompanyAddress.StreetLines.Add(i); }
            }
            
            apiCompanyAddress.City = companyAddress.City;
            apiCompanyAddress.State = companyAddress.State;
            apiCompanyAddress.Zip = companyAddress.Zip;
            apiCompanyAddress.Country = companyAddress.Country;

            return apiCompanyAddress;
        }

        /// <summary>
        /// Inverse of GetApiCompanyAddress. It is used for a company's DefaultAddress and for each
        /// entry of its Addresses list.
        /// </summary>
        internal CompanyAddress GetLocalCompanyAddress(DorteRen.InvoiceApiService.CompanyAddress companyAddress)
        {
            if (companyAddress == null) { return null; }

            CompanyAddress localCompanyAddress = new CompanyAddress();
            localCompanyAddress.Id = companyAddress.Id;
            localCompanyAddress.DefaultFlag = companyAddress.DefaultFlag;
            localCompanyAddress.CompanyId = companyAddress.CompanyId;
            localCompanyAddress.SiteName = companyAddress.SiteName;
            localCompanyAddress.InactiveFlag = companyAddress.InactiveFlag;

            // The lines are copied into a new List<string>, so the local address does not share
            // the proxy's collection, only the string values.
            if (companyAddress.StreetLines != null && companyAddress.StreetLines.Count > 0)
            {
                localCompanyAddress.StreetLines = new List<string>();
                foreach (var i in companyAddress.StreetLines) { localCompanyAddress.StreetLines.Add(i); }
            }

            localCompanyAddress.City = companyAddress.City;
            localCompanyAddress.State = companyAddress.State;
            localCompanyAddress.Zip = companyAddress.Zip;
            localCompanyAddress.Country = companyAddress.Country;

            return localCompanyAddress;
        }

        /// <summary>
        /// Builds a new proxy Address. Unlike CompanyAddress, it carries only street lines, city,
        /// state, zip and country: there is no Id, flag or owner field to copy.
        /// </summary>
        internal DorteRen.InvoiceApiService.Address GetApiAddress(Address address, DorteRen.InvoiceApiService.Address api2Address)
        {
            if (address == null) { return null; }

            DorteRen.InvoiceApiService.Address apiAddress = new DorteRen.InvoiceApiService.Address();

            // As with company addresses, a null or empty line list leaves the proxy's StreetLines
            // unassigned, and a non-empty one is copied into a new ArrayOfString in order.
            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                apiAddress.StreetLines = new InvoiceApiService.ArrayOfString();
                foreach (var i in address.StreetLines) { apiAddress.StreetLines.Add(i); }
            }

            apiAddress.City = address.City;
            apiAddress.State = address.State;
            apiAddress.Zip = address.Zip;
            apiAddress.Country = address.Country;

            return apiAddress;
        }

        /// <summary>
        /// Inverse of GetApiAddress. GetLocalInvoice uses it for the billing and remit addresses,
        /// and GetLocalContact uses it for a contact's personal address.
        /// </summary>
        internal Address GetLocalAddress(DorteRen.InvoiceApiService.Address address)
        {
            if (address == null) { return null; }

            Address localAddress = new Address();

            if (address.StreetLines != null && address.StreetLines.Count > 0)
            {
                localAddress.StreetLines = new List<string>();
                foreach (var i in address.StreetLines) { localAddress.StreetLines.Add(i); }
            }

            localAddress.City = address.City;
            localAddress.State = address.State;
            localAddress.Zip = address.Zip;
            localAddress.Country = address.Country;

            return localAddress;
        }

        #endregion

        #region Contact

        /// <summary>
        /// Builds a new proxy Contact. It copies the identity, relationship, phone and fax, portal
        /// and audit fields directly, converts Gender by name, and passes the personal address,
        /// company address info and the three communication lists to their own converters. Null
        /// input gives null.
        /// </summary>
        internal DorteRen.InvoiceApiService.Contact GetApiContact(Contact contact, DorteRen.InvoiceApiService.Contact api2Contact)
        {
            if (contact == null) { return null; }

            DorteRen.InvoiceApiService.Contact apiContact = new DorteRen.InvoiceApiService.Contact();
            
            apiContact.Id = contact.Id;
            apiContact.FirstName = contact.FirstName;
            apiContact.LastName = contact.LastName;
            apiContact.Email = contact.Email;
            apiContact.CompanyIdentifier = contact.CompanyIdentifier;
            apiContact.Inactive = contact.Inactive;
            apiContact.SID = contact.SID;
            apiContact.ManagerId = contact.ManagerId;
            apiContact.AssistantId = contact.AssistantId;
            apiContact.Relationship = contact.Relationship;
            apiContact.Type = contact.Type;
            apiContact.Phone = contact.Phone;
            apiContact.PhoneExt = contact.PhoneExt;
            apiContact.Fax = contact.Fax;
            apiContact.FaxExt = contact.FaxExt;
            apiContact.Title = contact.Title;
            apiContact.School = contact.School;
            apiContact.NickName = contact.NickName;
            apiContact.Married = contact.Married;
            apiContact.Children = contact.Children;
            apiContact.SignificantOther = contact.SignificantOther;
            apiContact.PortalPassword = contact.PortalPassword;
            apiContact.PortalSecurityLevel = contact.PortalSecurityLevel;
            apiContact.DisablePortalLogin = contact.DisablePortalLogin;
            apiContact.UnsubscribeFlag = contact.UnsubscribeFlag;
            apiContact.PersonalAddressFlag = contact.PersonalAddressFlag;
            apiContact.UpdatedBy = contact.UpdatedBy;
            apiContact.LastUpdated = contact.LastUpdated;
            
            // Gender is converted only when present. Its text form, which for an enum is the
            // member name, is handed to GetEnumValue for the proxy ApiGender type. The mapping
            // therefore depends on the two enums sharing member names, not numeric values. When
            // Gender is null, the proxy's Gender is not assigned.
            if (contact.Gender != null) { apiContact.Gender = this.GetEnumValue<DorteRen.InvoiceApiService.ApiGender>(contact.Gender.ToString()); }
            // The personal address and company address info use different converters because the
            // proxy models them as different types: Address has street lines, while
            // CompanyAddressInfo has two fixed address lines.
            if (contact.PersonalAddress != null) { apiContact.PersonalAddress = this.GetApiAddress(contact.PersonalAddress, new DorteRen.InvoiceApiService.Address()); }
            if (contact.CompanyAddressInfo != null) { apiContact.CompanyAddressInfo = this.GetApiCompanyAddressInfo(contact.CompanyAddressInfo, new DorteRen.InvoiceApiService.CompanyAddressInfo()); }
            // Phones, Emails and Faxes share one element type and one converter but are handled
            // separately, so each item stays in the list it came from. Each list is assigned only
            // when the local list has at least one entry.
            if (contact.Phones != null && contact.Phones.Count > 0)
            {
                apiContact.Phones = new List<DorteRen.InvoiceApiService.ContactCommunicationItem>();
                foreach (var i in contact.Phones) { apiContact.Phones.Add(this.GetApiContactCommunicationItem(i, new DorteRen.InvoiceApiService.ContactCommunicationItem())); }
            }
            if (contact.Emails != null && contact.Emails.Count > 0)
            {
                apiContact.Emails = new List<DorteRen.InvoiceApiService.ContactCommunicationItem>();
                foreach (var i in contact.Emails) { apiContact.Emails.Add(this.GetApiContactCommunicationItem(i, new DorteRen.InvoiceApiService.ContactCommunicationItem())); }
            }
            if (contact.Faxes != null && contact.Faxes.Count > 0)
            {
                apiContact.Faxes = new List<DorteRen.InvoiceApiService.ContactCommunicationItem>();
                foreach (var i in contact.Faxes) { apiContact.Faxes.Add(this.GetApiContactCommunicationItem(i, new DorteRen.InvoiceApiService.ContactCommunicationItem())); }
            }

            // Dates and the address reference fields are copied last. AddressId and SiteName are
            // plain values, and no address is resolved from them here.
            apiContact.BirthDay = contact.BirthDay;
            apiContact.Anniversary = contact.Anniversary;
            apiContact.AddressId = contact.AddressId;
            apiContact.SiteName = contact.SiteName;

            return apiContact;
        }

        /// <summary>
        /// Inverse of GetApiContact. GetLocalInvoice uses it to turn the invoice's contact into a
        /// local Contact with its own address and communication objects.
        /// </summary>
        internal Contact GetLocalContact(DorteRen.InvoiceApiService.Contact contact)
        {
            if (contact == null) { return null; }

            Contact localContact = new Contact();

            localContact.Id = contact.Id;
            localContact.FirstName = contact.FirstName;
            localContact.LastName = contact.LastName;
            localContact.Email = contact.Email;
            localContact.CompanyIdentifier = contact.CompanyIdentifier;
            localContact.Inactive = contact.Inactive;
            localContact.SID = contact.SID;
            localContact.ManagerId = contact.ManagerId;
            localContact.AssistantId = contact.AssistantId;
            localContact.Relationship = contact.Relationship;
            localContact.Type = contact.Type;
            localContact.Phone = contact.Phone;
            localContact.PhoneExt = contact.PhoneExt;
            localContact.Fax = contact.Fax;
            localContact.FaxExt = contact.FaxExt;
            localContact.Title = contact.Title;
            localContact.School = contact.School;
            localContact.NickName = contact.NickName;
            localContact.Married = contact.Married;
            localContact.Children = contact.Children;
            localContact.SignificantOther = contact.SignificantOther;
            localContact.PortalPassword = contact.PortalPassword;
            localContact.PortalSecurityLevel = contact.PortalSecurityLevel;
            localContact.DisablePortalLogin = contact.DisablePortalLogin;
            localContact.UnsubscribeFlag = contact.UnsubscribeFlag;
            localContact.PersonalAddressFlag = contact.PersonalAddressFlag;
            localContact.UpdatedBy = contact.UpdatedBy;
            localContact.LastUpdated = contact.LastUpdated;
            
            // The same name-based enum conversion runs the other way, from the proxy Gender's text
            // into the local ApiGender type.
            if (contact.Gender != null) { localContact.Gender = this.GetEnumValue<ApiGender>(contact.Gender.ToString()); }
            if (contact.PersonalAddress != null) { localContact.PersonalAddress = this.GetLocalAddress(contact.PersonalAddress); }
            if (contact.CompanyAddressInfo != null) { localContact.CompanyAddressInfo = this.GetLocalCompanyAddressInfo(contact.CompanyAddressInfo); }
            // Each communication list becomes a new local list built in source order. A null or
            // empty proxy list leaves the matching local list unassigned.
            if (contact.Phones != null && contact.Phones.Count > 0)
            {
                localContact.Phones = new List<ContactCommunicationItem>();
                foreach (var i in contact.Phones) { localContact.Phones.Add(this.GetLocalContactCommunicationItem(i)); }
            }
            if (contact.Emails != null && contact.Emails.Count > 0)
            {
                localContact.Emails = new List<ContactCommunicationItem>();
                foreach (var i in contact.Emails) { localContact.Emails.Add(this.GetLocalContactCommunicationItem(i)); }
            }
            if (contact.Faxes != null && contact.Faxes.Count > 0)
            {
                localContact.Faxes = new List<ContactCommunicationItem>();
                foreach (var i in contact.Faxes) { localContact.Faxes.Add(this.GetLocalContactCommunicationItem(i)); }
            }

            localContact.BirthDay = contact.BirthDay;
            localContact.Anniversary = contact.Anniversary;
            localContact.AddressId = contact.AddressId;
            localContact.SiteName = contact.SiteName;

            return localContact;
        }

        /// <summary>
        /// Converts company address info with an object initializer. Only AddressLine1,
        /// AddressLine2, City, State, Zip and Country are carried.
        /// </summary>
        internal DorteRen.InvoiceApiService.CompanyAddressInfo GetApiCompanyAddressInfo(CompanyAddressInfo companyAddressInfo, DorteRen.InvoiceApiService.CompanyAddressInfo api2CompanyAddressInfo)
        {
            if (companyAddressInfo == null) { return null; }

            return new InvoiceApiService.CompanyAddressInfo { AddressLine1 = companyAddressInfo.AddressLine1, AddressLine2 = companyAddressInfo.AddressLine2, City = companyAddressInfo.City, State = companyAddressInfo.State, Zip = companyAddressInfo.Zip, Country = companyAddressInfo.Country };
        }

        /// <summary>
        /// Mirror of GetApiCompanyAddressInfo with the same six fields, so a round trip keeps
        /// exactly those values.
        /// </summary>
        internal CompanyAddressInfo GetLocalCompanyAddressInfo(DorteRen.InvoiceApiService.CompanyAddressInfo companyAddressInfo)
        {
            if (companyAddressInfo == null) { return null; }

            return new CompanyAddressInfo { AddressLine1 = companyAddressInfo.AddressLine1, AddressLine2 = companyAddressInfo.AddressLine2, City = companyAddressInfo.City, State = companyAddressInfo.State, Zip = companyAddressInfo.Zip, Country = companyAddressInfo.Country };
        }

        /// <summary>
        /// Builds a new proxy ContactCommunicationItem. It copies the Id, converts Type by name,
        /// and copies the type id, description, value, extension and default flag.
        /// </summary>
        internal DorteRen.InvoiceApiService.ContactCommunicationItem GetApiContactCommunicationItem(ContactCommunicationItem contactCommunicationItem, DorteRen.InvoiceApiService.ContactCommunicationItem api2ContactCommunicationItem)
        {
            if (contactCommunicationItem == null) { return null; }

            DorteRen.InvoiceApiService.ContactCommunicationItem apiContactCommunicationItem = new DorteRen.InvoiceApiService.ContactCommunicationItem();
            apiContactCommunicationItem.Id = contactCommunicationItem.Id;
            
            // Type is converted only when present, by its text form through GetEnumValue for the
            // proxy CommunicationType. Both enums must keep matching member names for an item to
            // keep its kind across the boundary.
            if(contactCommunicationItem.Type != null) { apiContactCommunicationItem.Type = this.GetEnumValue<DorteRen.InvoiceApiService.CommunicationType>(contactCommunicationItem.Type.ToString()); }
            
            // CommunicationTypeId is copied separately from Type, and nothing here checks it
            // against the converted Type.
            apiContactCommunicationItem.CommunicationTypeId = contactCommunicationItem.CommunicationTypeId;
            apiContactCommunicationItem.Description = contactCommunicationItem.Description;
            apiContactCommunicationItem.Value = contactCommunicationItem.Value;
            apiContactCommunicationItem.ValueExtension = contactCommunicationItem.ValueExtension;
            apiContactCommunicationItem.IsDefaultForType = contactCommunicationItem.IsDefaultForType;

            return apiContactCommunicationItem;
        }

        /// <summary>
        /// Inverse of GetApiContactCommunicationItem, called once for each phone, email and fax
        /// entry of a proxy contact.
        /// </summary>
        internal ContactCommunicationItem GetLocalContactCommunicationItem(DorteRen.InvoiceApiService.ContactCommunicationItem contactCommunicationItem)
        {
            if (contactCommunicationItem == null) { return null; }

            ContactCommunicationItem localContactCommunicationItem = new ContactCommunicationItem();
            localContactCommunicationItem.Id = contactCommunicationItem.Id;
            
            // The name-based conversion into the local CommunicationType. A null proxy Type leaves
            // the local Type unassigned.
            if (contactCommunicationItem.Type != null) { localContactCommunicationItem.Type = this.GetEnumValue<CommunicationType>(contactCommunicationItem.Type.ToString()); }
            
            localContactCommunicationItem.CommunicationTypeId = contactCommunicationItem.CommunicationTypeId;
            localContactCommunicationItem.Description = contactCommunicationItem.Description;
            localContactCommunicationItem.Value = contactCommunicationItem.Value;
            localContactCommunicationItem.ValueExtension = contactCommunicationItem.ValueExtension;
            localContactCommunicationItem.IsDefaultForType = contactCommunicationItem.IsDefaultForType;

            return localContactCommunicationItem;
        }

        #endregion

        #region ExpenseDetail

        /// <summary>
        /// Builds a flat proxy ExpenseDetail with one object initializer. It has no nested objects
        /// or lists, so every field is a direct copy. Amounts and odometer readings pass through
        /// unchanged, and no mileage or total is derived from them.
        /// </summary>
        internal DorteRen.InvoiceApiService.ExpenseDetail GetApiExpenseDetail(ExpenseDetail expenseDetail, DorteRen.InvoiceApiService.ExpenseDetail api2ExpenseDetail)
        {
            if (expenseDetail == null) { return null; }

            return new InvoiceApiService.ExpenseDetail { Billable = expenseDetail.Billable, Reimbursable = expenseDetail.Reimbursable, Date = expenseDetail.Date, ActualAmount = expenseDetail.ActualAmount, AgreementAmount = expenseDetail.AgreementAmount, InvoicedAmount = expenseDetail.InvoicedAmount, OdometerStart = expenseDetail.OdometerStart, OdometerEnd = expenseDetail.OdometerEnd, AgreementName = expenseDetail.AgreementName, AgreementType = expenseDetail.AgreementType, BusinessUnit = expenseDetail.BusinessUnit, ChargeTo = expenseDetail.ChargeTo, ExpenseClass = expenseDetail.ExpenseClass, ExpenseType = expenseDetail.ExpenseType, Location = expenseDetail.Location, MemberIdentifier = expenseDetail.MemberIdentifier, MemberName = expenseDetail.MemberName, Notes = expenseDetail.Notes, PaymentMethod = expenseDetail.PaymentMethod, ProjectName = expenseDetail.ProjectName, ProjectNumber = expenseDetail.ProjectNumber, PhaseName = expenseDetail.PhaseName, TicketNumber = expenseDetail.TicketNumber, TicketSummary = expenseDetail.TicketSummary };
        }

        /// <summary>
        /// Mirror of GetApiExpenseDetail with the same field list. GetLocalInvoice calls it once
        /// for each expense entry.
        /// </summary>
        internal ExpenseDetail GetLocalExpenseDetail(DorteRen.InvoiceApiService.ExpenseDetail expenseDetail)
        {
            if (expenseDetail == null) { return null; }

            return new ExpenseDetail { Billable = expenseDetail.Billable, Reimbursable = expenseDetail.Reimbursable, Date = expenseDetail.Date, ActualAmount = expenseDetail.ActualAmount, AgreementAmount = expenseDetail.AgreementAmount, InvoicedAmount = expenseDetail.InvoicedAmount, OdometerStart = expenseDetail.OdometerStart, OdometerEnd = expenseDetail.OdometerEnd, AgreementName = expenseDetail.AgreementName, AgreementType = expenseDetail.AgreementType, BusinessUnit = expenseDetail.BusinessUnit, ChargeTo = expenseDetail.ChargeTo, ExpenseClass = expenseDetail.ExpenseClass, ExpenseType = expenseDetail.ExpenseType, Location = expenseDetail.Location, MemberIdentifier = expenseDetail.MemberIdentifier, MemberName = expenseDetail.MemberName, Notes = expenseDetail.Notes, PaymentMethod = expenseDetail.PaymentMethod, ProjectName = expenseDetail.ProjectName, ProjectNumber = expenseDetail.ProjectNumber, PhaseName = expenseDetail.PhaseName, TicketNumber = expenseDetail.TicketNumber, TicketSummary = expenseDetail.TicketSummary };
        }

        #endregion

        #region ProductDetail

        /// <summary>
        /// Builds a new proxy ProductDetail. It copies the serial numbers into their own collection
        /// and then copies the flags, quantities, prices and descriptive fields.
        /// </summary>
        internal DorteRen.InvoiceApiService.ProductDetail GetApiProductDetail(ProductDetail productDetail, DorteRen.InvoiceApiService.ProductDetail api2ProductDetail)
        {
            if (productDetail == null) { return null; }

            DorteRen.InvoiceApiService.ProductDetail apiProductDetail = new DorteRen.InvoiceApiService.ProductDetail();

            // Serial numbers are copied only when the list has entries. IsSerialized is copied
            // separately below and is not checked against whether any serial numbers exist.
            if (productDetail.SerialNumbers != null && productDetail.SerialNumbers.Count > 0) {
                apiProductDetail.SerialNumbers = new InvoiceApiService.ArrayOfString();
                foreach (var i in productDetail.SerialNumbers) { apiProductDetail.SerialNumbers.Add(i); }
            }

            // Quantity, UnitPrice, UnitCost, AgreementAmount and InvoicedAmount are copied as they
            // stand. InvoicedAmount is not derived from Quantity times UnitPrice, so 2 units at 10
            // still send whatever InvoicedAmount the local detail holds.
            apiProductDetail.Billable = productDetail.Billable;
            apiProductDetail.IsSerialized = productDetail.IsSerialized;
            apiProductDetail.Taxable = productDetail.Taxable;
            apiProductDetail.Date = productDetail.Date;
            apiProductDetail.AgreementAmount = productDetail.AgreementAmount;
            apiProductDetail.InvoicedAmount = productDetail.InvoicedAmount;
            apiProductDetail.Quantity = productDetail.Quantity;
            apiProductDetail.UnitPrice = productDetail.UnitPrice;
            apiProductDetail.UnitCost = productDetail.UnitCost;
            apiProductDetail.Bin = productDetail.Bin;
            apiProductDetail.BusinessUnit = productDetail.BusinessUnit;
            apiProductDetail.Category = productDetail.Category;
            apiProductDetail.ChargeTo = productDetail.ChargeTo;
            apiProductDetail.Description = productDetail.Description;
            apiProductDetail.ItemClass = productDetail.ItemClass;
            apiProductDetail.ItemIdentifier = productDetail.ItemIdentifier;
            apiProductDetail.ItemType = productDetail.ItemType;
            apiProductDetail.Location = productDetail.Location;
            apiProductDetail.ManufacturerName = productDetail.ManufacturerName;
            apiProductDetail.ManufacturerIdentifier = productDetail.ManufacturerIdentifier;
            apiProductDetail.SubCategory = productDetail.SubCategory;
            apiProductDetail.ProjectName = productDetail.ProjectName;
            apiProductDetail.ProjectNumber = productDetail.ProjectNumber;
            apiProductDetail.PhaseName = productDetail.PhaseName;
            apiProductDetail.TicketNumber = productDetail.TicketNumber;
            apiProductDetail.TicketSummary = productDetail.TicketSummary;
            apiProductDetail.VendorName = productDetail.VendorName;
            apiProductDetail.VendorIdentifier = productDetail.VendorIdentifier;
            apiProductDetail.VendorNumber = productDetail.VendorNumber;
            apiProductDetail.Warehouse = productDetail.Warehouse;

            return apiProductDetail;
        }

        /// <summary>
        /// Inverse of GetApiProductDetail, used by GetLocalInvoice for each product entry, with the
        /// same field set.
        /// </summary>
        internal ProductDetail GetLocalProductDetail(DorteRen.InvoiceApiService.ProductDetail productDetail)
        {
            if (productDetail == null) { return null; }

            ProductDetail localProductDetail = new ProductDetail();

            // The serial numbers go into a new List<string>, so the local detail does not share
            // the proxy's collection. An empty or null proxy list leaves SerialNumbers unassigned.
            if (productDetail.SerialNumbers != null && productDetail.SerialNumbers.Count > 0)
            {
                localProductDetail.SerialNumbers = new List<string>();
                foreach (var i in productDetail.SerialNumbers) { localProductDetail.SerialNumbers.Add(i); }
            }

            localProductDetail.Billable = productDetail.Billable;
            localProductDetail.IsSerialized = productDetail.IsSerialized;
            localProductDetail.Taxable = productDetail.Taxable;
            localProductDetail.Date = productDetail.Date;
            localProductDetail.AgreementAmount = productDetail.AgreementAmount;
            localProductDetail.InvoicedAmount = productDetail.InvoicedAmount;
            localProductDetail.Quantity = productDetail.Quantity;
            localProductDetail.UnitPrice = productDetail.UnitPrice;
            localProductDetail.UnitCost = productDetail.UnitCost;
            localProductDetail.Bin = productDetail.Bin;
            localProductDetail.BusinessUnit = productDetail.BusinessUnit;
            localProductDetail.Category = productDetail.Category;
            localProductDetail.ChargeTo = productDetail.ChargeTo;
            localProductDetail.Description = productDetail.Description;
            localProductDetail.ItemClass = productDetail.ItemClass;
            localProductDetail.ItemIdentifier = productDetail.ItemIdentifier;
            localProductDetail.ItemType = productDetail.ItemType;
            localProductDetail.Location = productDetail.Location;
            localProductDetail.ManufacturerName = productDetail.ManufacturerName;
            localProductDetail.ManufacturerIdentifier = productDetail.ManufacturerIdentifier;
            localProductDetail.SubCategory = productDetail.SubCategory;
            localProductDetail.ProjectName = productDetail.ProjectName;
            localProductDetail.ProjectNumber = productDetail.ProjectNumber;
            localProductDetail.PhaseName = productDetail.PhaseName;
            localProductDetail.TicketNumber = productDetail.TicketNumber;
            localProductDetail.TicketSummary = productDetail.TicketSummary;
            localProductDetail.VendorName = productDetail.VendorName;
            localProductDetail.VendorIdentifier = productDetail.VendorIdentifier;
            localProductDetail.VendorNumber = productDetail.VendorNumber;
            localProductDetail.Warehouse = productDetail.Warehouse;

            return localProductDetail;
        }

        #endregion

        #region TimeDetail

        /// <summary>
        /// Builds a flat proxy TimeDetail with one object initializer. Hours, rates, costs,
        /// adjustments and amounts are copied as they stand. InvoicedAmount is not recomputed from
        /// InvoicedHours and HourlyRate, so 2 hours at a rate of 50 sends the stored amount, not
        /// 100. StartTime, EndTime and ActualHours are likewise not checked against each other.
        /// </summary>
        internal DorteRen.InvoiceApiService.TimeDetail GetApiTimeDetail(TimeDetail timeDetail, DorteRen.InvoiceApiService.TimeDetail api2TimeDetail)
        {
            if (timeDetail == null) { return null; }

            return new DorteRen.InvoiceApiService.TimeDetail { Billable = timeDetail.Billable, Date = timeDetail.Date, EndTime = timeDetail.EndTime, StartTime = timeDetail.StartTime, ActualHours = timeDetail.ActualHours, Adjustment = timeDetail.Adjustment, AgreementAdjustment = timeDetail.AgreementAdjustment, AgreementAmount = timeDetail.AgreementAmount, AgreementHours = timeDetail.AgreementHours, HourlyRate = timeDetail.HourlyRate, HourlyCost = timeDetail.HourlyCost, InvoicedAmount = timeDetail.InvoicedAmount, InvoicedHours = timeDetail.InvoicedHours, AgreementName = timeDetail.AgreementName, AgreementType = timeDetail.AgreementType, BusinessUnit = timeDetail.BusinessUnit, ChargeTo = timeDetail.ChargeTo, InternalNotes = timeDetail.InternalNotes, Location = timeDetail.Location, MemberIdentifier = timeDetail.MemberIdentifier, MemberName = timeDetail.MemberName, Notes = timeDetail.Notes, WorkRole = timeDetail.WorkRole, WorkType = timeDetail.WorkType, ProjectName = timeDetail.ProjectName, ProjectNumber = timeDetail.ProjectNumber, PhaseName = timeDetail.PhaseName, TicketNumber = timeDetail.TicketNumber, TicketSummary = timeDetail.TicketSummary };
        }
        #endregion

        #endregion
    }
}
