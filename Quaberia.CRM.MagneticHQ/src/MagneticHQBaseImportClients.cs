/*
 * Adapts the generic import to company contacts, writing each one to the clientsAPI company
 * resource through the v1 URL that the base import builds. Matching an input record to a server
 * record runs in two stages: first the base lookup by Id, or by ExternalId through the Truth
 * Service, then an exact search by Name. When a match is found, Update merges the input into the
 * downloaded server record and the result is sent back with POST, the same method used for new
 * records. Records with no match are posted as they are.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.CRM.MagneticHQ.Enums;
using Quaberia.CRM.MagneticHQ.Objects;
using Quaberia.CRM.MagneticHQ.Settings;

namespace Quaberia.CRM.MagneticHQ
{
    /// <summary>
    /// Import base task for Magnetic HQ clients.
    /// </summary>
    public abstract class MagneticHQBaseImportClients : MagneticHQBaseImport<ContactCompany>
    {
        /// <summary>
        /// Initialises a new instance of a <see cref="MagneticHQBaseImportClients"/>.
        /// </summary>
        /// <param name="type"> The type of data being exported.</param>
        public MagneticHQBaseImportClients(string type) : base(type) { }

        /// <summary>
        /// Determines the Magnetic HQ endpoint to use.
        /// </summary>
        /// <returns>The string value representing the endpoint.</returns>
        protected override string Endpoint()
        {
            // Together with Resource and the v1 base URL, writes go to rest/clientsAPI/company
            // with the token, and base.Exists reads the same path with an added id parameter.
            return "clientsAPI";
        }

        /// <summary>
        /// Checks if a record already exists in Magnetic HQ.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <param name="id">A nullable parameter that represents the existing record Id where possible.</param>
        /// <param name="full">The record retrieved by launchling a secondary request to Magnetic HQ.</param>
        /// <returns>True or false.</returns>
        protected override bool Exists(ContactCompany record, long? id, out ContactCompany full)
        {
            // The base lookup returns false when there is no Id and no Truth Service mapping, or
            // when the Id lookup fails with a message containing 500. Other web errors are
            // rethrown and put the record into the fail file in the calling loop.
            if (base.Exists(record, id, out full))
            {
                return true;
            }

            // Fall back to searching on Name if it has been provided.

            if (!string.IsNullOrEmpty(record.Name))
            {
                // Exact-match filter on the name field; its string form is appended to the query
                // below.
                Filter filter = new Filter()
                {
                    SearchField = "name",
                    SearchOperator = OperatorEnum.Equals,
                    SearchValue = record.Name
                };

                // The name search reads the v2 contactCompanies listing, not the clientsAPI path
                // that the import writes to.
                string url = $"https://app.magnetichq.com/Magnetic/rest/v2/clients/contactCompanies?token={MagneticHQConnection.APIToken}{string.Empty}";

                url += filter.ToString();

                // A web error here is not caught in this method, so it reaches the per-record
                // handler in the caller and the record is counted as failed.
                List<ContactCompany> response = JsonConvert.DeserializeObject<List<ContactCompany>>(MagneticHQConnection.MagneticHQClient.DownloadString(url));

                if (response != null && response.Count > 0)
                {
                    // When several companies share the name, only the first match is used. Its Id
                    // goes back through the base lookup, which downloads the complete record so
                    // that Update can merge into it.
                    return base.Exists(record, response[0].Id, out full);
                }
            }

            // Reached when Name is empty or the search gave null or an empty list. full keeps the
            // default set by the first base call, and the caller then posts the input record
            // unchanged.
            return false;
        }

        /// <summary>
        /// Retrieves the record Id.
        /// </summary>
        /// <param name="record">The current object to retrieve the record Id on.</param>
        /// <returns>A nullable long value.</returns>
        protected override long? GetId(ContactCompany record)
        {
            // Called before posting to choose the lookup path, and again on the server's reply to
            // store the returned Id in the Truth Service.
            return record.Id;
        }

        /// <summary>
        /// Determines the value to use when submitting updates to Magnetic HQ.
        /// </summary>
        /// <returns>The string value.</returns>
        protected override string UpdateMethod()
        {
            // Replaces the base PUT, so a matched record is sent with POST to the same URL as a
            // new one; in that case the body holds the merged server record rather than the input.
            return "POST";
        }

        /// <summary>
        /// Determines the Magnetic HQ resource to use.
        /// </summary>
        /// <returns>The string value representing the resource.</returns>
        protected override string Resource()
        {
            return "company";
        }

        /// <summary>
        /// Used to update a record.
        /// </summary>
        /// <param name="current">The record being processed.</param>
        /// <param name="full">The retrieved object from Magnetic HQ containing all data.</param>
        /// <returns>An updated object.</returns>
        protected override ContactCompany Update(ContactCompany current, ContactCompany full)
        {
            // full is null only if the downloaded JSON deserialized to null; null is then returned
            // unchanged.
            if (full != null)
            {
                // Every string field follows the same rule: a null or empty input value never
                // clears the server value, and a non-empty value that differs replaces it. For
                // example, an input Name of "Acme Ltd" over a server Name of "Acme" gives "Acme
                // Ltd", while an empty input Website leaves the server's Website as it was.
                if (!string.IsNullOrEmpty(current.Name) && current.Name != full.Name)
                {
                    full.Name = current.Name;
                }

                if (!string.IsNullOrEmpty(current.ContactNumber) && current.ContactNumber != full.ContactNumber)
                {
                    full.ContactNumber = current.ContactNumber;
                }

                if (!string.IsNullOrEmpty(current.ContactPerson) && current.ContactPerson != full.ContactPerson)
                {
                    full.ContactPerson = current.ContactPerson;
                }

                if (!string.IsNullOrEmpty(current.BillingName) && current.BillingName != full.BillingName)
                {
                    full.BillingName = current.BillingName;
                }

                if (!string.IsNullOrEmpty(current.EmailAddress) && current.EmailAddress != full.EmailAddress)
                {
                    full.EmailAddress = current.EmailAddress;
                }

                if (!string.IsNullOrEmpty(current.PhysicalAddress) && current.PhysicalAddress != full.PhysicalAddress)
                {
                    full.PhysicalAddress = current.PhysicalAddress;
                }

                if (!string.IsNullOrEmpty(current.PostalAddress) && current.PostalAddress != full.PostalAddress)
                {
                    full.PostalAddress = current.PostalAddress;
                }

                if (!string.IsNullOrEmpty(current.Website) && current.Website != full.Website)
                {
                    full.Website = current.Website;
                }

                if (!string.IsNullOrEmpty(current.MailDomain) && current.MailDomain != full.MailDomain)
                {
                    full.MailDomain = current.MailDomain;
                }

                if (!string.IsNullOrEmpty(current.Description) && current.Description != full.Description)
                {
                    full.Description = current.Description;
                }

                if (!string.IsNullOrEmpty(current.OtherInfo) && current.OtherInfo != full.OtherInfo)
                {
                    full.OtherInfo = current.OtherInfo;
                }

                if (!string.IsNullOrEmpty(current.ExternalReference) && current.ExternalReference != full.ExternalReference)
                {
                    full.ExternalReference = current.ExternalReference;
                }

                if (!string.IsNullOrEmpty(current.Tag) && current.Tag != full.Tag)
                {
                    full.Tag = current.Tag;
                }

                if (!string.IsNullOrEmpty(current.TaxNumber) && current.TaxNumber != full.TaxNumber)
                {
                    full.TaxNumber = current.TaxNumber;
                }

                // Unlike the string fields, Global is copied whenever it differs, so the input
                // value always wins.
                if (current.Global != full.Global)
                {
                    full.Global = current.Global;
                }

                // The approval flags are nullable in the input. They overwrite the server value
                // only when set, and a missing flag leaves the server's value in place.
                if (current.ApprovedAccountsCustomer.HasValue)
                {
                    full.ApprovedAccountsCustomer = current.ApprovedAccountsCustomer.Value;
                }

                if (current.ApprovedAccountsSupplier.HasValue)
                {
                    full.ApprovedAccountsSupplier = current.ApprovedAccountsSupplier.Value;
                }

                // When the server record has no KeyPerson, the input's KeyPerson is used as is.
                if (current.KeyPerson != null)
                {
                    if (full.KeyPerson == null)
                    {
                        // This assigns a reference, not a copy, so full.KeyPerson and the input's
                        // KeyPerson are now the same object.
                        full.KeyPerson = current.KeyPerson;
                    }

                    // After that assignment, each check below compares a field with itself and
                    // changes nothing. The checks only take effect when the server already had a
                    // KeyPerson.
                    if (!string.IsNullOrEmpty(current.KeyPerson.Title) && current.KeyPerson.Title != full.KeyPerson.Title)
                    {
                        full.KeyPerson.Title = current.KeyPerson.Title;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.FirstName) && current.KeyPerson.FirstName != full.KeyPerson.FirstName)
                    {
                        full.KeyPerson.FirstName = current.KeyPerson.FirstName;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.LastName) && current.KeyPerson.LastName != full.KeyPerson.LastName)
                    {
                        full.KeyPerson.LastName = current.KeyPerson.LastName;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.FullName) && current.KeyPerson.FullName != full.KeyPerson.FullName)
                    {
                        full.KeyPerson.FullName = current.KeyPerson.FullName;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.LandNumber) && current.KeyPerson.LandNumber != full.KeyPerson.LandNumber)
                    {
                        full.KeyPerson.LandNumber = current.KeyPerson.LandNumber;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.CellNumber) && current.KeyPerson.CellNumber != full.KeyPerson.CellNumber)
                    {
                        full.KeyPerson.CellNumber = current.KeyPerson.CellNumber;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.FaxNumber) && current.KeyPerson.FaxNumber != full.KeyPerson.FaxNumber)
                    {
                        full.KeyPerson.FaxNumber = current.KeyPerson.FaxNumber;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.PhysicalAddress) && current.KeyPerson.PhysicalAddress != full.KeyPerson.PhysicalAddress)
                    {
                        full.KeyPerson.PhysicalAddress = current.KeyPerson.PhysicalAddress;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.PostalAddress) && current.KeyPerson.PostalAddress != full.KeyPerson.PostalAddress)
                    {
                        full.KeyPerson.PostalAddress = current.KeyPerson.PostalAddress;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.Position) && current.KeyPerson.Position != full.KeyPerson.Position)
                    {
                        full.KeyPerson.Position = current.KeyPerson.Position;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.OtherInfo) && current.KeyPerson.OtherInfo != full.KeyPerson.OtherInfo)
                    {
                        full.KeyPerson.OtherInfo = current.KeyPerson.OtherInfo;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.ExternalReference) && current.KeyPerson.ExternalReference != full.KeyPerson.ExternalReference)
                    {
                        full.KeyPerson.ExternalReference = current.KeyPerson.ExternalReference;
                    }

                    if (!string.IsNullOrEmpty(current.KeyPerson.Tag) && current.KeyPerson.Tag != full.KeyPerson.Tag)
                    {
                        full.KeyPerson.Tag = current.KeyPerson.Tag;
                    }

                    // As at the company level, the key person's Global is copied whenever it
                    // differs, with no empty check.
                    if (current.KeyPerson.Global != full.KeyPerson.Global)
                    {
                        full.KeyPerson.Global = current.KeyPerson.Global;
                    }
                }
            }

            // Returns the server record with the input merged in. The caller serializes it to
            // camel-case JSON and posts it.
            return full;
        }
    }
}
