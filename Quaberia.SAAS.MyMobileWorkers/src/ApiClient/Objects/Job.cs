/*
 * Holds a job together with everything attached to it: customer, branch, priority, mobile user,
 * photos, items, activities, parts, checklists, signatures and attachments. The constructor
 * creates each nested object and list, so a new job exposes no null members. The ShouldSerialize
 * methods below keep those defaults out of output: nested objects are tested on a key field, and
 * lists on a non-zero count. Reference builds the name/value pairs that identify the job, and
 * Extras keeps JSON members that have no matching property.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects.ResponseObjects;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Job: BaseMyMobileWorkersObject, IUploadObject<JobResponse>, IUpdateObject, IDownloadObject
    {
        public Job()
        {
            pre_job_details = new List<PreJobDetail>();
            signatures = new List<Signature>();
            customer = new Customer();
            branch = new Branch();
            priority = new Priority();
            mobile_user = new MobileUser();
            photos = new List<Photo>();
            items = new List<Item>();
            activities = new List<Activity>();
            parts = new List<Part>();
            checklists = new List<Checklist>();
            attachments = new List<Attachment>();
            Response = new JobResponse();
            CustomFields = new List<CustomField>();
        }

        public string po_no { get; set; }
        public string po_number { get; set; }
        public string invoice_number { get; set; }
        public string type { get; set; }
        public string date { get; set; }
        public string time { get; set; }
        public string status { get; set; }
        public string task { get; set; }
        public string duration { get; set; }
        public string product { get; set; }
        public string created_at { get; set; }
        public string job_number { get; set; }
        public Customer customer { get; set; }
        public Branch branch { get; set; }
        public Priority priority { get; set; }
        public MobileUser mobile_user { get; set; }

        /// <summary>
        /// Each XmlArrayItem attribute in this class names the element written for every list
        /// entry. For example, photos serialize as a photos wrapper that holds photo elements.
        /// </summary>
        [XmlArrayItem("photo")]
        public List<Photo> photos { get; set; }
        public string contact_name { get; set; }
        public string address_1 { get; set; }
        public string address_2 { get; set; }
        public string address_3 { get; set; }
        public string address_4 { get; set; }
        public string postcode { get; set; }
        public string updated_at { get; set; }
        public string contact_number_1 { get; set; }
        public string contact_number_2 { get; set; }
        public string contact_number_3 { get; set; }
        public string timeslot { get; set; }

        [XmlArrayItem("pre_job_detail")]
        public List<PreJobDetail> pre_job_details { get; set; }

        /// <summary>
        /// The null-conditional operator yields null for a null list, and null &gt; 0 is false, so
        /// a null list is skipped just like an empty one.
        /// </summary>
        public bool ShouldSerializepre_job_details()
        {
            return pre_job_details?.Count > 0;
        }

        [XmlArrayItem("signature")]
        public List<Signature> signatures { get; set; }
        public string special_instructions { get; set; }
        public string notes { get; set; }
        public string fault { get; set; }
        public string repair_code { get; set; }
        public string repair_description { get; set; }
        public string signee { get; set; }
        public string satisfaction { get; set; }
        public string failure_type { get; set; }

        [XmlArrayItem("item")]
        public List<Item> items { get; set; }

        [XmlArrayItem("activity")]
        public List<Activity> activities { get; set; }

        [XmlArrayItem("part")]
        public List<Part> parts { get; set; }

        [XmlArrayItem("checklist")]
        public List<Checklist> checklists { get; set; }
        public string secondary_address { get; set; }

        [XmlArrayItem("attachment")]
        public List<Attachment> attachments { get; set; }
        public JobResponse Response { get; set; }
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// The constructor always supplies a Customer, so a null check alone would emit an empty
        /// one. Requiring a non-empty name means only a customer the caller filled in gets written.
        /// Branch, priority and mobile_user below apply the same rule to name, priority_name and
        /// username.
        /// </summary>
        public bool ShouldSerializecustomer()
        {
            return customer != null && !string.IsNullOrEmpty(customer.name);
        }

        public bool ShouldSerializesignatures()
        {
            return signatures != null && signatures.Count > 0;
        }

        public bool ShouldSerializebranch()
        {
            return branch != null && !string.IsNullOrEmpty(branch.name);
        }

        public bool ShouldSerializepriority()
        {
            return priority != null && !string.IsNullOrEmpty(priority.priority_name);
        }

        public bool ShouldSerializemobile_user()
        {
            return mobile_user != null && !string.IsNullOrEmpty(mobile_user.username);
        }

        public bool ShouldSerializephotos()
        {
            return photos != null && photos.Count > 0;
        }

        public bool ShouldSerializeitems()
        {
            return items != null && items.Count > 0;
        }

        public bool ShouldSerializeactivities()
        {
            return activities != null && activities.Count > 0;
        }

        public bool ShouldSerializeparts()
        {
            return parts != null && parts.Count > 0;
        }

        public bool ShouldSerializechecklists()
        {
            return checklists != null && checklists.Count > 0;
        }

        public bool ShouldSerailizeAttachments()
        {
            return attachments != null && attachments.Count > 0;
        }

        /// <summary>
        /// Response is written only when it has a job_number, so the empty JobResponse created by
        /// the constructor stays out of output.
        /// </summary>
        public bool ShouldSerializeResponse()
        {
            return Response != null && !string.IsNullOrEmpty(Response.job_number);
        }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        /// <summary>
        /// The collection is built fresh on each read, so changes made to it are not stored back on
        /// the job. XmlIgnore keeps it out of XML.
        /// </summary>
        [XmlIgnore]
        public NameValueCollection Reference
        {
            get
            {
                var parameters = new NameValueCollection();
                // job_number is always added, even when it is null or empty.
                parameters.Add("job_number", job_number);

                // po_no and po_number feed the same po_no parameter, which is added only when
                // exactly one of them is set. For example, po_no "A" with po_number empty gives
                // po_no=A, and po_number "B" with po_no empty gives po_no=B. When both are set, or
                // both are empty, nothing is added.
                if (!string.IsNullOrEmpty(po_no) && string.IsNullOrEmpty(po_number))
                {
                    parameters.Add("po_no", po_no);
                }
                if (!string.IsNullOrEmpty(po_number) && string.IsNullOrEmpty(po_no))
                {
                    parameters.Add("po_no", po_number);
                }

                // invoice_number is optional and is added only when it is non-empty.
                if (!string.IsNullOrEmpty(invoice_number))
                {
                    parameters.Add("invoice_number", invoice_number);
                }

                return parameters;
            }
        }

        /// <summary>
        /// When reading, Json.NET puts JSON members with no matching property into this dictionary,
        /// and it writes them back out when serializing, so unknown fields survive a round trip.
        /// XmlIgnore keeps the dictionary out of XML.
        /// </summary>
        [XmlIgnore]
        [JsonExtensionData]
        public IDictionary<string, JToken> Extras { get; set; }
    }
}
