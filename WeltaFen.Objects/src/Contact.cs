/*
 * Models a contact: name parts, company, postal address, phone, fax and mobile numbers with their
 * codes, six email slots, and child notes, activities, groups and roles. FullName is computed from
 * the name parts and feeds Description, FullAddress and GetCompany. Assigning FullName runs
 * SplitName and GetTitle to refill Title, Forename and Surname. ToString joins every non-null
 * public property and GetHashCode hashes that text, so the hash tracks every property value.
 */
using System.ComponentModel;
using WeltaFen.Objects.TypeConverters;
using System.Text;
using System.Reflection;
using System;
using System.Xml.Serialization;
using System.Globalization;
namespace WeltaFen.Objects
{
    [Serializable]
    [TypeConverter(typeof(ContactConverter))]
    [Description("Expand to see the contact information.")]
    public class Contact : BaseObject
    {
        /// <summary>
        /// Backing fields all start null; besides the setters, they are written by the ten-argument
        /// constructor, SplitName (title, forename, surname) and SetCompany.
        /// </summary>
        private string _title;
        private string _forename;
        private string _middlename;
        private string _surname;
        private string _company;
        private string _description;
        private string _address1;
        private string _address2;
        private string _address3;
        private string _address4;
        private string _town;
        private string _county;
        private string _postcode;
        private string _country;
        private string _countryName;
        private string _telephone;
        private string _telephoneCountryCode;
        private string _telephoneAreaCode;
        private string _fax;
        private string _faxCountryCode;
        private string _faxAreaCode;
        private string _mobile;
        private string _mobileCountryCode;
        private string _mobileAreaCode;
        private string _email;
        private string _email2;
        private string _email3;
        private string _email4;
        private string _email5;
        private string _email6;
        private string _website;
        private string _status;
        private string _spouse;
        private string _contactName;
        private DateTime? _birthdate;
        private string _referredBy;
        private string _lastResults;
        private int? _taxCode;
        private string _tradeContact;
        private string _vatNumber;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Forename
        {
            get { return _forename; }
            set { _forename = value; }
        }

        public string Middlename
        {
            get { return _middlename; }
            set { _middlename = value; }
        }

        public string Surname
        {
            get { return _surname; }
            set { _surname = value; }
        }
        /// <summary>
        /// Computed from Title, Forename, Middlename, Surname and Suffix in that order, and kept
        /// out of XML; assigning it parses the text instead of storing it.
        /// </summary>
        [XmlIgnore]
        public string FullName
        {
            get
            {
                // Null only when all five parts are null; if none is null but all are empty, the
                // result is an empty string.
                if (Title == null && Forename == null && Middlename == null && Surname == null && Suffix == null)
                    return null;

                var name = string.Empty;
                // Each non-empty part gets a trailing space, e.g. Title "Mr", Forename "A",
                // Surname "Brown" builds "Mr A Brown " before the trim below removes the last
                // space.
                if (!string.IsNullOrEmpty(Title))
                    name += Title + " ";

                if (!string.IsNullOrEmpty(Forename))
                    name += Forename + " ";

                if (!string.IsNullOrEmpty(Middlename))
                    name += Middlename + " ";

                if (!string.IsNullOrEmpty(Surname))
                    name += Surname + " ";

                if (!string.IsNullOrEmpty(Suffix))
                    name += Suffix;

                return name.Trim();
            }
            set
            {
                // A null value is ignored; any other value overwrites Title, Forename and Surname,
                // while Middlename and Suffix keep their old values and still show in the getter.
                if (value != null)
                    SplitName(value);
            }
        }

        public string Company
        {
            get { return _company; }
            set { _company = value; }
        }

        /// <summary>
        /// A set description wins even when empty; only null falls back to "FullName - Postcode",
        /// e.g. "Mr A Brown - P1", with a missing side left blank as in " - P1". The result is null
        /// only when both are null or empty.
        /// </summary>
        public string Description
        {
            get
            {
                if (_description != null)
                    return _description;

                if (!string.IsNullOrEmpty(FullName) || !string.IsNullOrEmpty(Postcode))
                    return string.Format("{0} - {1}", FullName, Postcode);

                return null;
            }
            set
            {
                _description = value;
            }
        }

        public string Address1
        {
            get { return _address1; }
            set { _address1 = value; }
        }

        public string Address2
        {
            get { return _address2; }
            set { _address2 = value; }
        }

        public string Address3
        {
            get { return _address3; }
            set { _address3 = value; }
        }

        public string Address4
        {
            get { return _address4; }
            set { _address4 = value; }
        }

        public string Town
        {
            get { return _town; }
            set { _town = value; }
        }

        public string Postcode
        {
            get { return _postcode; }
            set { _postcode = value; }
        }

        public string County
        {
            get { return _county; }
            set { _county = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string CountryName
        {
            get { return _countryName; }
            set { _countryName = value; }
        }

        public string Telephone
        {
            get { return _telephone; }
            set { _telephone = value; }
        }

        public string TelephoneCountryCode
        {
            get { return _telephoneCountryCode; }
            set { _telephoneCountryCode = value; }
        }

        public string TelephoneAreaCode
        {
            get { return _telephoneAreaCode; }
            set { _telephoneAreaCode = value; }
        }

        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        public string FaxCountryCode
        {
            get { return _faxCountryCode; }
            set { _faxCountryCode = value; }
        }

        public string FaxAreaCode
        {
            get { return _faxAreaCode; }
            set { _faxAreaCode = value; }
        }

        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        public string MobileCountryCode
        {
            get { return _mobileCountryCode; }
            set { _mobileCountryCode = value; }
        }

        public string MobileAreaCode
        {
            get { return _mobileAreaCode; }
            set { _mobileAreaCode = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Email2
        {
            get { return _email2; }
            set { _email2 = value; }
        }

        public string Email3
        {
            get { return _email3; }
            set { _email3 = value; }
        }

        public string Email4
        {
            get { return _email4; }
            set { _email4 = value; }
        }

        public string Email5
        {
            get { return _email5; }
            set { _email5 = value; }
        }

        public string Email6
        {
            get { return _email6; }
            set { _email6 = value; }
        }

        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }

        [XmlIgnore]
        public string FullAddress
        {
            get
            {
                var address = string.Empty;
                // The first line is Company when non-empty, otherwise FullName; with neither, the
                // block starts with an empty line, so the result is never null.
                if (!string.IsNullOrEmpty(this.Company))
                    address += this.Company + Environment.NewLine;
                else
                    address += FullName + Environment.NewLine;

                // Later parts are added only when non-empty, every line including the last ends
                // with Environment.NewLine, and Country and CountryName are never printed.
                if (!string.IsNullOrEmpty(Address1))
                    address += Address1 + Environment.NewLine;

                if (!string.IsNullOrEmpty(Address2))
                    address += Address2 + Environment.NewLine;

                if (!string.IsNullOrEmpty(Address3))
                    address += Address3 + Environment.NewLine;

                if (!string.IsNullOrEmpty(Address4))
                    address += Address4 + Environment.NewLine;

                if (!string.IsNullOrEmpty(Town))
                    address += Town + Environment.NewLine;

                if (!string.IsNullOrEmpty(County))
                    address += County + Environment.NewLine;

                if (!string.IsNullOrEmpty(Postcode))
                    address += Postcode + Environment.NewLine;

                return address;
            }
        }

        public string Website
        {
            get { return _website; }
            set { _website = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Spouse
        {
            get { return _spouse; }
            set { _spouse = value; }
        }

        public DateTime? Birthdate
        {
            get
            {
                if (_birthdate == null) return null;
                return _birthdate;
            }
            set { _birthdate = value; }
        }

        public string ReferredBy
        {
            get { return _referredBy; }
            set { _referredBy = value; }
        }

        public string LastResults
        {
            get { return _lastResults; }
            set { _lastResults = value; }
        }

        public NoteCollection Notes { get; set; }

        public int? TaxCode
        {
            get
            {
                if (_taxCode == null) return null;
                return _taxCode;
            }
            set { _taxCode = value; }
        }

        public string VatNumber
        {
            get { return _vatNumber; }
            set { _vatNumber = value; }
        }

        public string Suffix { get; set; }

        public string TradeContact
        {
            get { return _tradeContact; }
            set { _tradeContact = value; }
        }

        [Category("Defaults")]
        [DisplayName("Activities")]
        [Description("Activity collection of the contact.")]
        public ActivityCollection Activities { get; set; }
        [Category("Defaults")]
        [DisplayName("Groups")]
        [Description("Group collection of the contact.")]
        public GroupCollection Groups { get; set; }
        public RoleCollection Roles { get; set; }
        /// <summary>
        /// Creates the four child collections empty, so Notes, Activities, Groups and Roles are
        /// non-null on a new contact.
        /// </summary>
        public Contact() : base()
        {
            Notes = new NoteCollection();
            Activities = new ActivityCollection();
            Groups = new GroupCollection();
            Roles = new RoleCollection();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the collections exist, then writes fields
        /// directly; Middlename, Suffix and the other fields stay null.
        /// </summary>
        public Contact(string title, string forename, string surname, string company, string address1, string town, string postcode, string country, string telephone, string email) : this()
        {
            _title = title;
            _forename = forename;
            _surname = surname;
            _company = company;
            _address1 = address1;
            _town = town;
            _postcode = postcode;
            _country = country;
            _telephone = telephone;
            _email = email;
        }

        /// <summary>
        /// True when any address line, Town, County, Postcode or Country is non-empty; names and
        /// Company are ignored, and Country counts here although FullAddress omits it.
        /// </summary>
        public bool AddressProvided()
        {
            return (!String.IsNullOrEmpty(Address1) || !String.IsNullOrEmpty(Address2) || !String.IsNullOrEmpty(Address3) || !String.IsNullOrEmpty(Address4) || !String.IsNullOrEmpty(Town) || !String.IsNullOrEmpty(County) || !String.IsNullOrEmpty(Postcode) || !String.IsNullOrEmpty(Country));
        }

        /// <summary>
        /// Falls back to FullName when the company is null or empty, so it returns null when every
        /// name part is null.
        /// </summary>
        public string GetCompany()
        {
            if (string.IsNullOrEmpty(_company))
                return FullName;

            return _company;
        }

        /// <summary>
        /// Stores the first non-null of company, fullName and an empty string; an empty company is
        /// kept, e.g. SetCompany("", "A Brown") stores "" while SetCompany(null, "A Brown") stores
        /// "A Brown".
        /// </summary>
        public void SetCompany(string company, string fullName)
        {
            _company = company ?? fullName ?? string.Empty;
        }

        /// <summary>
        /// Splits the 'name'. Names can be in the following formats:
        /// Mr A Brown
        /// Mr A B Brown
        /// Mr A B C Brown
        /// Mr A B C D Brown
        /// Mr Anthony B Brown
        /// With no title
        /// A Brown
        /// A B Brown
        /// etc
        /// </summary>
        /// <param name="name">Name to split.</param>
        public void SplitName(string name)
        {
            // A null name changes nothing; otherwise all three fields are overwritten, with empty
            // strings for parts not found.
            if (name != null)
            {
                string title = string.Empty;
                string forename = string.Empty;
                string surname = string.Empty;

                // Dots become spaces so "Mr. A. Brown" reads like "Mr A Brown"; the doubled spaces
                // leave empty tokens that add only spaces to the forename, which the final Trim
                // removes.
                name = name.Replace('.', ' ');
                name = name.Trim();
                string[] splitName = name.Split(' ');

                int length = splitName.Length;
                if (length > 0)
                {
                    // A single token is the surname alone, e.g. "Brown" gives empty Title and
                    // Forename; an empty input gives an empty surname.
                    if (length > 1)
                    {
                        surname = splitName[length - 1];
                        title = GetTitle(splitName[0]);

                        // The last token is always the surname. Without a recognised title, every
                        // earlier token joins the forename, e.g. "A B Brown" gives Forename "A B";
                        // with one, the loop starts after it, e.g. "Dr A Brown" gives Title "Dr",
                        // Forename "A".
                        if (title.Length == 0)
                        {
                            for (int i = 0; i < length - 1; i++)
                            {
                                forename += " " + splitName[i];
                            }
                        }
                        else
                        {
                            for (int i = 1; i < length - 1; i++)
                            {
                                forename += " " + splitName[i];
                            }
                        }
                        forename = forename.Trim();
                    }
                    else
                        surname = splitName[0];
                }

                _title = title;
                _forename = forename;
                _surname = surname;
            }
        }

        /// <summary>
        /// Invariant lowercasing makes matching case-insensitive and the result uses one fixed
        /// spelling, e.g. "DR" gives "Dr"; any other token returns an empty string, which SplitName
        /// reads as no title.
        /// </summary>
        private static string GetTitle(string name)
        {
            name = name.ToLower(CultureInfo.InvariantCulture);
            if (String.Equals(name, "mr")) return "Mr";
            if (String.Equals(name, "mrs")) return "Mrs";
            if (String.Equals(name, "miss")) return "Miss";
            if (String.Equals(name, "ms")) return "Ms";
            if (String.Equals(name, "dr")) return "Dr";
            if (String.Equals(name, "prof")) return "Prof";
            if (String.Equals(name, "sir")) return "Sir";
            return String.Empty;
        }

        /// <summary>
        /// Treats empty strings as absent, unlike the FullName getter's null check, so all-empty
        /// parts give false here while FullName returns an empty string.
        /// </summary>
        public bool FullNameProvided()
        {
            return (!string.IsNullOrEmpty(Title) || !string.IsNullOrEmpty(Forename) || !string.IsNullOrEmpty(Middlename) || !string.IsNullOrEmpty(Surname) || !string.IsNullOrEmpty(Suffix));
        }

        /// <summary>
        /// Because the hash comes from ToString, changing any public property changes it; a contact
        /// must not be modified while stored as a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Reflects over every public property, computed ones included, and appends each non-null
        /// value's text with no separator; each getter runs twice, and collections add their own
        /// ToString text.
        /// </summary>
        public override string ToString()
        {
            var returnString = new StringBuilder();
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                if (property.GetValue(this, null) != null)
                    returnString.Append(property.GetValue(this, null));
            }
            return returnString.ToString();
        }
    }
}
