using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.SAAS.Xero.Objects
{
    /// <summary>
    /// The field of a Xero contact that holds the number contacts are matched on.
    /// </summary>
    public enum ContactNumberField
    {
        ContactNumber,
        AccountNumber
    }

    /// <summary>
    /// The fields a document's contact can be matched to an existing Xero contact on.
    /// </summary>
    public enum MatchContactsOn
    {
        Name,
        FirstName,
        LastName,
        EmailAddress,
        TaxNumber,
        Website,
        PostalBoxOfficeAddressLine1,
        PostalBoxOfficePostalCode,
        ContactPersonFirstName,
        ContactPersonLastName,
        DefaultPhoneNumber,
        MobilePhoneNumber,
        FaxNumber
    }

    /// <summary>
    /// What the letters of a generated contact number are taken from.
    /// </summary>
    public enum ContactNumberGenerationConvention
    {
        Name,
        FirstNameLastName,
        LastNameFirstName,
        ContactPersonFirstNameLastName,
        ContactPersonLastNameFirstName,
        PostalBoxOfficeAddressLine1,
        PostalBoxOfficePostalCode
    }

    /// <summary>
    /// How contact numbers are generated: mask, then letters from the convention's field, then a
    /// zero-padded number, e.g. mask "C", 4 letters and 3 digits give "CSMIT001".
    /// </summary>
    [Serializable]
    public class ContactNumberGenerationSettings
    {
        [DisplayName("Enabled")]
        [Description("Generate contact numbers for contacts that have none.")]
        public bool Enabled { get; set; }

        [DisplayName("Convention")]
        [Description("The field the letters of the number are taken from.")]
        public ContactNumberGenerationConvention Convention { get; set; }

        [DisplayName("Alphabetic Length")]
        [Description("The number of letters taken from the field.")]
        public int AlphabeticLength { get; set; } = 4;

        [DisplayName("Numeric Length")]
        [Description("The number of digits that follow the letters.")]
        public int NumericLength { get; set; } = 3;

        [DisplayName("To Purge")]
        [Description("Text removed from the field before the letters are taken, e.g. spaces.")]
        public List<string> ToPurge { get; set; } = new List<string>();

        [DisplayName("Mask")]
        [Description("Optional text that every generated number starts with.")]
        public QuaberiaObject Mask { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

        public bool Validate(out string errMsg)
        {
            errMsg = null;
            if (Enabled && AlphabeticLength < 0)
            {
                errMsg = "The alphabetic length of generated contact numbers cannot be negative.";
            }
            else if (Enabled && NumericLength < 1)
            {
                errMsg = "The numeric length of generated contact numbers must be at least 1.";
            }
            return errMsg == null;
        }

        public override string ToString() => Enabled ? Convention.ToString() : "Disabled";
    }
}
