/*
 * Converts a Contact to and from one string of fifteen labelled fields, "Title:..., Forename:...,
 * ... Email:...", and lets it expand into its fields in a property grid. ConvertTo writes the
 * labels in a fixed order. ConvertFrom walks the same labels in that order with two moving
 * indexes, taking the text between each field's colon and the next label. A string written by
 * ConvertTo has the shape ConvertFrom reads, but null properties come back as empty strings, since
 * concatenation writes null as nothing.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WeltaFen.Objects.TypeConverters
{
    /// <summary>
    /// Deriving from ExpandableObjectConverter lets a property grid show a Contact property as a
    /// node whose fields can be edited one by one, alongside the one-line text form.
    /// </summary>
    public class ContactConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Adds Contact as a target type on top of the targets the base converter allows; the
            // string form itself is built in ConvertTo below.
            if (destinationType == typeof(Contact))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a Contact going to string is handled here; every other value and target type
            // falls through to the base converter.
            if (destinationType == typeof(string) && value is Contact)
            {
                // Null properties concatenate as empty text, so an empty Forename gives ",
                // Forename:, Surname:" in the result.
                Contact contact = ( Contact )value;

                // Parsing ends each value at the ", Label:" that follows it, so a value may
                // contain commas.
                return "Title:" + contact.Title + ", Forename:" + contact.Forename + ", Surname:" + contact.Surname + ", Company:" + contact.Company +
                        ", Address1:" + contact.Address1 + ", Address2:" + contact.Address2 + ", Address3:" + contact.Address3 + ", Town:" + contact.Town +
                        ", County:" + contact.County + ", Postcode:" + contact.Postcode + ", Country:" + contact.Country + ", Telephone:" + contact.Telephone +
                        ", Fax:" + contact.Fax + ", Mobile:" + contact.Mobile + ", Email:" + contact.Email;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Any string is accepted at this stage; one that does not match the labelled layout
            // fails later, in ConvertFrom.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    string st = (string)value;
                    // Each field is the text after the next ':' up to the next field's ", Label:".
                    // The search restarts just past the previous one, so
                    // "Title:Mr, Forename:Ann, ..." gives "Mr" then "Ann".
                    int iFirst = st.IndexOf(':');
                    // Anything before the first ':' is skipped, so the Title label itself is never
                    // checked.
                    int iSecond = st.IndexOf(", Forename:");
                    // A string with no ':' or no ", Forename:" skips parsing and goes to the base
                    // converter, which throws NotSupportedException for strings.
                    if (iFirst != -1 && iSecond != -1)
                    {
                        // For "Title:Mr, Forename:Ann" iFirst is 5 and iSecond is 8, so
                        // Substring(6, 8 - 5 - 1) gives "Mr"; an empty title gives length 0 and an
                        // empty string.
                        string title = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        // Searching from iSecond + 1 starts on the space after the comma, so the
                        // next ':' is this label's own colon: in the example ", Forename:" starts
                        // at 8 and IndexOf(':', 9) returns 18.
                        iFirst = st.IndexOf(':', iSecond + 1);
                        // Each label is searched for only after the previous one, so the labels
                        // must appear in exactly this order, and a value must not itself contain
                        // the text of the label that follows it.
                        iSecond = st.IndexOf(", Surname:", iSecond + 1);
                        // All fourteen labels are required. Once one is missing, IndexOf returns -1
                        // and Substring gets a negative length and throws. The catch turns that
                        // into an ArgumentException.
                        string forename = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Company:", iSecond + 1);
                        string surname = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Address1:", iSecond + 1);
                        string company = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Address2:", iSecond + 1);
                        string address1 = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Address3:", iSecond + 1);
                        string address2 = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Town:", iSecond + 1);
                        string address3 = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", County:", iSecond + 1);
                        string town = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Postcode:", iSecond + 1);
                        string county = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Country:", iSecond + 1);
                        string postcode = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Telephone:", iSecond + 1);
                        string country = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Fax:", iSecond + 1);
                        string tel = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Mobile:", iSecond + 1);
                        string fax = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        iSecond = st.IndexOf(", Email:", iSecond + 1);
                        string mobile = st.Substring(iFirst + 1, iSecond - iFirst - 1);
                        iFirst = st.IndexOf(':', iSecond + 1);
                        // Email takes everything after its colon.
                        string email = st.Substring(iFirst + 1);
                 
                        // Every field is set from the parsed text, never null, and spaces inside a
                        // value are kept as written, since nothing is trimmed.
                        return new Contact
                        {
                            Title = title,
                            Forename = forename,
                            Surname = surname,
                            Company = company,
                            Address1 = address1,
                            Address2 = address2,
                            Address3 = address3,
                            Town = town,
                            County = county,
                            Postcode = postcode,
                            Country = country,
                            Telephone = tel,
                            Fax = fax,
                            Mobile = mobile,
                            Email = email
                        };
                    }
                }

                catch
                {
                    // The message quotes the whole input string.
                    throw new ArgumentException("Can not convert '" + (string)value + "' to type Contact");
                }
            }
            // Non-string values, and strings lacking the first ':' or ", Forename:", end up here.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
