/*
 * Holds an opportunity record with custom fields, dates, status and collections of related
 * records, shaped for XmlSerializer. Each nullable date is kept out of the XML and is written and
 * read through a string twin in a fixed day/month/year format under the invariant culture. Most
 * related collections accept either full objects or their link types, and the element name tells
 * them apart. HasErrors combines the base check with those collections, and AsLink reduces the
 * record to an OpportunityLink.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

#endregion

namespace Quaberia.Act.Objects
{
    public class Opportunity : CustomFieldActObject
    {
        public Opportunity()
        {
            // Every list starts empty, so a fresh instance hands HasErrors and callers empty
            // collections rather than null.
            Products = new List<BaseActObject>();
            Contacts = new List<BaseActObject>();
            Groups = new List<BaseActObject>();
            Companies = new List<BaseActObject>();
            Notes = new List<BaseActObject>();
            Activities = new List<BaseActObject>();
            History = new List<BaseActObject>();
            Documents = new List<string>();
        }

        /// <summary>
        /// Indicates if any of the child objects has an error.
        /// </summary>
        /// <returns>Indicates if any of the child objects has an error.</returns>
        public override bool HasErrors()
        {
            // Evaluation stops at the first collection reporting an error; Documents holds plain
            // strings and is not checked.
            return base.HasErrors() ||
                CollectionHasErrors(Products) ||
                CollectionHasErrors(Contacts) ||
                CollectionHasErrors(Groups) ||
                CollectionHasErrors(Companies) ||
                CollectionHasErrors(Notes) ||
                CollectionHasErrors(Activities) ||
                CollectionHasErrors(History);
        }

        #region Properties

        public string Name { get; set; }

        public Int32? Probability { get; set; }

        /// <summary>
        /// Kept out of XML because OpenDateString carries this value instead.
        /// </summary>
        [XmlIgnore]
        public DateTime? OpenDate { get; set; }

        /// <summary>
        /// The getter returns null when no date is set, so the element is left out. The setter
        /// needs exactly two-digit day, two-digit month and four-digit year separated by slashes;
        /// any other text throws FormatException instead of leaving the date unset.
        /// </summary>
        [XmlElement(DataType = "string", ElementName = "OpenDate")]
        public string OpenDateString { get { return OpenDate == null ? null : ((DateTime)OpenDate).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);} set {OpenDate =
                DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);} }

        [XmlIgnore]
        public DateTime? EstimatedCloseDate { get; set; }

        [XmlElement(DataType = "string", ElementName = "EstimatedCloseDate")]
        public string EstimatedCloseDateString {
            // Same rule as OpenDateString: unset gives null, so no element is written.
            get {return EstimatedCloseDate == null ? null : ((DateTime)EstimatedCloseDate).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);}
            // Text not matching dd/MM/yyyy exactly throws.
            set {EstimatedCloseDate = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);}
        }

        [XmlIgnore]
        public DateTime? ActualCloseDate { get; set; }

        [XmlElement(DataType = "string", ElementName = "ActualCloseDate")]
        public string ActualCloseDateString {
            // Formatted the same way as the other date strings.
            get  {return ActualCloseDate == null ? null : ((DateTime)ActualCloseDate).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);}
            set { ActualCloseDate = DateTime.ParseExact(value, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);}
        }

        /// <summary>
        /// Null means no status was given, distinct from the None member.
        /// </summary>
        public OpportunityStatus? Status { get; set; }

        public string Process { get; set; }

        public string Stage { get; set; }

        /// <summary>
        /// Only OpportunityProduct items can be written; each becomes an OpportunityProduct
        /// element.
        /// </summary>
        [XmlArrayItem("OpportunityProduct", typeof(OpportunityProduct), IsNullable = false)]
        public List<BaseActObject> Products { get; set; }

        /// <summary>
        /// The serializer picks the element name from each item's runtime type, and on reading the
        /// element name picks the type; an item of any other type makes serialization fail.
        /// </summary>
        [XmlArrayItem("ContactLink", typeof(ContactLink), IsNullable = false)]
        [XmlArrayItem("Contact", typeof(Contact), IsNullable = false)]
        public List<BaseActObject> Contacts { get; set; }

        [XmlArrayItem("GroupLink", typeof(GroupLink), IsNullable = false)]
        [XmlArrayItem("Group", typeof(Group), IsNullable = false)]
        public List<BaseActObject> Groups { get; set; }

        [XmlArrayItem("CompanyLink", typeof(CompanyLink), IsNullable = false)]
        [XmlArrayItem("Company", typeof(Company), IsNullable = false)]
        public List<BaseActObject> Companies { get; set; }

        /// <summary>
        /// Notes, activities and history use the base Link type for their link form.
        /// </summary>
        [XmlArrayItem("NoteLink", typeof(Link), IsNullable = false)]
        [XmlArrayItem("Note", typeof(Note), IsNullable = false)]
        public List<BaseActObject> Notes { get; set; }

        [XmlArrayItem("ActivityLink", typeof(Link), IsNullable = false)]
        [XmlArrayItem("Activity", typeof(Activity), IsNullable = false)]
        public List<BaseActObject> Activities { get; set; }

        [XmlArrayItem("HistoryLink", typeof(Link), IsNullable = false)]
        [XmlArrayItem("History", typeof(History), IsNullable = false)]
        public List<BaseActObject> History { get; set; }

        /// <summary>
        /// Each document is a bare string in its own Document element.
        /// </summary>
        [XmlArrayItem("Document", typeof(string), IsNullable = false)]
        public List<string> Documents { get; set; }

        public string Competitor { get; set; }

        public string ReferredBy { get; set; }

        public string Reason { get; set; }

        public ContactLink RecordManager { get; set; }

        #endregion

        #region Enumerations

        /// <summary>
        /// Open holds zero, so an uninitialized enum value reads as Open, not None; the nullable
        /// Status property marks unset with null instead.
        /// </summary>
        public enum OpportunityStatus
        {
            Open = 0,
            Won = 1,
            Lost = 2,
            Inactive = 3,
            Closed = 4,
            Pending = 5,
            None = 6
        }

        #endregion

        public override Link AsLink()
        {
            // Copies only the identifiers and the name into the link.
            return new OpportunityLink {Id = Id, UniqueId = UniqueId, Name = Name};
        }
    }
}
