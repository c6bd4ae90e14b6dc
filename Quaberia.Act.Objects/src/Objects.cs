/*
 * Models contact, company, group, activity, history and note records for XML exchange through
 * XmlSerializer attributes. Each relation list can hold either a full nested record or a
 * lightweight link, and the serializer picks the element name from each item's runtime type.
 * AsLink reduces a record to its link form. Every object carries its own Messages, and the
 * HasErrors overrides walk their child lists through CollectionHasErrors, so one call on a
 * top-level record finds an Error message at any depth reached through those lists. Dates are held
 * as DateTime? and written through string proxy properties with fixed day-first layouts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quaberia.Act.Objects
{
    /// <summary>
    /// A name/value pair held in CustomFieldActObject.CustomFields; it has identifiers and messages
    /// like any record but no link form.
    /// </summary>
    public class CustomField : BaseActObject
    {

        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// A custom field cannot be referenced on its own, so this returns null; code that turns a
        /// mixed collection into links must skip null results.
        /// </summary>
        public override Link AsLink()
        {
            return null;
        }
    }
    /// <summary>
    /// A scheduled item with its attendees and associations. It does not override HasErrors, so
    /// only its own Messages are checked, not its association lists.
    /// </summary>
    public class Activity : BaseActObject
    {
        /// <summary>
        /// Lists start empty rather than null, so callers can add to them and iterate them without
        /// null checks.
        /// </summary>
        public Activity()
        {
            ScheduleWithContacts = new List<BaseActObject>();
            AssociateWithGroups = new List<BaseActObject>();
            AssociateWithCompanies = new List<BaseActObject>();
            AssociateWithOpportunities = new List<BaseActObject>();
            Resources = new List<Resource>();
        }

        public string ActivityType { get; set; }
        public string ActivityResult { get; set; }
        /// <summary>
        /// Excluded from XML; StartDateString carries the value instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// Proxy for StartDate. The getter writes day first with invariant separators, so the 7th
        /// of March becomes "07/03/" plus the four-digit year; with no date it returns null and the
        /// element is left out. The setter uses ParseExact, so any other layout, such as "7/3/..."
        /// or year first, throws FormatException. When the element is absent the setter is never
        /// called and StartDate stays null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "StartDate", DataType = "string")]
        public string StartDateString
        {
            get { return StartDate.HasValue ? StartDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : null; }
            set { StartDate = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? StartTime { get; set; }
        /// <summary>
        /// Proxy for StartTime; 14:05 is written as "14:05:00". Parsing a time-only string gives a
        /// DateTime whose date part is the current date, so only the time component of StartTime
        /// means anything after reading XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "StartTime", DataType = "string")]
        public string StartTimeString
        {
            get { return StartTime.HasValue ? StartTime.Value.ToString("HH:mm:ss") : null; }
            set { StartTime = DateTime.ParseExact(value, "HH:mm:ss", CultureInfo.InvariantCulture); }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Same day-first layout and null handling as StartDateString. End date and end time are
        /// stored separately, and nothing here checks that the end follows the start.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "EndDate", DataType = "string")]
        public string EndDateString
        {
            get { return EndDate.HasValue ? EndDate.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : null; }
            set { EndDate = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Same time-only handling as StartTimeString; after parsing, the date part is the current
        /// date.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "EndTime", DataType = "string")]
        public string EndTimeString
        {
            get { return EndTime.HasValue ? EndTime.Value.ToString("HH:mm:ss") : null; }
            set { EndTime = DateTime.ParseExact(value, "HH:mm:ss", CultureInfo.InvariantCulture); }
        }
        public bool? IsTimeless { get; set; }
        public bool? UseBanner { get; set; }
        /// <summary>
        /// Each association list may mix full Contact objects and ContactLink references.
        /// XmlSerializer names each element after the item's runtime type, and an item of a type
        /// not listed here makes serialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("ContactLink", typeof(ContactLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Contact", typeof(Contact), IsNullable = false)]
        public List<BaseActObject> ScheduleWithContacts { get; set; }
        [System.Xml.Serialization.XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public List<BaseActObject> AssociateWithGroups { get; set; }
        [System.Xml.Serialization.XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> AssociateWithCompanies { get; set; }
        [System.Xml.Serialization.XmlArrayItem("OpportunityLink", typeof(OpportunityLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Opportunity", typeof(Opportunity), IsNullable = false)]
        public List<BaseActObject> AssociateWithOpportunities { get; set; }
        public bool? SendInvitationEmail { get; set; }
        public string Regarding { get; set; }
        public List<Resource> Resources { get; set; }
        public string Location { get; set; }
        public string Priority { get; set; }
        public string Colour { get; set; }
        /// <summary>
        /// The organiser and the creator are always held in link form, never as full contacts.
        /// </summary>
        public ContactLink ScheduleFor { get; set; }
        public ContactLink ScheduledBy { get; set; }
        public bool? IsCleared { get; set; }
        public bool? IsAlarmCleared { get; set; }
        public string DetailsRtf { get; set; }
        public string Details { get; set; }
        public string Attachment { get; set; }
        public bool? Private { get; set; }

        /// <summary>
        /// Activities have no name-bearing link type, so they reduce to a plain Link with only the
        /// two identifiers. That exact type is what the ActivityLink entries on the Company,
        /// Contact and Group lists accept.
        /// </summary>
        public override Link AsLink()
        {
            return new Link() { Id = Id, UniqueId = UniqueId };
        }
    }

    /// <summary>
    /// Root of every record and link. It carries the identifiers and the per-object messages, and
    /// it defines the error check that subclasses extend over their child lists.
    /// </summary>
    [Serializable]
    public abstract class BaseActObject
    {

        /// <summary>
        /// Each subclass decides its reference form: full records build a new link, link types
        /// return themselves, and CustomField returns null.
        /// </summary>
        public abstract Link AsLink();

        public string Id { get; set; }
        /// <summary>
        /// XmlSerializer calls ShouldSerializeId to decide whether to write Id. A null or empty Id
        /// is left out, so a new record without an identifier produces no Id element.
        /// </summary>
        public virtual bool ShouldSerializeId()
        {
            return !string.IsNullOrEmpty(Id);
        }

        public string UniqueId { get; set; }
        /// <summary>
        /// Same rule as ShouldSerializeId: a null or empty UniqueId is not written.
        /// </summary>
        public virtual bool ShouldSerializeUniqueId()
        {
            return !string.IsNullOrEmpty(UniqueId);
        }

        /// <summary>
        /// Messages starts empty so HasErrors can loop without a null check. Subclass constructors
        /// run after this one, so their own lists are also in place before any override of
        /// HasErrors can run.
        /// </summary>
        public BaseActObject()
        {
            Messages = new List<Message>();
        }

        public List<Message> Messages { get; set; }
        /// <summary>
        /// Leaves out the Messages element when the list is null or empty; unlike HasErrors, this
        /// tolerates null.
        /// </summary>
        public virtual bool ShouldSerializeMessages()
        {
            return Messages != null && Messages.Count > 0;
        }

        /// <summary>
        /// Returns true at the first message of type Error. Warnings alone give false, as does an
        /// empty list. Messages must not be null: assigning null makes the loop throw
        /// NullReferenceException.
        /// </summary>
        public virtual bool HasErrors()
        {
            bool errors = false;
            foreach (Message message in Messages)
            {
                if (message.Type == Message.MessageType.Error)
                {
                    errors = true;
                    break;
                }
            }
            return errors;
        }
        /// <summary>
        /// Calls HasErrors on each element and stops at the first true. Because HasErrors is
        /// virtual, a full Company inside a list also checks its own nested lists, while a link
        /// checks only its own Messages. An empty list gives false; a null list or a null element
        /// throws.
        /// </summary>
        public static bool CollectionHasErrors(List<BaseActObject> collection)
        {
            bool errors = false;
            foreach (BaseActObject objectInCollection in collection)
            {
                if (objectInCollection.HasErrors())
                {
                    errors = true;
                    break;
                }
            }
            return errors;
        }
    }

    /// <summary>
    /// A full company record with its addresses, its related records and an optional division tree.
    /// </summary>
    public class Company : CustomFieldActObject
    {
        public Company()
        {
            Contacts = new List<BaseActObject>();
            Activities = new List<BaseActObject>();
            Opportunities = new List<BaseActObject>();
            History = new List<BaseActObject>();
            Notes = new List<BaseActObject>();
            Divisions = new List<BaseActObject>();
            Documents = new List<string>();
        }

        /// <summary>
        /// Checks its own messages, then Contacts, Activities, Opportunities, History, Notes and
        /// Divisions in that order, stopping at the first error. Documents are plain strings with
        /// no messages. Example: if the second contact carries an Error message, the base check
        /// returns false, Contacts returns true, and the remaining lists are not visited.
        /// </summary>
        public override bool HasErrors()
        {
            return base.HasErrors() || BaseActObject.CollectionHasErrors(Contacts) || BaseActObject.CollectionHasErrors(Activities) || BaseActObject.CollectionHasErrors(Opportunities) || BaseActObject.CollectionHasErrors(History) || BaseActObject.CollectionHasErrors(Notes) || BaseActObject.CollectionHasErrors(Divisions);
        }

        public string CompanyName { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string TollFree { get; set; }
        public string Website { get; set; }
        public string Ticker { get; set; }
        public string Description { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Post { get; set; }
        public string Country { get; set; }
        public string BillingAddress1 { get; set; }
        public string BillingAddress2 { get; set; }
        public string BillingCity { get; set; }
        public string BillingCounty { get; set; }
        public string BillingPost { get; set; }
        public string BillingCountry { get; set; }
        public string ShippingAddress1 { get; set; }
        public string ShippingAddress2 { get; set; }
        public string ShippingCity { get; set; }
        public string ShippingCounty { get; set; }
        public string ShippingPost { get; set; }
        public string ShippingCountry { get; set; }
        public string Status { get; set; }
        public string ReferredBy { get; set; }
        public string Industry { get; set; }
        public string Region { get; set; }
        public string Territory { get; set; }
        public string Division { get; set; }
        /// <summary>
        /// Nullable, so an unset revenue or head count stays distinct from zero.
        /// </summary>
        public decimal? Revenue { get; set; }
        public int? NumberOfEmployees { get; set; }
        public string SicCode { get; set; }
        public ContactLink RecordManager { get; set; }
        /// <summary>
        /// Nested divisions may be links or full companies; a full Company here is checked
        /// recursively by HasErrors.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> Divisions { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ContactLink", typeof(ContactLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Contact", typeof(Contact), IsNullable = false)]
        public List<BaseActObject> Contacts { get; set; }
        /// <summary>
        /// ActivityLink entries are typed as plain Link, which is what Activity.AsLink returns.
        /// Only a plain Link or an Activity fits this list.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("ActivityLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Activity", typeof(Activity), IsNullable = false)]
        public List<BaseActObject> Activities { get; set; }
        [System.Xml.Serialization.XmlArrayItem("OpportunityLink", typeof(OpportunityLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Opportunity", typeof(Opportunity), IsNullable = false)]
        public List<BaseActObject> Opportunities { get; set; }
        [System.Xml.Serialization.XmlArrayItem("HistoryLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("History", typeof(History), IsNullable = false)]
        public List<BaseActObject> History { get; set; }
        [System.Xml.Serialization.XmlArrayItem("NoteLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Note", typeof(Note), IsNullable = false)]
        public List<BaseActObject> Notes { get; set; }
        /// <summary>
        /// Each string is written as its own Document element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Document", typeof(string), IsNullable = false)]
        public List<string> Documents { get; set; }

        /// <summary>
        /// The link's Name comes from CompanyName and is assigned through CompanyLink's own Name,
        /// which is written as CompanyName. Divisions are not copied, so the link's division list
        /// is empty.
        /// </summary>
        public override Link AsLink()
        {
            return new CompanyLink() { Id = Id, UniqueId = UniqueId, Name = CompanyName };
        }
    }

    /// <summary>
    /// A reference to a company that can still carry a nested division tree, which may mix links
    /// and full companies.
    /// </summary>
    public class CompanyLink : NameLink
    {
        public CompanyLink()
        {
            Divisions = new List<BaseActObject>();
        }
        /// <summary>
        /// Hides NameLink.Name, which is ignored by XML, so the value is written as CompanyName. A
        /// value set through a CompanyLink reference is not seen through a NameLink-typed
        /// reference, which reads the separate base property.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CompanyName")]
        public new string Name { get; set; }
        [System.Xml.Serialization.XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> Divisions { get; set; }

    }

    /// <summary>
    /// A full contact record: name parts, business and home details, the related company and lists
    /// of related records.
    /// </summary>
    public class Contact : CustomFieldActObject
    {
        public Contact()
        {
            Activities = new List<BaseActObject>();
            Opportunities = new List<BaseActObject>();
            History = new List<BaseActObject>();
            Notes = new List<BaseActObject>();
            Documents = new List<string>();
            Groups = new List<BaseActObject>();
            Companies = new List<BaseActObject>();
        }

        /// <summary>
        /// Checks its own messages, then Activities, Opportunities, History, Notes, Groups and
        /// Companies in that order, stopping at the first error.
        /// </summary>
        public override bool HasErrors()
        {
            return base.HasErrors() || BaseActObject.CollectionHasErrors(Activities) || BaseActObject.CollectionHasErrors(Opportunities)
                || BaseActObject.CollectionHasErrors(History) || BaseActObject.CollectionHasErrors(Notes) || BaseActObject.CollectionHasErrors(Groups)
                || BaseActObject.CollectionHasErrors(Companies);
        }

        public string FullName { get; set; }
        public string Prefix { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Surname { get; set; }
        public string Suffix { get; set; }
        /// <summary>
        /// A single related company, written as a CompanyLink or Company element depending on the
        /// runtime type; null writes nothing. CompanyName is a separate plain string, and nothing
        /// here keeps it in step with this property.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlElement("Company", typeof(Company), IsNullable = false)]
        public BaseActObject Company { get; set; }
        public string CompanyName { get; set; }
        public string Title { get; set; }
        public string Department { get; set; }
        public string Salutation { get; set; }
        public string Phone { get; set; }
        public string Extension { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string LastResults { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Post { get; set; }
        public string Country { get; set; }
        public string Fax { get; set; }
        public string PersonalEmail { get; set; }
        public string HomeAddress1 { get; set; }
        public string HomeAddress2 { get; set; }
        public string HomeCity { get; set; }
        public string HomeCounty { get; set; }
        public string HomePost { get; set; }
        public string HomeCountry { get; set; }
        public string HomePhone { get; set; }
        public string AlternatePhone { get; set; }
        public string Pager { get; set; }
        public string MessengerId { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? Birthday { get; set; }
        /// <summary>
        /// Same day-first layout as the activity dates; an absent element leaves Birthday null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "Birthday", DataType = "string")]
        public string BirthdayString
        {
            get { return Birthday.HasValue ? Birthday.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) : null; }
            set { Birthday = DateTime.ParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture); }
        }
        public string Spouse { get; set; }
        public string WebSite { get; set; }
        public string Status { get; set; }
        public string ReferredBy { get; set; }
        public ContactLink RecordManager { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ActivityLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Activity", typeof(Activity), IsNullable = false)]
        public List<BaseActObject> Activities { get; set; }
        [System.Xml.Serialization.XmlArrayItem("OpportunityLink", typeof(OpportunityLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Opportunity", typeof(Opportunity), IsNullable = false)]
        public List<BaseActObject> Opportunities { get; set; }
        [System.Xml.Serialization.XmlArrayItem("HistoryLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("History", typeof(History), IsNullable = false)]
        public List<BaseActObject> History { get; set; }
        [System.Xml.Serialization.XmlArrayItem("NoteLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Note", typeof(Note), IsNullable = false)]
        public List<BaseActObject> Notes { get; set; }
        [System.Xml.Serialization.XmlArrayItem("Document", typeof(string), IsNullable = false)]
        public List<string> Documents { get; set; }
        [System.Xml.Serialization.XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public List<BaseActObject> Groups { get; set; }
        [System.Xml.Serialization.XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> Companies { get; set; }

        /// <summary>
        /// The link's Name is taken from FullName only. If FullName is unset, the link carries a
        /// null name even when Firstname and Surname are filled.
        /// </summary>
        public override Link AsLink()
        {
            return new ContactLink() { Id = Id, UniqueId = UniqueId, Name = FullName };
        }
    }

    /// <summary>
    /// A contact reference whose name is written as ContactName.
    /// </summary>
    public class ContactLink : NameLink
    {
        /// <summary>
        /// Hides NameLink.Name in the same way as CompanyLink does; reading through a
        /// NameLink-typed reference returns the base property instead.
        /// </summary>
        [System.Xml.Serialization.XmlElement("ContactName")]
        public new string Name { get; set; }

        public ContactLink()
        {
        }
    }

    /// <summary>
    /// Base for the record types that carry user-defined fields: Company, Contact and Group.
    /// </summary>
    public abstract class CustomFieldActObject : BaseActObject
    {
        public CustomFieldActObject()
        {
            CustomFields = new List<CustomField>();
        }
        /// <summary>
        /// Starts empty; each entry returns null from AsLink.
        /// </summary>
        public List<CustomField> CustomFields { get; set; }
    }

    /// <summary>
    /// A full group record with nested subgroups and lists of related records.
    /// </summary>
    public class Group : CustomFieldActObject
    {
        public Group()
        {
            Subgroups = new List<BaseActObject>();
            Contacts = new List<BaseActObject>();
            Activities = new List<BaseActObject>();
            Opportunities = new List<BaseActObject>();
            History = new List<BaseActObject>();
            Notes = new List<BaseActObject>();
            Documents = new List<string>();
        }

        /// <summary>
        /// Checks its own messages, then Subgroups, Contacts, Activities, Opportunities, History
        /// and Notes in that order. A full Group in Subgroups runs this same override, so a nested
        /// tree is walked level by level.
        /// </summary>
        public override bool HasErrors()
        {
            return base.HasErrors() || BaseActObject.CollectionHasErrors(Subgroups) || BaseActObject.CollectionHasErrors(Contacts) || BaseActObject.CollectionHasErrors(Activities) || BaseActObject.CollectionHasErrors(Opportunities) || BaseActObject.CollectionHasErrors(History) || BaseActObject.CollectionHasErrors(Notes);
        }
        public string GroupName { get; set; }

        /// <summary>
        /// The link carries GroupName as its Name. Subgroups are not copied, so the link's subgroup
        /// list stays empty.
        /// </summary>
        public override Link AsLink()
        {
            return new GroupLink() { Id = Id, UniqueId = UniqueId, Name = GroupName };
        }
        public string Description { get; set; }
        [System.Xml.Serialization.XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public List<BaseActObject> Subgroups { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ContactLink", typeof(ContactLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Contact", typeof(Contact), IsNullable = false)]
        public List<BaseActObject> Contacts { get; set; }
        [System.Xml.Serialization.XmlArrayItem("NoteLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Note", typeof(Note), IsNullable = false)]
        public List<BaseActObject> Notes { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ActivityLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Activity", typeof(Activity), IsNullable = false)]
        public List<BaseActObject> Activities { get; set; }
        [System.Xml.Serialization.XmlArrayItem("OpportunityLink", typeof(OpportunityLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Opportunity", typeof(Opportunity), IsNullable = false)]
        public List<BaseActObject> Opportunities { get; set; }
        [System.Xml.Serialization.XmlArrayItem("HistoryLink", typeof(Link), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("History", typeof(History), IsNullable = false)]
        public List<BaseActObject> History { get; set; }
        [System.Xml.Serialization.XmlArrayItem("Document", typeof(string), IsNullable = false)]
        public List<string> Documents { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Post { get; set; }
        public string Country { get; set; }
        public ContactLink RecordManager { get; set; }
    }

    
    /// <summary>
    /// A group reference. Unlike Group.Subgroups, its Subgroups list accepts only GroupLink items,
    /// so a full Group placed there cannot be serialized.
    /// </summary>
    public class GroupLink : NameLink
    {
        public GroupLink()
        {
            Subgroups = new List<BaseActObject>();
        }
        [System.Xml.Serialization.XmlElement("GroupName")]
        public new string Name { get; set; }
        /// <summary>
        /// Only GroupLink is listed, so every item must be exactly a GroupLink.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        public List<BaseActObject> Subgroups { get; set; }
    }

    /// <summary>
    /// A past event recorded against contacts and shared with companies, groups and opportunities.
    /// </summary>
    public class History : BaseActObject
    {
        public History()
        {
            Contacts = new List<BaseActObject>();
            ShareWithCompanies = new List<BaseActObject>();
            ShareWithGroups = new List<BaseActObject>();
            ShareWithOpportunities = new List<BaseActObject>();
        }
        /// <summary>
        /// Checks its own messages, then Contacts and the three share lists, stopping at the first
        /// error.
        /// </summary>
        public override bool HasErrors()
        {
            return base.HasErrors() || BaseActObject.CollectionHasErrors(Contacts) || 
                BaseActObject.CollectionHasErrors(ShareWithCompanies) || BaseActObject.CollectionHasErrors(ShareWithGroups) ||
                BaseActObject.CollectionHasErrors(ShareWithOpportunities);
        }

        public string Type { get; set; }
        public string Result { get; set; }
        [System.Xml.Serialization.XmlArrayItem("ContactLink", typeof(ContactLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Contact", typeof(Contact), IsNullable = false)]
        public List<BaseActObject> Contacts { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? HistoryStartDateTime { get; set; }
        /// <summary>
        /// Combines date and time with a literal T between them, so 14:05 on the 7th of March is
        /// written as "07/03/" plus the year plus "T14:05:00". The element is named DateTime, and
        /// the same layout is required on read, otherwise ParseExact throws FormatException.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "DateTime", DataType = "string")]
        public string DateString
        {
            get { return HistoryStartDateTime.HasValue ? HistoryStartDateTime.Value.ToString("dd/MM/yyyyTHH:mm:ss", CultureInfo.InvariantCulture) : null; }
            set { HistoryStartDateTime = DateTime.ParseExact(value, "dd/MM/yyyyTHH:mm:ss", CultureInfo.InvariantCulture); }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? HistoryEndTime { get; set; }
        /// <summary>
        /// Time-only, written as the EndTime element; after parsing, the date part is the current
        /// date rather than the start date.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "EndTime", DataType = "string")]
        public string TimeString
        {
            get { return HistoryEndTime.HasValue ? HistoryEndTime.Value.ToString("HH:mm:ss") : null; }
            set { HistoryEndTime = DateTime.ParseExact(value, "HH:mm:ss", CultureInfo.InvariantCulture); }
        }
        public string Regarding { get; set; }
        public string Attachment { get; set; }
        [System.Xml.Serialization.XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> ShareWithCompanies { get; set; }
        [System.Xml.Serialization.XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public List<BaseActObject> ShareWithGroups { get; set; }
        /// <summary>
        /// Items may be full Opportunity objects or OpportunityLink references; the element name is
        /// chosen by the item's type, not by the order of the attributes.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem("Opportunity", typeof(Opportunity), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("OpportunityLink", typeof(OpportunityLink), IsNullable = false)]
        public List<BaseActObject> ShareWithOpportunities { get; set; }
        public ContactLink RecordManager { get; set; }
        public string DetailsRtf { get; set; }
        public string Details { get; set; }
        public bool? Private { get; set; }

        /// <summary>
        /// A plain Link with the two identifiers, which is the form the HistoryLink entries on
        /// other lists accept.
        /// </summary>
        public override Link AsLink()
        {
            return new Link() { Id = Id, UniqueId = UniqueId };
        }
    }

    /// <summary>
    /// A bare reference holding only Id and UniqueId. It is used directly for activities, histories
    /// and notes, and is the base of the named link types.
    /// </summary>
    public class Link : BaseActObject
    {
        public enum ExportSetting
        {
            None,
            LinksOnly,
            FullObject
        }

        /// <summary>
        /// Returns the same instance, not a copy, so changes made to the returned link change this
        /// object.
        /// </summary>
        public override Link AsLink()
        {
            return this;
        }

        public Link()
        { }
    }

    /// <summary>
    /// One warning or error attached to a record; only the Error type makes HasErrors return true.
    /// </summary>
    [Serializable]
    public class Message
    {

        public enum MessageType
        {
            Warning,
            Error
        }

        public string Description { get; set; }

        /// <summary>
        /// Defaults to Warning, the first enum value, when a Message is created without setting
        /// Type.
        /// </summary>
        public MessageType Type { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public Message()
        { }
    }

    /// <summary>
    /// Base of the links that carry a display name; subclasses hide Name to give it their own
    /// element name.
    /// </summary>
    public abstract class NameLink : Link
    {
        /// <summary>
        /// Ignored by XML; the subclass properties that hide it are the ones written, under their
        /// own element names.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Name { get; set; }

        /// <summary>
        /// Returns the same instance, like Link.AsLink.
        /// </summary>
        public override Link AsLink()
        {
            return this;
        }

        /// <summary>
        /// Protected because the class is abstract; only subclasses construct it.
        /// </summary>
        protected NameLink()
        { }
    }

    /// <summary>
    /// A dated note attached to contacts and shared with companies, groups and opportunities,
    /// optionally with an attachment.
    /// </summary>
    public class Note : BaseActObject
    {
        public Note()
        {
            Contacts = new List<BaseActObject>();
            ShareWithGroups = new List<BaseActObject>();
            ShareWithCompanies = new List<BaseActObject>();
            ShareWithOpportunities = new List<BaseActObject>();
        }

        /// <summary>
        /// Checks its own messages, then Contacts, ShareWithCompanies, ShareWithGroups and
        /// ShareWithOpportunities, stopping at the first error.
        /// </summary>
        public override bool HasErrors()
        {
            return base.HasErrors() || BaseActObject.CollectionHasErrors(Contacts) 
                || BaseActObject.CollectionHasErrors(ShareWithCompanies)
                || BaseActObject.CollectionHasErrors(ShareWithGroups) 
                || BaseActObject.CollectionHasErrors(ShareWithOpportunities);
        }

        [System.Xml.Serialization.XmlArrayItem("ContactLink", typeof(ContactLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Contact", typeof(Contact), IsNullable = false)]
        public List<BaseActObject> Contacts { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime? NoteDateTime { get; set; }
        /// <summary>
        /// Uses the same "dd/MM/yyyyTHH:mm:ss" layout and DateTime element name as History, so both
        /// types exchange timestamps identically; an absent element leaves NoteDateTime null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "DateTime", DataType = "string")]
        public string DateString
        {
            get { return NoteDateTime.HasValue ? NoteDateTime.Value.ToString("dd/MM/yyyyTHH:mm:ss", CultureInfo.InvariantCulture) : null; }
            set { NoteDateTime = DateTime.ParseExact(value, "dd/MM/yyyyTHH:mm:ss", CultureInfo.InvariantCulture); }
        }
        public string Attachment { get; set; }
        public AttachmentTypeEnum? AttachmentType { get; set; }
        [System.Xml.Serialization.XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public List<BaseActObject> ShareWithGroups { get; set; }
        [System.Xml.Serialization.XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> ShareWithCompanies { get; set; }
        [System.Xml.Serialization.XmlArrayItem("Opportunity", typeof(Opportunity), IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem("OpportunityLink", typeof(OpportunityLink), IsNullable = false)]
        public List<BaseActObject> ShareWithOpportunities { get; set; }
        public ContactLink RecordManager { get; set; }
        public string DetailsRtf { get; set; }
        public string Details { get; set; }
        public bool? Private { get; set; }

        /// <summary>
        /// A plain Link with the two identifiers, matching the NoteLink entries on the Company,
        /// Contact and Group lists.
        /// </summary>
        public override Link AsLink()
        {
            return new Link() { Id = Id, UniqueId = UniqueId };
        }
    }
}
