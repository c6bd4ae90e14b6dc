/*
 * Holds a downloaded checklist and its questions. The constructor creates an empty question list.
 * Questions and custom fields are written only when they contain entries, so an empty checklist
 * carries neither element. In XML each question is written as a checklist_question element inside
 * the checklist_questions wrapper, and JSON members that match no property go to Extras.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.SAAS.MyMobileWorkers.ApiClient.Interfaces;

namespace Quaberia.SAAS.MyMobileWorkers.ApiClient.Objects
{
    public class Checklist: IDownloadObject
    {
        public Checklist()
        {
            checklist_questions = new List<ChecklistQuestion>();
        }
        public string created_at { get; set; }
        public string name { get; set; }
        public string id { get; set; }
        public string failure { get; set; }
        public string uuid { get; set; }
        public string order_id { get; set; }
        [XmlArrayItem("checklist_question")]
        public List<ChecklistQuestion> checklist_questions { get; set; }

        public bool ShouldSerializechecklist_questions()
        {
            return checklist_questions != null && checklist_questions.Count > 0;
        }
        public List<CustomField> CustomFields { get; set; }

        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        [XmlIgnore]
        [JsonExtensionData]
        public IDictionary<string, JToken> Extras { get; set; }
    }
}
