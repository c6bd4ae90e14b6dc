/*
 * Wraps Sage Intacct lookup calls and reads their results. ExecuteLookup fetches one object's
 * definition and stores it encrypted. ExecuteRelationshipLookups walks the Relationship entries of
 * an already fetched lookup and calls ExecuteLookup once per distinct related object name.
 * ExecuteLookup reports API errors in its returned tuple instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Intacct.SDK.Functions.AccountsPayable;
using Intacct.SDK.Functions.Common;
using Intacct.SDK.Xml.Response;
using Quaberia.Common.Encryption;
using Quaberia.ERP.SageIntacct.Api;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    public static class QuaberiaSageIntacctHelper {
        /// <summary>
        /// Returns whether any direct child of xml carries ISCUSTOM='true', together with those
        /// children in document order.
        /// </summary>
        public static (bool, List<XElement>) CheckCustomFieldsExist(XElement xml) {
            List<XElement> customFields = xml.XPathSelectElements("*[@ISCUSTOM='true']").ToList();
            return (customFields.Any(), customFields);
        }

        /// <summary>
        /// Success is true only when no exception message was recorded. On failure the returned
        /// lookup has its ObjectName but no Xml or LastLookupDate.
        /// </summary>
        public static (bool Success, QuaberiaSageIntacctLookup Lookup, string ErrorMessage) ExecuteLookup(QuaberiaSageIntacctClient client, string objectName) {
            QuaberiaSageIntacctLookup lookup = new QuaberiaSageIntacctLookup() { ObjectName = objectName };
            string err = "";
            Lookup request = new Lookup("") { Object = objectName };

            try
            {
                // Only the first result and its first data element are kept; a response lacking
                // either throws inside the try and is returned as an error.
                Result response = client.Execute(request).Results[0];
                lookup.Xml = EncryptionHelper.Encrypt(response.Data[0].ToString());
                lookup.LastLookupDate = DateTime.Now;
            }
            catch (Exception x)
            {
                err = x.Message;
            }

            return (string.IsNullOrEmpty(err), lookup, err);
        }

        public static (bool Success, List<QuaberiaSageIntacctRelationshipLookup> RelationshipLookups, List<string> ErrorMessages) ExecuteRelationshipLookups(QuaberiaSageIntacctClient client, QuaberiaSageIntacctLookup lookup) {
            List<QuaberiaSageIntacctRelationshipLookup> lookups = new List<QuaberiaSageIntacctRelationshipLookup>();
            List<string> errs = new List<string>();
            foreach (XElement x in lookup.XDocument.XPathSelectElements("//Relationship"))
            {
                // Each Relationship must have OBJECTNAME and OBJECTPATH children, since Element
                // returns null otherwise and reading Value then throws outside any catch.
                string objectName = x.Element("OBJECTNAME").Value;
                string objectPath = x.Element("OBJECTPATH").Value;
                QuaberiaSageIntacctRelationshipLookup quaberiaLookup = new QuaberiaSageIntacctRelationshipLookup() { ObjectName = objectName, ObjectPath = objectPath };
                // Objects already fetched are not requested again. Two relationships to VENDOR
                // under different paths make one API call and two entries, and the second entry
                // reuses the first one's Xml without a LastLookupDate.
                if (!lookups.Any(rl => rl.ObjectName == objectName))
                {
                    (bool success, QuaberiaSageIntacctLookup relatedLookup, string err) = ExecuteLookup(client, objectName);

                    if (!success)
                    {
                        // A failed object is not added to lookups, so a later relationship with
                        // the same name triggers another call.
                        errs.Add($"{objectPath} ({objectName}) - {err}");
                        continue;
                    }
                    else
                    {
                        quaberiaLookup.Xml = relatedLookup.Xml;
                        quaberiaLookup.LastLookupDate = DateTime.Now; 
                    }
                }
                else
                    quaberiaLookup.Xml = lookups.FirstOrDefault(rl => rl.ObjectName == objectName).Xml;

                lookups.Add(quaberiaLookup);
            }
            // Success means at least one lookup was built, so it can be true while the error list
            // is non-empty.
            return (lookups.Any(), lookups, errs);
        }

        /// <summary>
        /// Collects the text of every ID element at any depth, in document order.
        /// </summary>
        public static List<string> GetFieldsFromLookupXDocument(XDocument lookupXDocument) => lookupXDocument.XPathSelectElements("//ID").Select(e => e.Value).ToList();
    }
}
