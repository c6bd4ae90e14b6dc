/*
 * Reads typed values out of named child elements of Intacct XML, fills in missing children, and
 * holds the element-name constants used for those lookups. Each typed reader takes the same path:
 * find the named child, skip it when the child is missing or its text is empty, then try-parse and
 * return null on failure. Callers therefore get a nullable result instead of an exception.
 * CheckElement is the writing side: it finds or creates the child, then sets its text only when
 * the child is empty.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Quaberia.ERP.SageIntacct.Extensions
{
    /// <summary>
    /// Holds no state, and none of the readers modifies the element they read.
    /// </summary>
    public static class XElementExtensions
    {
        /// <summary>
        /// bool.TryParse accepts "true" and "false" in any letter case, but not "1" or "0", which
        /// give null.
        /// </summary>
        public static bool? GetBool(this XElement element, string elementName)
        {
            bool? value = null;
            // Returns null when the element is null, the child is missing or its text is empty, or
            // when parsing fails.
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value)) 
            {
                // Value joins the text of all descendants, so a child that holds nested elements
                // is parsed as their combined text.
                if (bool.TryParse(element.Element(elementName).Value, out var result))
                {
                    value = result;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns null when neither parse accepts the text, for example "tomorrow".
        /// </summary>
        public static DateTime? GetDateTime(this XElement element, string elementName)
        {
            DateTime? value = null;
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value))
            {
                // The culture-dependent parse is tried first; the fixed en-US MM/dd/yyyy form is
                // the fallback, so "03/04/2024" becomes March 4 only if the first parse fails.
                if (DateTime.TryParse(element.Element(elementName).Value, out var result) || DateTime.TryParseExact(element.Element(elementName).Value, "MM/dd/yyyy", new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out result))
                {
                    value = result;
                }
            }
            return value;
        }
        
        public static decimal? GetDecimal(this XElement element, string elementName)
        {
            decimal? value = null;
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value))
            {
                // Parsing uses the current culture, so a decimal separator that culture does not
                // use makes this return null.
                if (decimal.TryParse(element.Element(elementName).Value, out var result))
                {
                    // The default number style also accepts the culture's thousands separator, so
                    // under en-US "1,234.50" reads as 1234.50.
                    value = result;
                }
            }
            return value;
        }
        
        /// <summary>
        /// int.TryParse uses the integer number style, so "3.0", "1,000" and values outside the
        /// Int32 range all give null rather than a truncated or wrapped number.
        /// </summary>
        public static int? GetInt(this XElement element, string elementName)
        {
            int? value = null;
            if (element != null && element.Element(elementName) != null && !string.IsNullOrEmpty(element.Element(elementName).Value)) 
            {
                if (int.TryParse(element.Element(elementName).Value, out var result))
                {
                    value = result;
                }
            }
            return value;
        }
        
        /// <summary>
        /// Returns null when the element or the child is missing, so a missing child (null) can be
        /// told apart from an empty one (empty string).
        /// </summary>
        public static string GetString(this XElement element, string elementName)
        {
            // Unlike the typed readers, an empty child yields an empty string, not null.
            return element?.Element(elementName)?.Value;
        }

        /// <summary>
        /// Returns the named child, creating it when missing; an existing value is never
        /// overwritten, only filled when empty.
        /// </summary>
        public static XElement CheckElement(this XElement element, string name, string value, bool addBeforeFirstElement = false)
        {
            // Only the first child with this name is found, and any later duplicates are left
            // untouched.
            var newElement = element.Element(name);
            if (newElement == null)
            {
                // The child is created empty, and the check below fills it, so a null or empty
                // value leaves an empty element in the tree.
                newElement = new XElement(name);
                if (addBeforeFirstElement)
                {
                    // First() throws when the element has no children, so addBeforeFirstElement
                    // needs at least one existing child.
                    element.Elements().First().AddBeforeSelf(newElement);
                }
                else
                {
                    // Without the flag, the new child is appended after all existing children.
                    element.Add(newElement);
                }
            }
            // For example, an existing <MEMO>abc</MEMO> given "xyz" keeps "abc", while an empty
            // <MEMO/> given "xyz" becomes <MEMO>xyz</MEMO>.
            if (string.IsNullOrEmpty(newElement.Value) && !string.IsNullOrEmpty(value))
            {
                newElement.Value = value;
            }

            // The returned element is the live node inside the tree, so later changes made to it
            // through the return value show up in the document.
            return newElement;
        }

        #region Element names

        /// <summary>
        /// The element names read by name (nameof) from transaction XML; each holds its own name.
        /// </summary>
        public const string BASECURR = nameof(BASECURR);
        public const string BILLINGTEMPLATE = nameof(BILLINGTEMPLATE);
        public const string BUNDLENUMBER = nameof(BUNDLENUMBER);
        public const string CLASSID = nameof(CLASSID);
        public const string CONTRACTID = nameof(CONTRACTID);
        public const string CREATEDFROM = nameof(CREATEDFROM);
        public const string CURRENCY = nameof(CURRENCY);
        public const string CUSTOMERID = nameof(CUSTOMERID);
        public const string CUSTVENDID = nameof(CUSTVENDID);
        public const string DEPARTMENTID = nameof(DEPARTMENTID);
        public const string DISCOUNTPERCENT = nameof(DISCOUNTPERCENT);
        public const string DISCOUNT_MEMO = nameof(DISCOUNT_MEMO);
        public const string DOCID = nameof(DOCID);
        public const string DOCNO = nameof(DOCNO);
        public const string DOCPARID = nameof(DOCPARID);
        public const string DROPSHIP = nameof(DROPSHIP);
        public const string EMPLOYEEID = nameof(EMPLOYEEID);
        public const string EXCHRATE = nameof(EXCHRATE);
        public const string EXCHRATEDATE = nameof(EXCHRATEDATE);
        public const string EXCHRATETYPE = nameof(EXCHRATETYPE);
        public const string ITEMDESC = nameof(ITEMDESC);
        public const string ITEMID = nameof(ITEMID);
        public const string LINELEVELSIMPLETAXTYPE = nameof(LINELEVELSIMPLETAXTYPE);
        /// <summary>
        /// nameof returns the identifier exactly as written, so underscores as in LINE_NO are part
        /// of the element name.
        /// </summary>
        public const string LINE_NO = nameof(LINE_NO);
        public const string LOCATIONID = nameof(LOCATIONID);
        public const string MEMO = nameof(MEMO);
        public const string MESSAGE = nameof(MESSAGE);
        public const string NAME = nameof(NAME);
        public const string ORIGDOCDATE = nameof(ORIGDOCDATE);
        public const string PONUMBER = nameof(PONUMBER);
        public const string PRICE = nameof(PRICE);
        public const string PROJECTID = nameof(PROJECTID);
        public const string QUANTITY = nameof(QUANTITY);
        public const string RENEWALMACRO = nameof(RENEWALMACRO);
        public const string REVRECENDDATE = nameof(REVRECENDDATE);
        public const string REVRECSTARTDATE = nameof(REVRECSTARTDATE);
        public const string REVRECTEMPLATE = nameof(REVRECTEMPLATE);
        public const string SHIPPINGMETHOD = nameof(SHIPPINGMETHOD);
        public const string STATE = nameof(STATE);
        public const string SUPDOCID = nameof(SUPDOCID);
        public const string TASKID = nameof(TASKID);
        public const string TAXABLE = nameof(TAXABLE);
        public const string UNIT = nameof(UNIT);
        public const string VENDORID = nameof(VENDORID);
        public const string WAREHOUSEID = nameof(WAREHOUSEID);
        /// <summary>
        /// Renaming any of these constants also changes the string it holds, and with it the XML
        /// element name that is read or created.
        /// </summary>
        public const string WHENCREATED = nameof(WHENCREATED);
        public const string WHENDUE = nameof(WHENDUE);
        public const string WHENPOSTED = nameof(WHENPOSTED);

        #endregion
    }
}
