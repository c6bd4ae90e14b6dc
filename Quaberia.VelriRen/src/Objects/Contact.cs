/*
 * Mirrors the DorteRen.Contact type, imported as CWContact, as a serializable class with the same
 * members, plus ExternalId, Messages and MatchConditions for searching and matching. The CWContact
 * property converts in both directions: reading builds a new DorteRen contact from the current
 * fields, and writing copies every field from the given one. The constructor that takes a DorteRen
 * contact first runs the default constructor, which creates empty email, fax and phone lists, and
 * then copies through that setter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.VelriRen.Interfaces;
using CWContact = DorteRen.Contact;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public class Contact : IVelriRenSearchableObject, IVelriRenTruthObject
    {
        //Company, Communication Items, Notes, CustomFields, Team Roles are child objects that we may want to implement in the future
        #region CWSDK.Contact implementation

        public int? AddressId { get; set; }
        /// <summary>
        /// The nullable members can carry null to and from the DorteRen contact, keeping an unset
        /// value apart from false, zero or a default date.
        /// </summary>
        public DateTime? Anniversary { get; set; }
        public int? AssistantId { get; set; }
        public DateTime? BirthDay { get; set; }
        public bool? Children { get; set; }
        public DorteRen.CompanyAddressInfo CompanyAddressInfo { get; set; }
        public string CompanyIdentifier { get; set; }
        public bool? DisablePortalLogin { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Emails, Faxes and Phones start as empty lists from the default constructor, but the
        /// CWContact setter replaces them with whatever the source holds.
        /// </summary>
        public List<DorteRen.ContactCommunicationItem> Emails { get; set; }
        public string Fax { get; set; }
        public List<DorteRen.ContactCommunicationItem> Faxes { get; set; }
        public string FaxExt { get; set; }
        public string FirstName { get; set; }
        public DorteRen.ApiGender Gender { get; set; }
        /// <summary>
        /// This public int Id also serves as IVelriRenTruthObject.Id, so no explicit implementation
        /// is needed here; it is 0 until set.
        /// </summary>
        public int Id { get; set; }
        public bool? Inactive { get; set; }
        public string LastName { get; set; }
        public DateTime? LastUpdated { get; set; }
        public int? ManagerId { get; set; }
        public bool? Married { get; set; }
        public string NickName { get; set; }
        public DorteRen.Address PersonalAddress { get; set; }
        public bool? PersonalAddressFlag { get; set; }
        public string Phone { get; set; }
        public string PhoneExt { get; set; }
        public List<DorteRen.ContactCommunicationItem> Phones { get; set; }
        public string PortalPassword { get; set; }
        public short? PortalSecurityLevel { get; set; }
        public string Relationship { get; set; }
        public string School { get; set; }
        public string SID { get; set; }
        public string SignificantOther { get; set; }
        public string SiteName { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public bool? UnsubscribeFlag { get; set; }
        public string UpdatedBy { get; set; }

        /// <summary>
        /// Kept out of XML because every field it carries is already written as one of this class's
        /// own properties; without it each value would appear twice.
        /// </summary>
        [XmlIgnore]
        public CWContact CWContact
        {
            get
            {
                // A new DorteRen contact is built on every read, so two reads give two separate
                // objects, and edits to the returned object do not reach this instance unless it
                // is assigned back to this property.
                return new CWContact
                {
                    AddressId = AddressId,
                    Anniversary = Anniversary,
                    AssistantId = AssistantId,
                    BirthDay = BirthDay,
                    Children = Children,
                    CompanyAddressInfo = CompanyAddressInfo,
                    CompanyIdentifier = CompanyIdentifier,
                    DisablePortalLogin = DisablePortalLogin,
                    Email = Email,
                    Emails = Emails,
                    Fax = Fax,
                    Faxes = Faxes,
                    FaxExt = FaxExt,
                    FirstName = FirstName,
                    Gender = Gender,
                    Id = Id,
                    Inactive = Inactive,
                    LastName = LastName,
                    LastUpdated = LastUpdated,
                    ManagerId = ManagerId,
                    Married = Married,
                    NickName = NickName,
                    PersonalAddress = PersonalAddress,
                    PersonalAddressFlag = PersonalAddressFlag,
                    Phone = Phone,
                    Phones = Phones,
                    PhoneExt = PhoneExt,
                    PortalPassword = PortalPassword,
                    PortalSecurityLevel = PortalSecurityLevel,
                    Relationship = Relationship,
                    School = School,
                    SID = SID,
                    SignificantOther = SignificantOther,
                    SiteName = SiteName,
                    Title = Title,
                    Type = Type,
                    UnsubscribeFlag = UnsubscribeFlag,
                    UpdatedBy = UpdatedBy
                };
            }
            set
            {
                // Overwrites every member, including the lists set up by the constructor, and a
                // null value throws at this first read.
                AddressId = value.AddressId;
                Anniversary = value.Anniversary;
                AssistantId = value.AssistantId;
                BirthDay = value.BirthDay;
                Children = value.Children;
                CompanyAddressInfo = value.CompanyAddressInfo;
                CompanyIdentifier = value.CompanyIdentifier;
                DisablePortalLogin = value.DisablePortalLogin;
                Email = value.Email;
                Emails = value.Emails;
                Fax = value.Fax;
                Faxes = value.Faxes;
                FaxExt = value.FaxExt;
                FirstName = value.FirstName;
                Gender = value.Gender;
                Id = value.Id;
                Inactive = value.Inactive;
                LastName = value.LastName;
                LastUpdated = value.LastUpdated;
                ManagerId = value.ManagerId;
                Married = value.Married;
                NickName = value.NickName;
                PersonalAddress = value.PersonalAddress;
                PersonalAddressFlag = value.PersonalAddressFlag;
                Phone = value.Phone;
                PhoneExt = value.PhoneExt;
                Phones = value.Phones;
                PortalPassword = value.PortalPassword;
                PortalSecurityLevel = value.PortalSecurityLevel;
                Relationship = value.Relationship;
                School = value.School;
                SID = value.SID;
                SignificantOther = value.SignificantOther;
                SiteName = value.SiteName;
                Title = value.Title;
                Type = value.Type;
                UnsubscribeFlag = value.UnsubscribeFlag;
                UpdatedBy = value.UpdatedBy;
            }
        }
        #endregion

        #region Internal Logic Info
        public Contact()
        {
            //As contact can have default construction in instances where no matching contact has been found,
            //we need to declare new instances of child objects by default to negate null exceptions
            //The rest have to be dealt with in the ShouldSerialize functions devoted to them
            Emails = new List<DorteRen.ContactCommunicationItem>();
            Faxes = new List<DorteRen.ContactCommunicationItem>();
            Phones = new List<DorteRen.ContactCommunicationItem>();
        }

        /// <summary>
        /// The default constructor runs first, but the setter then overwrites Emails, Faxes and
        /// Phones with cwContact's own lists, so they are null if the source's are.
        /// </summary>
        public Contact(CWContact cwContact) : this()
        {
            this.CWContact = cwContact;
        }

        /// <summary>
        /// ExternalId, Messages and MatchConditions are left null by both constructors and are
        /// never touched by the CWContact property.
        /// </summary>
        public string ExternalId { get; set; }
        public List<string> Messages { get; set; }
        public MatchConditions MatchConditions { get; set; }
        #endregion
    }
}
