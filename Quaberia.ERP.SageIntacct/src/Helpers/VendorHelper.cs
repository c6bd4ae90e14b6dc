/*
 * Turns vendor records given as XML into import items and into Intacct vendor create or update
 * functions, and checks them before import. GenerateImportItem builds the item and its readable
 * label through GetFriendlyIdentifier, and PreValidate and ValidateAndPrepareImportQueueItem
 * collect errors for that item. GenerateFindQueryFilter gives the NAME filter used to look the
 * vendor up. GenerateCreateFunction and GenerateUpdateFunction share two private steps: copying
 * scalar and contact fields onto the SDK function, then adding custom fields and the contact list.
 * No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.AccountsPayable;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.Company;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    public static class VendorHelper
    {
        /// <summary>
        /// Looks vendors up by NAME only, the same field GenerateImportItem stores in
        /// FindQueryFilterField, so vendors that share a name all match this filter.
        /// </summary>
        public static IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem vendorImportItem)
        {
            return new Filter("NAME").SetEqualTo(vendorImportItem.Xml.GetString("NAME"));
        }

        /// <summary>
        /// Builds a label for messages by trying sources in a fixed order: the vendor NAME, then
        /// the DISPLAYCONTACT, BILLTO and SHIPTO contacts through ContactHelper, and finally the
        /// item's position. A contact is skipped when its element is absent or ContactHelper
        /// returns null or empty. For example, a vendor with no NAME and no DISPLAYCONTACT, but
        /// with a BILLTO that yields a label, gets that label; with none of these, an item at Index
        /// 7 gets "at position 7".
        /// </summary>
        public static string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem vendorImportItem)
        {
            var vendorName = vendorImportItem.Xml.GetString("NAME");

            if (!string.IsNullOrEmpty(vendorName))
            {
                return $"with name '{vendorName}'";
            }

            var displayContactXml = vendorImportItem.Xml.Element("DISPLAYCONTACT");
            if (displayContactXml != null)
            {
                var friendlyIdentifier = ContactHelper.GetFriendlyIdentifier(displayContactXml, vendorImportItem.Index);

                if (!string.IsNullOrEmpty(friendlyIdentifier))
                {
                    return friendlyIdentifier;
                }
            }

            var billToXml = vendorImportItem.Xml.Element("BILLTO");
            if (billToXml != null)
            {
                var friendlyIdentifier = ContactHelper.GetFriendlyIdentifier(billToXml, vendorImportItem.Index);

                if (!string.IsNullOrEmpty(friendlyIdentifier))
                {
                    return friendlyIdentifier;
                }
            }

            var shipToXml = vendorImportItem.Xml.Element("SHIPTO");
            if (shipToXml != null)
            {
                var friendlyIdentifier = ContactHelper.GetFriendlyIdentifier(shipToXml, vendorImportItem.Index);

                if (!string.IsNullOrEmpty(friendlyIdentifier))
                {
                    return friendlyIdentifier;
                }
            }

            return $"at position {vendorImportItem.Index}";
        }

        /// <summary>
        /// Creates the import item for one vendor, with VENDORID as the id field and NAME as the
        /// lookup field. shouldImport and shouldBreakOnFailure are copied onto the item unchanged.
        /// </summary>
        public static QuaberiaSageIntacctImportItem GenerateImportItem(
            XElement vendorXml,
            int index,
            bool shouldImport = true,
            bool shouldBreakOnFailure = false)
        {
            vendorXml.CheckElement("VENDORID", "", true);

            var vendorImportItem = new QuaberiaSageIntacctImportItem
                                   {
                                      Index = index,
                                      IdFieldName = "VENDORID",
                                      InternalId = vendorXml.GetString("VENDORID"),
                                      ExternalId = vendorXml.GetString("EXTERNALID"),
                                      FriendlyTypeName = "vendor",
                                      TruthRecordTypeName = "Quaberia.ERP.SageIntacct.VENDOR",
                                      Xml = vendorXml,
                                      ObjectName = "VENDOR",
                                      FindQueryFilterField = "NAME",
                                      ShouldImport = shouldImport,
                                      ShouldBreakOnFailure = shouldBreakOnFailure
                                   };

            // Set after the initializer because GetFriendlyIdentifier reads Xml and Index from the
            // finished item.
            vendorImportItem.FriendlyIdentifier = GetFriendlyIdentifier(vendorImportItem);

            return vendorImportItem;
        }

        /// <summary>
        /// The create and update functions are filled by the same two steps, so any field mapping
        /// added to GenerateVendorFunction applies to both.
        /// </summary>
        public static VendorCreate GenerateCreateFunction(XElement vendorXml)
        {
            var vendorFunction = new VendorCreate(null);

            GenerateVendorFunction(vendorFunction, vendorXml);
            AddCustomFieldsAndContactListToVendorFunction(vendorFunction, vendorXml);

            return vendorFunction;
        }

        public static VendorUpdate GenerateUpdateFunction(XElement vendorXml)
        {
            var vendorFunction = new VendorUpdate(null);

            // Only the update copies VENDORID onto the function; the create path never sets
            // VendorId.
            vendorFunction.VendorId = vendorXml.GetString("VENDORID");

            GenerateVendorFunction(vendorFunction, vendorXml);
            AddCustomFieldsAndContactListToVendorFunction(vendorFunction, vendorXml);

            return vendorFunction;
        }

        /// <summary>
        /// Copies vendor fields onto the SDK function. Top-level elements map directly, contact
        /// details come from DISPLAYCONTACT, and address parts come from
        /// DISPLAYCONTACT/MAILADDRESS. PAYTO and RETURNTO supply only a contact name. When
        /// DISPLAYCONTACT or MAILADDRESS is absent, the null-conditional chains leave the dependent
        /// properties null.
        /// </summary>
        private static void GenerateVendorFunction(AbstractVendor vendorFunction, XElement vendorXml)
        {
            var status = vendorXml.GetString("STATUS");

            // Active is left untouched when STATUS is missing or empty. Otherwise only the exact
            // lowercase text "inactive" makes it false, so "active" and "Inactive" both give true.
            if (!string.IsNullOrEmpty(status))
            {
                vendorFunction.Active = status != "inactive";
            }

            vendorFunction.AddressLine1 = vendorXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("ADDRESS1");
            vendorFunction.AddressLine2 = vendorXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("ADDRESS2");
            vendorFunction.AttachmentsId = vendorXml.GetString("SUPDOCID");
            vendorFunction.CellularPhoneNo = vendorXml.Element("DISPLAYCONTACT")?.GetString("CELLPHONE");
            vendorFunction.City = vendorXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("CITY");
            vendorFunction.Comments = vendorXml.GetString("COMMENTS");
            vendorFunction.CompanyName = vendorXml.Element("DISPLAYCONTACT")?.GetString("COMPANYNAME");
            vendorFunction.ContactTaxGroupName = vendorXml.Element("DISPLAYCONTACT")?.GetString("TAXGROUP");
            vendorFunction.Country = vendorXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("COUNTRY");
            vendorFunction.CreditLimit = vendorXml.GetDecimal("CREDITLIMIT");
            vendorFunction.DefaultCurrency = vendorXml.GetString("CURRENCY");
            vendorFunction.DefaultExpenseGlAccountNo = vendorXml.GetString("APACCOUNT");
            vendorFunction.DoNotPay = vendorXml.GetBool("DONOTCUTCHECK");
            vendorFunction.ExcludedFromContactList = vendorXml.GetBool("HIDEDISPLAYCONTACT");
            vendorFunction.FaxNo = vendorXml.Element("DISPLAYCONTACT")?.GetString("FAX");
            vendorFunction.FirstName = vendorXml.Element("DISPLAYCONTACT")?.GetString("FIRSTNAME");
            vendorFunction.Form1099Box = vendorXml.GetString("FORM1099BOX");
            vendorFunction.Form1099Type = vendorXml.GetString("FORM1099TYPE");
            vendorFunction.GlGroupName = vendorXml.GetString("GLGROUP");
            vendorFunction.IsoCountryCode = vendorXml.Element("DISPLAYCONTACT")?.GetString("COUNTRYCODE");
            vendorFunction.LastName = vendorXml.Element("DISPLAYCONTACT")?.GetString("LASTNAME");
            vendorFunction.MiddleName = vendorXml.Element("DISPLAYCONTACT")?.GetString("MIDDLENAME");
            vendorFunction.OneTime = vendorXml.GetBool("ONETIME");
            vendorFunction.OnHold = vendorXml.GetBool("ONHOLD");
            vendorFunction.PagerNo = vendorXml.Element("DISPLAYCONTACT")?.GetString("PAGER");
            vendorFunction.ParentVendorId = vendorXml.GetString("PARENTID");
            vendorFunction.PaymentPriority = vendorXml.GetString("PAYMENTPRIORITY");
            vendorFunction.PaymentTerm = vendorXml.GetString("TERMNAME");
            vendorFunction.PayToContactName = vendorXml.Element("PAYTO")?.GetString("NAME");
            vendorFunction.Prefix = vendorXml.Element("DISPLAYCONTACT")?.GetString("PREFIX");
            vendorFunction.PrimaryContactName = vendorXml.Element("DISPLAYCONTACT")?.GetString("NAME");
            vendorFunction.PrimaryEmailAddress = vendorXml.Element("DISPLAYCONTACT")?.GetString("EMAIL1");
            vendorFunction.PrimaryPhoneNo = vendorXml.Element("DISPLAYCONTACT")?.GetString("PHONE1");
            vendorFunction.PrimaryUrl = vendorXml.Element("DISPLAYCONTACT")?.GetString("URL1");
            vendorFunction.PrintAs = vendorXml.GetString("PRINTAS");
            vendorFunction.RestrictionType = vendorXml.GetString("RESTRICTIONTYPE");
            vendorFunction.ReturnToContactName = vendorXml.Element("RETURNTO")?.GetString("NAME");
            vendorFunction.SecondaryEmailAddress = vendorXml.Element("DISPLAYCONTACT")?.GetString("EMAIL2");
            vendorFunction.SecondaryPhoneNo = vendorXml.Element("DISPLAYCONTACT")?.GetString("PHONE2");
            vendorFunction.SecondaryUrl = vendorXml.Element("DISPLAYCONTACT")?.GetString("URL2");
            vendorFunction.StateProvince = vendorXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("STATE");
            vendorFunction.Taxable = vendorXml.Element("DISPLAYCONTACT")?.GetBool("TAXABLE");
            vendorFunction.TaxId = vendorXml.Element("DISPLAYCONTACT")?.GetString("TAXID");
            vendorFunction.VendorAccountNo = vendorXml.GetString("VENDORACCOUNTNO");
            vendorFunction.VendorBillingType = vendorXml.GetString("BILLINGTYPE");
            vendorFunction.VendorName = vendorXml.GetString("NAME");
            vendorFunction.VendorTypeId = vendorXml.GetString("VENDORTYPEID");
            vendorFunction.ZipPostalCode = vendorXml.Element("DISPLAYCONTACT")?.Element("MAILADDRESS")?.GetString("ZIP");
        }

        /// <summary>
        /// Runs after GenerateVendorFunction. Each custom field element returned by
        /// QuaberiaSageIntacctHelper.CheckCustomFieldsExist is added under its element name, with
        /// its text as the value.
        /// </summary>
        private static void AddCustomFieldsAndContactListToVendorFunction(AbstractVendor vendorFunction, XElement vendorXml)
        {
            (bool customFieldsExist, List<XElement> customFieldsXml) = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(vendorXml);
            List<XElement> vendorContactsXml;

            if (customFieldsExist)
            {
                for (int index = 0; index < customFieldsXml.Count; index++)
                {
                    XElement customFieldXml = customFieldsXml[index];
                    vendorFunction.CustomFields.Add($"{customFieldXml.Name}", customFieldXml.Value);
                }
            }

            // Each vendorentitycontacts child of VENDORCONTACTS becomes one ContactListInfo
            // holding its CATEGORYNAME and NAME. When VENDORCONTACTS is missing, the list is empty
            // and nothing is added.
            vendorContactsXml = vendorXml.XPathSelectElements("VENDORCONTACTS/vendorentitycontacts")?.ToList();

            for (int index = 0; index < vendorContactsXml.Count; index++)
            {
                XElement vendorContactXml = vendorContactsXml[index];
                if (vendorContactXml != null)
                {
                    vendorFunction.ContactList.Add(new ContactListInfo
                    {
                        CategoryName = vendorContactXml.GetString("CATEGORYNAME"),
                        Contact = vendorContactXml.GetString("NAME")
                    });
                }
            }
        }

        /// <summary>
        /// Only NAME is required at this stage. The error's break flag follows the item's
        /// ShouldBreakOnFailure, and success is true exactly when no error was added.
        /// </summary>
        public static (bool success, List<QuaberiaSageIntacctImportItemError> errors) PreValidate(QuaberiaSageIntacctImportItem vendorImportItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            if (string.IsNullOrEmpty(vendorImportItem.Xml.GetString("NAME")))
            {
                errors.Add(new QuaberiaSageIntacctImportItemError($"'{"NAME"}' is required when importing a {vendorImportItem.FriendlyTypeName}.", vendorImportItem.ShouldBreakOnFailure));
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Checks the DISPLAYCONTACT, PAYTO and RETURNTO contacts in that order and returns every
        /// error found, not just the first. For a new vendor (Exists false) each contact is
        /// checked; for an existing vendor a contact is checked only when its element is present.
        /// For example, a new vendor with DISPLAYCONTACT but neither PAYTO nor RETURNTO gets two
        /// errors and success false, while an existing vendor with none of the three is not checked
        /// and succeeds.
        /// </summary>
        public static (bool success, List<QuaberiaSageIntacctImportItemError> errors) ValidateAndPrepareImportQueueItem(QuaberiaSageIntacctImportItem vendorImportItem)
        {
            var errors = new List<QuaberiaSageIntacctImportItemError>();

            if (!vendorImportItem.Exists || vendorImportItem.Xml.Element("DISPLAYCONTACT") != null)
            {
                var (success, error) = ValidateAndPrepareVendorContactForImport(vendorImportItem.Xml, "DISPLAYCONTACT");

                if (!success)
                {
                    errors.Add(error);
                }
            }

            if (!vendorImportItem.Exists || vendorImportItem.Xml.Element("PAYTO") != null)
            {
                var (success, error) = ValidateAndPrepareVendorContactForImport(vendorImportItem.Xml, "PAYTO");

                if (!success)
                {
                    errors.Add(error);
                }
            }

            if (!vendorImportItem.Exists || vendorImportItem.Xml.Element("RETURNTO") != null)
            {
                var (success, error) = ValidateAndPrepareVendorContactForImport(vendorImportItem.Xml, "RETURNTO");

                if (!success)
                {
                    errors.Add(error);
                }
            }

            return (errors.Count == 0, errors);
        }

        /// <summary>
        /// Fails only when the named element is missing, and the error it builds always asks to
        /// break on failure. When the element is present it is passed to ContactHelper.PreValidate,
        /// but success is still decided by Message alone, which stays empty in that branch.
        /// </summary>
        private static (bool success, QuaberiaSageIntacctImportItemError error) ValidateAndPrepareVendorContactForImport(XElement vendorXml, string contactElementName)
        {
            var contactError = new QuaberiaSageIntacctImportItemError
                               {
                                  BreakOnFailure = true
                               };
            var contactXml = vendorXml.Element(contactElementName);

            if (contactXml == null)
            {
                contactError.Message = $"'{contactElementName}' is required and must be provided.";
            }
            else
            {
                ContactHelper.PreValidate(contactXml, true);
            }

            // The error object is returned in both cases; the caller above adds it only when
            // success is false.
            return (string.IsNullOrEmpty(contactError.Message), contactError);
        }
    }
}
