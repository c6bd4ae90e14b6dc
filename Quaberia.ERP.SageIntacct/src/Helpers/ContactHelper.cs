#region

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Intacct.SDK.Functions.Company;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;
using QueryFilter = Intacct.SDK.Functions.Common.NewQuery.QueryFilter;

#endregion

namespace Quaberia.ERP.SageIntacct.Helpers
{
    /// <summary>
    /// Helper class for contact objects.
    /// </summary>
    public static class ContactHelper
    {

        /// <summary>
        /// Generates a find query filter from a '<see cref="QuaberiaSageIntacctImportItem"/>'.
        /// </summary>
        /// <param name="contactImportItem">
        /// The contact '<see cref="QuaberiaSageIntacctImportItem"/>'.
        /// </param>
        /// <returns>
        /// The '<see cref="QueryFilter.IFilter"/>' object.
        /// </returns>
        public static QueryFilter.IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem contactImportItem)
        {
            // Existing contacts are matched on PRINTAS, the same field as FindQueryFilterField.
            // The value is read from the XML at call time, and PRINTAS is only defaulted by
            // PrepareForImport, so run that first for the filter to carry a value.
            return new QueryFilter.Filter("PRINTAS").SetEqualTo(contactImportItem.Xml.GetString("PRINTAS"));
        }

        /// <summary>
        /// Gets a friendly identifier for an import item.
        /// </summary>
        /// <param name="importItem">
        /// The '<see cref="QuaberiaSageIntacctImportItem"/> import item'.
        /// </param>
        /// <returns>
        /// The identifier.
        /// </returns>
        public static string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem importItem)
        {
            return GetFriendlyIdentifier(importItem.Xml, importItem.Index);
        }

        /// <summary>
        /// Gets a friendly identifier for an '<see cref="XElement"/>'.
        /// </summary>
        /// <param name="contactXml">
        /// The contact Xml.
        /// </param>
        /// <param name="index">
        /// The index of the contact.
        /// </param>
        /// <returns>
        /// The identifier.
        /// </returns>
        public static string GetFriendlyIdentifier(XElement contactXml, int index)
        {
            // The order of precedence is NAME, then CONTACTNAME, then PRINTAS, then position.
            // Empty counts the same as missing. For example, an empty NAME with CONTACTNAME "Acme"
            // gives "with contact name 'Acme'".
            string name = contactXml.GetString("NAME");
            if (!string.IsNullOrEmpty(name))
            {
                return $"with name '{name}'";
            }

            string contactName = contactXml.GetString("CONTACTNAME");
            if (!string.IsNullOrEmpty(contactName))
            {
                return $"with contact name '{contactName}'";
            }

            string printAs = contactXml.GetString("PRINTAS");
            if (!string.IsNullOrEmpty(printAs))
            {
                return $"with print name '{printAs}'";
            }

            return $"at position {index}";
        }

                /// <summary>
        /// Generates a <see cref="QuaberiaSageIntacctImportItem"/> from an '<see cref="XElement"/>'.
        /// </summary>
        /// <param name="contactXml">
        /// The contact '<see cref="XElement"/>'.
        /// </param>
        /// <param name="index">
        /// The index of the contact being imported.
        /// </param>
        /// <param name="shouldImport">
        /// Should the item be imported?
        /// </param>
        /// <param name="shouldBreakOnFailure">
        /// Should the import run break on failure of the item?
        /// </param>
        /// <returns>
        /// The <see cref="QuaberiaSageIntacctImportItem"/>.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// One or more required properties was not found or was set to an invalid value.
        /// </exception>
        public static QuaberiaSageIntacctImportItem GenerateImportItem(
            XElement contactXml,
            int index,
            bool shouldImport = true,
            bool shouldBreakOnFailure = false)
        {
            // CONTACTNAME is the item's id field. This check runs before InternalId is read from
            // it below.
            contactXml.CheckElement("CONTACTNAME", "", true);

            // InternalId is taken from CONTACTNAME as it stands now. If PrepareForImport later
            // copies NAME into an empty CONTACTNAME, this value does not change.
            var item = new QuaberiaSageIntacctImportItem
                       {
                           Index = index,
                           IdFieldName = "CONTACTNAME",
                           InternalId = contactXml.GetString("CONTACTNAME"),
                           ExternalId = contactXml.GetString("EXTERNALID"),
                           FriendlyTypeName = "contact",
                           TruthRecordTypeName = "Quaberia.ERP.SageIntacct.CONTACT",
                           Xml = contactXml,
                           ObjectName = "CONTACT",
                           FindQueryFilterField = "PRINTAS",
                           ShouldImport = shouldImport,
                           ShouldBreakOnFailure = shouldBreakOnFailure
                       };

            // This must follow the initializer, because GetFriendlyIdentifier reads Xml and Index
            // from the item.
            item.FriendlyIdentifier = GetFriendlyIdentifier(item);

            return item;
        }

        /// <summary>
        /// Generates the top level '<see cref="AbstractFunction"/> function' for a create.
        /// </summary>
        /// <param name="contactXml">
        /// The contact '<see cref="XElement"/>'.
        /// </param>
        /// <returns>
        /// The create '<see cref="AbstractFunction"/> function'.
        /// </returns>
        public static ContactCreate GenerateCreateFunction(XElement contactXml)
        {
            // A create gets no ContactName here. GenerateContactFunction sets it from the XML.
            var contactFunction = new ContactCreate();

            GenerateContactFunction(contactFunction, contactXml);

            return contactFunction;
        }

        /// <summary>
        /// Generates the top level '<see cref="AbstractFunction"/> function' for an update.
        /// </summary>
        /// <param name="contactXml">
        /// The contact '<see cref="XElement"/>'.
        /// </param>
        /// <returns>
        /// The update '<see cref="AbstractFunction"/> function'.
        /// </returns>
        public static ContactUpdate GenerateUpdateFunction(XElement contactXml)
        {
            // The `??` falls back to NAME only when GetString returns null. An empty CONTACTNAME
            // is kept as is.
            var contactFunction = new ContactUpdate { ContactName = contactXml.GetString("CONTACTNAME") ?? contactXml.GetString("NAME") };

            GenerateContactFunction(contactFunction, contactXml);

            return contactFunction;
        }

        /// <summary>
        /// Generates the '<see cref="AbstractFunction"/> function' for a contact.
        /// </summary>
        /// <param name="contactFunction">
        /// The contact '<see cref="AbstractFunction"/> function'.
        /// </param>
        /// <param name="contactXml">
        /// The contact '<see cref="XElement"/>'.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// One or more required properties was not found or was set to an invalid value.
        /// </exception>
        private static void GenerateContactFunction(AbstractContact contactFunction, XElement contactXml)
        {
            // Active is set only when STATUS has a value, so a missing STATUS leaves the SDK
            // default in place. Any value other than exactly "inactive" counts as active, and the
            // comparison is case-sensitive.
            string status = contactXml.GetString("STATUS");
            if (!string.IsNullOrEmpty(status))
            {
                contactFunction.Active = status != "inactive";
            }

            // MAILADDRESS is optional. Without it, every address field is left null through the
            // null-conditional access.
            contactFunction.AddressLine1 = contactXml.Element("MAILADDRESS")?.GetString("ADDRESS1");
            contactFunction.AddressLine2 = contactXml.Element("MAILADDRESS")?.GetString("ADDRESS2");
            contactFunction.CellularPhoneNo = contactXml.GetString("CELLPHONE");
            contactFunction.City = contactXml.Element("MAILADDRESS")?.GetString("CITY");
            contactFunction.CompanyName = contactXml.GetString("COMPANYNAME");
            contactFunction.ContactTaxGroupName = contactXml.GetString("TAXGROUP");
            contactFunction.Country = contactXml.Element("MAILADDRESS")?.GetString("COUNTRY");
            // This uses the same null-only fallback as the update constructor, so both create and
            // update send the same name.
            contactFunction.ContactName = contactXml.GetString("CONTACTNAME") ?? contactXml.GetString("NAME");
            contactFunction.FaxNo = contactXml.GetString("FAX");
            contactFunction.FirstName = contactXml.GetString("FIRSTNAME");
            contactFunction.IsoCountryCode = contactXml.Element("MAILADDRESS")?.GetString("COUNTRYCODE");
            contactFunction.LastName = contactXml.GetString("LASTNAME");
            contactFunction.MiddleName = contactXml.GetString("MIDDLENAME");
            contactFunction.PagerNo = contactXml.GetString("PAGER");
            contactFunction.Prefix = contactXml.GetString("PREFIX");
            contactFunction.PrimaryEmailAddress = contactXml.GetString("EMAIL1");
            contactFunction.PrimaryPhoneNo = contactXml.GetString("PHONE1");
            contactFunction.PrimaryUrl = contactXml.GetString("URL1");
            contactFunction.PrintAs = contactXml.GetString("PRINTAS");
            contactFunction.SecondaryEmailAddress = contactXml.GetString("EMAIL2");
            contactFunction.SecondaryPhoneNo = contactXml.GetString("PHONE2");
            contactFunction.SecondaryUrl = contactXml.GetString("URL2");
            contactFunction.StateProvince = contactXml.Element("MAILADDRESS")?.GetString("STATE");
            contactFunction.Taxable = contactXml.GetBool("TAXABLE");
            contactFunction.TaxId = contactXml.GetString("TAXID");
            contactFunction.ZipPostalCode = contactXml.Element("MAILADDRESS")?.GetString("ZIP");
        }

        /// <summary>
        /// Pre-validates the contact with rules outlined by Sage Intacct.
        /// </summary>
        /// <param name="importItem">
        /// The contact being validated inside a '<see cref="QuaberiaSageIntacctImportItem"/> import item'.
        /// </param>
        /// <returns>
        /// An '<see cref="(bool IsValid, List{QuaberiaSageIntacctImportItemError} ImportItemErrors)"/>' tuple.
        /// </returns>
        public static (bool IsValid, List<QuaberiaSageIntacctImportItemError> ImportItemErrors) PreValidate(QuaberiaSageIntacctImportItem importItem)
        {
            return PreValidate(importItem.Xml, importItem.ShouldBreakOnFailure);
        }

        /// <summary>
        /// Pre-validates the contact with rules outlined by Sage Intacct.
        /// </summary>
        /// <param name="contactXml">
        /// The contact '<see cref="XElement"/>'.
        /// </param>
        /// <param name="shouldBreakOnFailure">
        /// Should execution of the import break on failure?
        /// </param>
        /// <returns>
        /// An '<see cref="(bool IsValid, List{QuaberiaSageIntacctImportItemError} ImportItemErrors)"/>' tuple.
        /// </returns>
        public static (bool IsValid, List<QuaberiaSageIntacctImportItemError> ImportItemErrors) PreValidate(
            XElement contactXml,
            bool shouldBreakOnFailure)
        {
            List<QuaberiaSageIntacctImportItemError> importItemErrors = new ();

            string name = contactXml.GetString("NAME");
            string contactName = contactXml.GetString("CONTACTNAME");

            // The contact passes when either NAME or CONTACTNAME is non-empty, because
            // PrepareForImport can fill CONTACTNAME from NAME. The error message names only NAME.
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(contactName))
            {
                // The error carries the item's break-on-failure flag, so a missing name can stop
                // the run when that flag is set.
                importItemErrors.Add(
                    new QuaberiaSageIntacctImportItemError(
                        $"'NAME' is required when importing a {"contact"}.",
                        shouldBreakOnFailure));
            }

            // IsValid is true exactly when no errors were collected.
            return (importItemErrors.Count == 0, importItemErrors);
        }

        /// <summary>
        /// Prepares the contact for import inside its '<see cref="QuaberiaSageIntacctImportItem"/> import item'.
        /// </summary>
        /// <param name="importItem">
        /// The contact item being prepared for import.
        /// </param>
        public static void PrepareImportQueueItem(QuaberiaSageIntacctImportItem importItem)
        {
            PrepareForImport(importItem.Xml);
        }

        /// <summary>
        /// Prepares the contact for import.
        /// </summary>
        /// <param name="contactXml">
        /// The contact Xml being prepared for import.
        /// </param>
        public static void PrepareForImport(XElement contactXml)
        {
            var name = contactXml.GetString("NAME");
            // This is read before CONTACTNAME may be overwritten below. The PRINTAS default
            // therefore uses the original CONTACTNAME, else NAME, which is the same value
            // CONTACTNAME ends up holding.
            var contactName = contactXml.GetString("CONTACTNAME");

            // Make sure we set the CONTACTNAME element to Name if it's not set
            if (string.IsNullOrEmpty(contactName))
            {
                // The element is dereferenced without a null check, so the CONTACTNAME element
                // must already exist at this point.
                contactXml.Element("CONTACTNAME").Value = name;
            }

            // Make sure PRINTAS is set and use Name as default, if not
            contactXml.CheckElement("PRINTAS", !string.IsNullOrEmpty(contactName) ? contactName : name, false);
        }

    }
}
