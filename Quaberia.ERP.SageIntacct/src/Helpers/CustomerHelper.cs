/*
 * Turns a customer record held as XML into import metadata and into Sage Intacct SDK create or
 * update functions, and validates that record before and during import. GenerateImportItem wraps
 * the XML with its CUSTOMERID key and a readable label from GetFriendlyIdentifier, and
 * GenerateFindQueryFilter builds the NAME equality filter used to look up an existing customer.
 * GenerateCreateFunction and GenerateUpdateFunction share one field-mapping step and one step that
 * copies custom fields and contact-list entries; they differ only in that the update sets
 * CustomerId first. PreValidate checks the XML alone, while ValidateAndPrepareImportQueueItem uses
 * the item's Exists flag to decide which contact sections must be present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Intacct.SDK.Functions.AccountsReceivable;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.Company;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    /// <summary>
    /// Holds no state of its own; every method works only on the arguments it is given, so calls
    /// can be made in any order apart from GenerateImportItem computing its label last.
    /// </summary>
    public static class CustomerHelper
    {
        #region FindQuery

        /// <summary>
        /// Generates a filter for CustomerFindQuery
        /// </summary>
        public static IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem customerImportItem)
        {
            // The lookup matches on NAME, the same field GenerateImportItem records as
            // FindQueryFilterField, so an existing customer is found by its display name rather
            // than by CUSTOMERID.
            return new Filter("NAME").SetEqualTo(customerImportItem.Xml.GetString("NAME"));
        }
        #endregion

        #region FriendlyIdentifier
        /// <summary>
        /// Attempt to determine a way to identify this customer so the end user can recognize it.
        /// </summary>
        public static string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem customerImportItem)
        {
            // Preference order is the customer's own NAME, then the DISPLAYCONTACT, BILLTO and
            // SHIPTO sections in turn, and finally the item's position; the first non-empty result
            // wins.
            var name = customerImportItem.Xml.GetString("NAME");
            if (!String.IsNullOrEmpty(name))
                return $"with name '{name}'";

            var contactElement = customerImportItem.Xml.Element("DISPLAYCONTACT");
            if (contactElement != null)
            {
                // ContactHelper receives the item index as well; a null or empty answer means this
                // section gave nothing usable and the search moves on to the next section.
                var displayContactFriendlyIdentifier = ContactHelper.GetFriendlyIdentifier(contactElement, customerImportItem.Index);
                if (!String.IsNullOrEmpty(displayContactFriendlyIdentifier))
                    return displayContactFriendlyIdentifier;
            }

            var billToElement = customerImportItem.Xml.Element("BILLTO");
            if (billToElement != null)
            {
                var billToFriendlyIdentifier = ContactHelper.GetFriendlyIdentifier(billToElement, customerImportItem.Index);
                if (!String.IsNullOrEmpty(billToFriendlyIdentifier))
                    return billToFriendlyIdentifier;
            }

            var shipToElement = customerImportItem.Xml.Element("SHIPTO");
            if (shipToElement != null)
            {
                var shipToFriendlyIdentifier = ContactHelper.GetFriendlyIdentifier(shipToElement, customerImportItem.Index);
                if (!String.IsNullOrEmpty(shipToFriendlyIdentifier))
                    return shipToFriendlyIdentifier;
            }
            
            // Reached only when NAME is empty and no contact section yields a label; for an item
            // with Index 7 this returns "at position 7".
            return $"at position {customerImportItem.Index}";
        }
        #endregion

        #region Xml/Function Conversion
        /// <summary>
        /// Populates all QuaberiaSageIntacctImportItem properties needed for the import process.
        /// Optionally does checks of the validity of the data passed in for easier export hookability.
        /// </summary>
        public static QuaberiaSageIntacctImportItem GenerateImportItem(XElement customerXml, int index, bool shouldImport = true,
            bool shouldBreakOnFailure = false)
        {
            // The CUSTOMERID value read below becomes InternalId here and CustomerId in
            // GenerateUpdateFunction, so the check runs before the item is built.
            customerXml.CheckElement("CUSTOMERID", "", true); // check idempotency field exists
            var importItem = new QuaberiaSageIntacctImportItem
            {
                Index = index,
                IdFieldName = "CUSTOMERID",
                InternalId = customerXml.GetString("CUSTOMERID"),
                ExternalId = customerXml.GetString("EXTERNALID"),
                FriendlyTypeName = "customer",
                TruthRecordTypeName = "Quaberia.ERP.SageIntacct.CUSTOMER",
                Xml = customerXml,
                ObjectName = "CUSTOMER",
                FindQueryFilterField = "NAME",
                ShouldImport = shouldImport,
                ShouldBreakOnFailure = shouldBreakOnFailure
            };
            // Set after the initializer because GetFriendlyIdentifier reads Xml and Index from the
            // finished item, not from the method's parameters.
            importItem.FriendlyIdentifier = GetFriendlyIdentifier(importItem);
            return importItem;
        }

        /// <summary>
        /// A create sets no CustomerId itself; everything it sends comes from the shared mapping
        /// and the custom-field and contact-list step.
        /// </summary>
        public static CustomerCreate GenerateCreateFunction(XElement customerXml)
        {
            var customerCreateFunction = new CustomerCreate();
            GenerateCustomerFunction(customerCreateFunction, customerXml);
            AddCustomFieldsAndContactListToCustomerFunction(customerCreateFunction, customerXml);
            return customerCreateFunction;
        }

        public static CustomerUpdate GenerateUpdateFunction(XElement customerXml)
        {
            var customerUpdateFunction = new CustomerUpdate();
            // The update needs the key of the record it changes; it comes from the same CUSTOMERID
            // element that GenerateImportItem stores as InternalId.
            customerUpdateFunction.CustomerId = customerXml.GetString("CUSTOMERID");
            GenerateCustomerFunction(customerUpdateFunction, customerXml);
            AddCustomFieldsAndContactListToCustomerFunction(customerUpdateFunction, customerXml);
            return customerUpdateFunction;
        }

        // XmlElement -> Customer{Create or Update}Function
        private static void GenerateCustomerFunction(AbstractCustomer customerFunction, XElement customerXml)
        {
            // Active is only assigned when STATUS has text, and any value other than "inactive"
            // counts as active: "active" gives true, "inactive" gives false, and an empty STATUS
            // leaves Active at the function's own default.
            var statusString = customerXml.GetString("STATUS");
            if (!String.IsNullOrEmpty(statusString))
                customerFunction.Active = statusString != "inactive";
            // Contact and address values are read through null-conditional access on
            // DISPLAYCONTACT and its MAILADDRESS child, so a record without those sections yields
            // null for these properties instead of throwing.
            customerFunction.AddressLine1 = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("ADDRESS1");
            customerFunction.AddressLine2 = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("ADDRESS2");
            customerFunction.AttachmentsId = customerXml.GetString("SUPDOCID");
            // From BILLTO and SHIPTO only the NAME is mapped, as the contact name to use; the rest
            // of those sections is not copied onto the function.
            customerFunction.BillToContactName = customerXml.Element("BILLTO")?.GetString("NAME");
            customerFunction.CellularPhoneNo = customerXml.Element("DISPLAYCONTACT")?.GetString("CELLPHONE");
            customerFunction.City = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("CITY");
            customerFunction.Comments = customerXml.GetString("COMMENTS");
            customerFunction.CompanyName = customerXml.Element("DISPLAYCONTACT")?.GetString("COMPANYNAME");
            customerFunction.ContactTaxGroupName = customerXml.Element("DISPLAYCONTACT")?.GetString("TAXGROUP");
            customerFunction.Country = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("COUNTRY");
            // Typed values go through the decimal and boolean readers of the XML extensions, so
            // parsing of CREDITLIMIT, HIDEDISPLAYCONTACT, ONETIME and ONHOLD follows those
            // helpers.
            customerFunction.CreditLimit = customerXml.GetDecimal("CREDITLIMIT");
            customerFunction.CustomerName = customerXml.GetString("NAME");
            customerFunction.CustomerTypeId = customerXml.GetString("CUSTTYPE");
            customerFunction.DefaultCurrency = customerXml.GetString("CURRENCY");
            customerFunction.DefaultInvoiceMessage = customerXml.GetString("CUSTMESSAGEID");
            customerFunction.DefaultRevenueGlAccountNo = customerXml.GetString("ARACCOUNT");
            customerFunction.DeliveryMethod = customerXml.GetString("DELIVERY_OPTIONS");
            customerFunction.ExcludedFromContactList = customerXml.GetBool("HIDEDISPLAYCONTACT");
            customerFunction.FaxNo = customerXml.Element("DISPLAYCONTACT")?.GetString("FAX");
            customerFunction.FirstName = customerXml.Element("DISPLAYCONTACT")?.GetString("FIRSTNAME");
            customerFunction.GlGroupName = customerXml.GetString("GLGROUP");
            customerFunction.IsoCountryCode = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("COUNTRYCODE");
            customerFunction.LastName = customerXml.Element("DISPLAYCONTACT")?.GetString("LASTNAME");
            customerFunction.MiddleName = customerXml.Element("DISPLAYCONTACT")?.GetString("MIDDLENAME");
            customerFunction.OffsetArGlAccountNo = customerXml.GetString("OFFSETGLACCOUNTNO");
            customerFunction.OneTime = customerXml.GetBool("ONETIME");
            customerFunction.OnHold = customerXml.GetBool("ONHOLD");
            customerFunction.PagerNo = customerXml.Element("DISPLAYCONTACT")?.GetString("PAGER");
            customerFunction.ParentCustomerId = customerXml.GetString("PARENTID");
            customerFunction.PaymentTerm = customerXml.GetString("TERMNAME");
            customerFunction.Prefix = customerXml.Element("DISPLAYCONTACT")?.GetString("PREFIX");
            customerFunction.PrimaryContactName = customerXml.Element("DISPLAYCONTACT")?.GetString("NAME");
            customerFunction.PrimaryEmailAddress = customerXml.Element("DISPLAYCONTACT")?.GetString("EMAIL1");
            customerFunction.PrimaryPhoneNo = customerXml.Element("DISPLAYCONTACT")?.GetString("PHONE1");
            customerFunction.PrimaryUrl = customerXml.Element("DISPLAYCONTACT")?.GetString("URL1");
            customerFunction.PrintAs = customerXml.Element("DISPLAYCONTACT")?.GetString("PRINTAS");
            customerFunction.PrintOptionArInvoiceTemplateName = customerXml.GetString("PRINTOPTIONARINVOICETEMPLATENAME");
            customerFunction.PrintOptionOeAdjustmentTemplateName = customerXml.GetString("PRINTOPTIONSOEADJUSTMENTTEMPLATENAME");
            customerFunction.PrintOptionOeInvoiceTemplateName = customerXml.GetString("PRINTOPTIONOEINVOICETEMPLATENAME");
            customerFunction.PrintOptionOeListTemplateName = customerXml.GetString("PRINTOPTIONOELISTTEMPLATENAME");
            customerFunction.PrintOptionOeOrderTemplateName = customerXml.GetString("PRINTOPTIONOEORDERTEMPLATENAME");
            customerFunction.PrintOptionOeOtherTemplateName = customerXml.GetString("PRINTOPTIONOEOTHERTEMPLATE");
            customerFunction.PrintOptionOeQuoteTemplateName = customerXml.GetString("PRINTOPTION0EQUOTETEMPLATENAME");
            customerFunction.ResaleNumber = customerXml.GetString("RESALENUMBER");
            customerFunction.RestrictionType = customerXml.GetString("RESTRICTIONTYPE");
            customerFunction.SalesRepEmployeeId = customerXml.GetString("CUSTREPID");
            customerFunction.SecondaryEmailAddress = customerXml.Element("DISPLAYCONTACT")?.GetString("EMAIL2");
            customerFunction.SecondaryPhoneNo = customerXml.Element("DISPLAYCONTACT")?.GetString("PHONE2");
            customerFunction.SecondaryUrl = customerXml.Element("DISPLAYCONTACT")?.GetString("URL2");
            customerFunction.ShippingMethod = customerXml.GetString("SHIPPINGMETHOD");
            customerFunction.ShipToContactName = customerXml.Element("SHIPTO")?.GetString("NAME");
            customerFunction.StateProvince = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("STATE");
            // Because GetBool is reached through the null-conditional operator, a missing
            // DISPLAYCONTACT sets Taxable to null.
            customerFunction.Taxable = customerXml.Element("DISPLAYCONTACT")?.GetBool("TAXABLE");
            customerFunction.TaxId = customerXml.Element("DISPLAYCONTACT")?.GetString("TAXID");
            customerFunction.TerritoryId = customerXml.GetString("TERRITORYID");
            customerFunction.ZipPostalCode = customerXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("ZIP");
        }

        private static void AddCustomFieldsAndContactListToCustomerFunction(AbstractCustomer customerFunction, XElement customerXml)
        {
            // The helper returns a flag together with the list; when the flag is set, each custom
            // field is added under its Name with its Value, in list order.
            var (customFieldsExist, customFields) = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(customerXml);
            if (customFieldsExist)
                for (var i = 0; i < customFields.Count; i++)
                {
                    var customField = customFields[i];
                    customerFunction.CustomFields.Add($"{customField.Name}", customField.Value);
                }

            // Selects every customerentitycontacts child of CUSTOMERCONTACTS; each match becomes
            // one ContactListInfo pairing its CATEGORYNAME with the contact NAME, so a record with
            // two such entries adds two list items.
            var contactList = customerXml.XPathSelectElements(@"CUSTOMERCONTACTS/customerentitycontacts")?.ToList();

            if (contactList != null)
                for (var i = 0; i < contactList.Count; i++)
                {
                    var customerContact = contactList[i];
                    if (customerContact != null)
                        customerFunction.ContactList.Add(new ContactListInfo
                        {
                            CategoryName = customerContact.GetString("CATEGORYNAME"),
                            Contact = customerContact.GetString("NAME")
                        });
                }
        }
        #endregion

        #region Import Prevalidation
        /// <summary>
        /// perform validation that doesn't require lookups in Sage Intacct
        /// </summary>
        public static (bool IsValid, List<QuaberiaSageIntacctImportItemError>) PreValidate(QuaberiaSageIntacctImportItem customerImportItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            // NAME is the only rule checked here, and it matters because NAME is also the
            // find-query key; the error's break flag is copied from the item's
            // ShouldBreakOnFailure.
            if (String.IsNullOrEmpty(customerImportItem.Xml.GetString("NAME")))
                errors.Add(new QuaberiaSageIntacctImportItemError($"'{"NAME"}' is required when importing a {customerImportItem.FriendlyTypeName}.", customerImportItem.ShouldBreakOnFailure));
            
            // IsValid is true exactly when the list is empty, so callers receive an empty list
            // rather than null on success.
            return (errors.Count == 0, errors);
        }
        #endregion

        #region Import Validation and QueueItem Preparation
        public static (bool IsValid, List<QuaberiaSageIntacctImportItemError>) ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctImportItem customerImportItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            // For a new customer (Exists false) each of the three sections is checked, so any
            // missing one produces an error; for an existing customer only sections present in the
            // XML are checked, so an update that sends only BILLTO runs a single check.
            if (!customerImportItem.Exists || customerImportItem.Xml.Element("DISPLAYCONTACT") != null)
            {
                var (isValid, error) = ValidateAndPrepareCustomerContactForImport(customerImportItem.Xml, "DISPLAYCONTACT");
                if (!isValid)
                    errors.Add(error);
            }
            
            // Each section is checked independently and errors accumulate, so a new customer
            // lacking all three sections returns three errors at once.
            if (!customerImportItem.Exists || customerImportItem.Xml.Element("BILLTO") != null)
            {
                var (isValid, error) = ValidateAndPrepareCustomerContactForImport(customerImportItem.Xml, "BILLTO");
                if (!isValid)
                    errors.Add(error);
            }
            
            if (!customerImportItem.Exists || customerImportItem.Xml.Element("SHIPTO") != null)
            {
                var (isValid, error) = ValidateAndPrepareCustomerContactForImport(customerImportItem.Xml, "SHIPTO");
                if (!isValid)
                    errors.Add(error);
            }
            
            return (errors.Count == 0, errors);
        }

        private static (bool IsValid, QuaberiaSageIntacctImportItemError Error) ValidateAndPrepareCustomerContactForImport(XElement customerXml, string contactElementName)
        {
            // Every error built here breaks on failure, whatever the item's own
            // ShouldBreakOnFailure setting is.
            var error = new QuaberiaSageIntacctImportItemError {BreakOnFailure = true};
            var customerContact = customerXml.Element(contactElementName); // contact required
            if (customerContact == null)
            {
                error.Message = $"'{contactElementName}' is required and must be provided.";
            }
            else
            {
                // Passes the found section to ContactHelper.PreValidate with the second argument
                // set to true.
                ContactHelper.PreValidate(customerContact, true);
            }

            // Valid exactly when no message was set, which in this method happens only when the
            // named section is absent from the customer XML.
            return (String.IsNullOrEmpty(error.Message), error);
        }
        #endregion
    }
}
