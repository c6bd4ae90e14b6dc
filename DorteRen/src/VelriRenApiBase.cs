/*
 * Internal helpers for a web API client. RemoveProtocolIfPassed turns a site into a bare host.
 * GetCodeBase builds an HTTPS URL from that host, so it needs the bare form first. GetCodeBase
 * asks the site for a company's codebase path and falls back to a fixed path on any failure.
 * GetAccurateException maps a failed call's exception to a typed exception by searching its
 * lower-cased message for known phrases. GetExceptionMessage trims SOAP fault text down to the
 * inner message for most of those mappings.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

namespace DorteRen
{
    /// <summary>
    /// Has no fields, so each helper depends only on its arguments and calls can be made in any
    /// order.
    /// </summary>
    public class VelriRenApiBase
    {
        internal string RemoveProtocolIfPassed(string site)
        {
            if (site.ToLower().StartsWith("http://"))
            {
                site = site.Remove(0, "http://".Length);
            }
            if (site.ToLower().StartsWith("https://"))
            {
                site = site.Remove(0, "https://".Length);
            }
            return site;
        }

        internal string GetCodeBase(string site, string companyId)
        {
            try
            {
                // DownloadString blocks until the whole response arrives or the request throws.
                var client = new WebClient();
                var apiSiteStatus = client.DownloadString(new Uri("https://" + site + "/login/companyinfo/" + companyId));
                // An empty body or the JSON literal null leaves no object to read the codebase
                // from, so the default is returned instead of deserializing.
                if (string.IsNullOrEmpty(apiSiteStatus) || string.Equals(apiSiteStatus, "null"))
                {
                    return "v4_6_release/";
                }
                // The body must read as a flat map of string keys to string values. Anything else
                // throws and is handled by the catch below.
                var serializer = new JavaScriptSerializer();
                var jsonSite =
                    serializer.Deserialize<Dictionary<string, string>>(apiSiteStatus);

                // The key lookup is case-sensitive, and a missing "Codebase" throws
                // KeyNotFoundException, which also ends in the fallback. The value is returned as
                // sent, with no trailing slash added.
                return jsonSite["Codebase"];
            }
            catch
            {
                // Every failure, including a malformed URI, network errors and JSON errors, is
                // swallowed, so callers always get a path and never an exception.
                return "v4_6_release/";
            }
        }

        /// <summary>
        /// Builds, but does not throw, a replacement exception; the caller decides whether to throw
        /// it. Branches are tested top to bottom and the first match wins. Every wrapper keeps ex
        /// as its inner exception, so the original stack and type are still reachable.
        /// </summary>
        internal Exception GetAccurateException(Exception ex)
        {
            // ArgumentException and its subclasses come back unchanged, so argument errors raised
            // before any request keep their own type and text.
            if (ex is ArgumentException)
            {
                return ex;
            }
            // The original casing is kept for the new message, while the lower-cased copy is used
            // only for matching. This makes every phrase test case-insensitive, since each literal
            // is lower-cased too.
            var originalMessage = ex.Message;
            var exceptionMessage = ex.Message.ToLower();
            // Tested first, so a message that contains "Record not found" and also a later phrase,
            // such as "Company id is not unique", becomes RecordNotFoundException.
            if (exceptionMessage.Contains(("Record not found").ToLower()))
            {
                return new RecordNotFoundException(GetExceptionMessage(originalMessage), ex);
            }
            if (exceptionMessage.Contains(("Cannot access items that we do not own").ToLower()))
            {
                return new RecordNotOwnedException(GetExceptionMessage(originalMessage), ex);
            }
            // Login, permission and ticket-access failures become ApiSecurityException; the middle
            // literal is already lower case, so it matches without ToLower.
            if (exceptionMessage.Contains(("Username or password is incorrect").ToLower())
                || exceptionMessage.Contains("you do not have security permission to perform this action")
                || exceptionMessage.Contains(("Integrator does not have access to this ticket").ToLower()))
            {
                return new ApiSecurityException(GetExceptionMessage(originalMessage), ex);
            }
            // Any of three parent-id-zero phrasings maps to ParentIdCannotBeZeroException.
            if (exceptionMessage.Contains(("Parent id cannot be zero or negative").ToLower())
                || exceptionMessage.Contains(("Parent id cannot be zero when updating child data").ToLower())
                || exceptionMessage.Contains(("Parent id cannot be zero when getting child data").ToLower()))
            {
                return new ParentIdCannotBeZeroException(GetExceptionMessage(originalMessage), ex);
            }
            // Field-type option errors are treated as an invalid record definition rather than
            // missing data.
            if (exceptionMessage.Contains(("NumberOfDecimals is only valid with Field Types Currency, Number, and Percent").ToLower())
                || exceptionMessage.Contains(("Entry Types other than EntryField are only valid with Field Types Text, Currency, Percent, and Number").ToLower()))
            {
                return new InvalidRecordException(GetExceptionMessage(originalMessage), ex);
            }
            // These entries match exception type names that appear inside the message text, so any
            // find-conditions parse error named there becomes FindConditionsException.
            if (exceptionMessage.Contains(("VelriRen.Apis.FindConditions.UnrecognizedValueException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.ValueTypeUnknownException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.ValueNotFoundException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.UnexpectedValueTypeException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.UnexpectedClosedParenthesisException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.TerminatingCharacterNotFoundException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.SyntaxErrorException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.NameNotFoundException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.MissingClosedParenthesisException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.LogicalOperatorNotFoundException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.ExpectedNameButFoundReservedKeywordException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.ConditionalOperatorNotFoundException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.TokenNotFoundException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.UnbalancedParenthesisException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.UnexpectedCharacterException").ToLower())
                || exceptionMessage.Contains(("VelriRen.Apis.FindConditions.UnexpectedTokenException").ToLower()))
            {
                return new FindConditionsException(GetExceptionMessage(originalMessage), ex);
            }
            // Validation failures about required or inconsistent field values become
            // MissingOrInvalidDataException.
            if (exceptionMessage.Contains(("When start and end dates are specified, the due date must be specified").ToLower())
                || exceptionMessage.Contains(("Start and end dates must match the due date").ToLower())
                || exceptionMessage.Contains(("Recurring revenue start date cannot be before the expected close date").ToLower())
                || exceptionMessage.Contains(("TimeStart and TimeEnd are required for this member").ToLower())
                || exceptionMessage.Contains(("Start Time is required when End Time is entered").ToLower())
                || exceptionMessage.Contains(("End Time must be greater than Start Time").ToLower())
                || exceptionMessage.Contains(("At least one field of the address must be filled out").ToLower())
                || exceptionMessage.Contains(("Question must not be empty").ToLower())
                || exceptionMessage.Contains(("Cannot have more than 2 personal address street lines").ToLower())
                || exceptionMessage.Contains(("Answer is required for question").ToLower())
                || exceptionMessage.Contains(("The contact portal security level must be between 1 and 6, inclusive").ToLower())
                || exceptionMessage.Contains(("Minimum stock must be >= 0").ToLower())
                || exceptionMessage.Contains(("If you choose to specify a LineNumber, it must be a number greater than zero").ToLower())
                || exceptionMessage.Contains(("When not set to zero, ReceivedQuantity must be equal to the Quantity").ToLower())
                || exceptionMessage.Contains(("Status and StatusName cannot both be provided. You may specify one or the other, but not both").ToLower())
                || exceptionMessage.Contains(("At least one of IsPartOfDetailDescription, IsPartOfInternalAnalysis, and IsPartOfResolution must be set to true").ToLower())
                || exceptionMessage.Contains(("You must provide either a ticket id or a charge code for a time entry").ToLower())
                || exceptionMessage.Contains(("You must provide either a ticket id or charge code for a time entry, but you cannot provide both").ToLower())
                || exceptionMessage.Contains(("The default work role could not be determined because no member id was provided").ToLower())
                || exceptionMessage.Contains(("The given activity type and work type do not match - ActivityTypeAndWorkTypeDoNotMatchException").ToLower())
                || exceptionMessage.Contains(("ID can only include letters and numbers").ToLower()))
            {
                // Unlike the other typed branches, this one passes ex.Message whole rather than
                // the GetExceptionMessage-trimmed text, so any SOAP wrapper text stays in the
                // message.
                return new MissingOrInvalidDataException(ex.Message, ex);
            }
            // Attempts to change fields the service treats as fixed, or to use an inactive
            // manufacturer, map to the standard InvalidOperationException.
            if (exceptionMessage.Contains(("You cannot update a company id with the company partner CompanyApi").ToLower())
                || exceptionMessage.Contains(("Can not modify Configuration Type on an existing Configuration").ToLower())
                || exceptionMessage.Contains(("You cannot change the company of a contact through the partner API").ToLower())
                || exceptionMessage.Contains(("This inactive manufacturer cannot be used").ToLower()))
            {
                return new InvalidOperationException(GetExceptionMessage(originalMessage), ex);
            }
            // Contact, address or default-contact links that point at a different company become
            // ContactCompanyMismatchException.
            if (exceptionMessage.Contains(("Can't set a contact as the default contact to a company it does not belong to").ToLower())
                || exceptionMessage.Contains(("Can't set a contact as the default billing contact to a company it does not belong to").ToLower())
                || exceptionMessage.Contains(("The CompanyAddressInfo must match one of the company addresses which is already in the system").ToLower())
                || exceptionMessage.Contains(("Assistant contact must be from the same company as the contact being saved").ToLower())
                || exceptionMessage.Contains(("Reports To contact must be from the same company as the contact being saved").ToLower())
                || exceptionMessage.Contains(("The Company Address record for this Contact must be for the same Company that the contact is saved with").ToLower()))
            {
                return new ContactCompanyMismatchException(GetExceptionMessage(originalMessage), ex);
            }
            // Catches lookups of missing referenced records. Because "Record not found" was tested
            // earlier, this list covers the other wordings. Some entries are fragments, such as
            // "communication type with the description", so any message containing them matches.
            if (exceptionMessage.Contains(("RecordNotFoundException").ToLower())
                || exceptionMessage.Contains(("companyid is invalid").ToLower())
                || exceptionMessage.Contains(("activity status is invalid").ToLower())
                || exceptionMessage.Contains(("Activity Type is invalid").ToLower())
                || exceptionMessage.Contains(("Campaign is invalid").ToLower())
                || exceptionMessage.Contains(("Contact is invalid").ToLower())
                || exceptionMessage.Contains(("Please provide a valid country").ToLower())
                || exceptionMessage.Contains(("AssignTo is invalid").ToLower())
                || exceptionMessage.Contains(("There is no company note with id").ToLower())
                || exceptionMessage.Contains(("The given email address is invalid").ToLower())
                || exceptionMessage.Contains(("You must provide a valid primary sales rep for the opportunity").ToLower())
                || exceptionMessage.Contains(("VendorId not found").ToLower())
                || exceptionMessage.Contains(("VendorName not found").ToLower())
                || exceptionMessage.Contains(("Manufacturer not found").ToLower())
                || exceptionMessage.Contains(("If market is specified, market must exist").ToLower())
                || exceptionMessage.Contains(("If territory is specified, territory must exist").ToLower())
                || exceptionMessage.Contains(("Configuration Type not found").ToLower())
                || exceptionMessage.Contains(("There is no contact with rec id").ToLower())
                || exceptionMessage.Contains(("There is no note type with the description").ToLower())
                || exceptionMessage.Contains(("communication type with the description").ToLower())
                || exceptionMessage.Contains(("There is no contact communication item of type").ToLower())
                || exceptionMessage.Contains(("Company does not exist").ToLower())
                || exceptionMessage.Contains(("Contact does not exist").ToLower())
                || exceptionMessage.Contains(("No company address with the rec id").ToLower())
                || exceptionMessage.Contains(("No campaign with the id").ToLower())
                || exceptionMessage.Contains(("No contact with the id").ToLower())
                || exceptionMessage.Contains(("When providing a location for an opportunity, the value cannot be empty").ToLower())
                || exceptionMessage.Contains(("If category is specified, category must exist").ToLower())
                || exceptionMessage.Contains(("If subcategory is specified, subcategory must exist").ToLower())
                || exceptionMessage.Contains(("If type is specified, type must exist").ToLower())
                || exceptionMessage.Contains(("If class is specified, class must exist").ToLower())
                || exceptionMessage.Contains(("If uom is specified, uom must exist").ToLower())
                || exceptionMessage.Contains(("If vendor is specified, vendor must exist").ToLower())
                || exceptionMessage.Contains(("Could not find product for bundled component").ToLower())
                || exceptionMessage.Contains(("There is no open product demand with rec id").ToLower())
                || exceptionMessage.Contains(("No country with the name ,").ToLower())
                || exceptionMessage.Contains(("A ticket configuration must contain the actual id or device id of a configuration").ToLower())
                || exceptionMessage.Contains(("There is no configuration with the given device id,").ToLower())
                || exceptionMessage.Contains(("There is no configuration with the given device id,").ToLower())
                || exceptionMessage.Contains(("There is no configuration with the given id,").ToLower())
                || exceptionMessage.Contains(("Cannot find company:").ToLower())
                || exceptionMessage.Contains(("Cannot find internal company name from owner table").ToLower())
                || exceptionMessage.Contains(("No time entry exists with the id").ToLower())
                || exceptionMessage.Contains(("Time Entry was not found. Check to make sure this time entry exists").ToLower())
                || exceptionMessage.Contains(("Cannot find passed service ticket").ToLower())
                || exceptionMessage.Contains(("Could not find charge code:").ToLower())
                || exceptionMessage.Contains(("Cannot find the phase for this integration service time entry").ToLower())
                || exceptionMessage.Contains(("Could not find a work type called").ToLower())
                || exceptionMessage.Contains(("Could not find a work role called").ToLower())
                || exceptionMessage.Contains(("company not found").ToLower())
                || exceptionMessage.Contains(("Could not find an activity type called").ToLower()))
            {
                return new RecordNotFoundException(GetExceptionMessage(originalMessage), ex);
            }
            // "The Product ID," is a broad fragment, so any message containing it that reached
            // this point is reported as RecordAlreadyExistsException.
            if (exceptionMessage.Contains(("Company id is not unique").ToLower())
                || exceptionMessage.Contains(("Product ID is not unique").ToLower())
                || exceptionMessage.Contains(("The Product ID,").ToLower()))
            {
                return new RecordAlreadyExistsException(GetExceptionMessage(originalMessage), ex);
            }
            // Deletes blocked by existing references become RecordInUseException.
            if (exceptionMessage.Contains(("This record cannot be deleted because it is referenced by").ToLower()))
            {
                return new RecordInUseException(GetExceptionMessage(originalMessage), ex);
            }
            // Serialization and bundle-rule violations on products become ProductUpdateException.
            if (exceptionMessage.Contains(("Product cannot be serialized if Inventory license is not purchased").ToLower())
                || exceptionMessage.Contains(("Only a product with a class of 'Inventory' can be serialized").ToLower())
                || exceptionMessage.Contains(("This product is part of one or more bundles.  It cannot be a bundle itself").ToLower())
                || exceptionMessage.Contains(("You cannot save this as a phase product bundle because there are service class products with different price attributes in the components list").ToLower()))
            {
                return new ProductUpdateException(GetExceptionMessage(originalMessage), ex);
            }
            // Shipping-target and demand-grouping errors from purchase order creation become
            // PurchaseOrderUpdateException.
            if (exceptionMessage.Contains(("ShipToCustomerCompanyRecId is required for orders which are drop shipped").ToLower())
                || exceptionMessage.Contains(("ShipToCustomerCompanyAddressId is required for orders which are drop shipped").ToLower())
                || exceptionMessage.Contains(("ShipToWarehouse is required for orders which are not drop shipped").ToLower())
                || exceptionMessage.Contains(("Cannot create a purchase order from an empty list of product demands").ToLower())
                || exceptionMessage.Contains(("The verification of the quantity to order for product demand with rec id").ToLower())
                || exceptionMessage.Contains(("No location was defined for any of the product demands").ToLower())
                || exceptionMessage.Contains(("Cannot create a purchase order for product demands associated with different locations").ToLower())
                || exceptionMessage.Contains(("Cannot combine warehouse and drop-ship demands within a single purchase order").ToLower())
                || exceptionMessage.Contains(("Cannot create a purchase order for product demands that need to be shipped to different addresses").ToLower())
                || exceptionMessage.Contains(("Cannot create a purchase order for product demands that need to be shipped to different warehouses").ToLower()))
            {
                return new PurchaseOrderUpdateException(GetExceptionMessage(originalMessage), ex);
            }
            // Serial-number and received-quantity rules on purchase order lines become
            // PurchaseOrderLineItemUpdateException. The third phrase is matched only up to its
            // truncated end, so longer variants still match.
            if (exceptionMessage.Contains(("You cannot use the SerialNumebrs list with a non-serialized product. You can only specify a single GenericSerialNumber for the whole line item that applies to each part").ToLower())
                || exceptionMessage.Contains(("Products which are serialized cannot specify a GenericSerialNumber. Use the SerialNumbers list instead").ToLower())
                || exceptionMessage.Contains(("For a serialized product whose received quantity has already been set, you cannot assign the ReceivedQuantity to anything other than zero. If you merely want to leave the").ToLower())
                || exceptionMessage.Contains(("The number of SerialNumbers must match the ReceivedQuantity amount").ToLower()))
            {
                return new PurchaseOrderLineItemUpdateException(GetExceptionMessage(originalMessage), ex);
            }
            // Database and mail-delivery failures stay a plain Exception but get the trimmed
            // message.
            if (exceptionMessage.Contains(("SqlException").ToLower())
                || exceptionMessage.Contains(("Failure sending mail").ToLower()))
            {
                return new Exception(GetExceptionMessage(originalMessage), ex);
            }
            // Anything unmatched becomes a plain Exception carrying the untrimmed original
            // message.
            return new Exception(originalMessage, ex);
        }

        /// <summary>
        /// Leaves any message without "soapexception" (any case) as it is. Otherwise it drops
        /// everything through the first "--&gt;", then through the first ":" plus one more
        /// character, then everything from the first " at ". Example: "SoapException: Server was
        /// unable to process request. ---&gt; Inner.Error: Record not found at Svc.Find()" gives "
        /// Inner.Error: Record not found at Svc.Find()", then "Record not found at Svc.Find()",
        /// then "Record not found".
        /// </summary>
        internal string GetExceptionMessage(string message)
        {
            // Kept so every exit path below can fall back to the untouched input.
            var orginalMessage = message;
            // A null message throws on the first ToLower and the catch returns null, the unchanged
            // input.
            try
            {
                if (!message.ToLower().Contains("soapexception"))
                {
                    return orginalMessage;
                }
                // IndexOf finds the first "-->", which for "--->" starts at its second dash, so
                // the whole arrow is removed.
                if (message.Contains("-->"))
                {
                    message = message.Remove(0, message.IndexOf("-->", StringComparison.Ordinal) + "-->".Length);
                }
                // Runs after the arrow cut, so the first colon of the inner text is used. The +2
                // skips the colon and the character after it, usually a space. If the colon is the
                // last character, Remove runs past the end and throws, and the original is
                // returned.
                if (message.Contains(":"))
                {
                    message = message.Remove(0, message.IndexOf(":", StringComparison.Ordinal) + 2);
                }
                // Any " at " ends the text, not only the stack trace, so a message with a phrase
                // such as "found at the" is cut there as well.
                if (message.Contains(" at "))
                {
                    message = message.Substring(0, message.IndexOf(" at ", StringComparison.Ordinal));
                }

                // The result can keep a leading space when the colon step found no colon, since
                // the arrow cut leaves the space after "-->".
                return message;
            }
            catch (Exception)
            {
                // Any exception during trimming yields the untouched input, so callers always get
                // some message back.
                return orginalMessage;
            }
        }
    }
}
