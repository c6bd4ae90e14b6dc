/*
 * Abstract contact of a trader, generic over the five kinds of contact value so customer and
 * supplier contacts can each bind their own email, telephone, mobile, fax and website types. Each
 * list names its items in XML, and none is initialized, so any of them may be null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public abstract class BaseContact<TEmail, TTelephone, TMobile, TFax, TWebsite> : BaseSage200Object, IHasId, IHasDateTimeUpdated
        where TEmail : BaseTraderContactValue, ITraderEmail
        where TTelephone : BaseTraderContactValue, ITraderContactNumber
        where TMobile : BaseTraderContactValue, ITraderContactNumber
        where TFax : BaseTraderContactValue, ITraderContactNumber
        where TWebsite : BaseTraderContactValue, ITraderWebsite
    {
        public int? id { get; set; }
        public int? salutation_id { get; set; }
        public string name { get; set; }
        public string first_name { get; set; }
        public string middle_name { get; set; }
        public string last_name { get; set; }
        /// <summary>
        /// BaseTrader.GetDefaultContact picks the first contact where this is true; null counts as
        /// not default.
        /// </summary>
        public bool? is_default { get; set; }
        [XmlArrayItem("email")]
        public List<TEmail> emails { get; set; }
        [XmlArrayItem("telephone")]
        public List<TTelephone> telephones { get; set; }
        [XmlArrayItem("mobile")]
        public List<TMobile> mobiles { get; set; }
        [XmlArrayItem("fax")]
        public List<TFax> faxes { get; set; }
        [XmlArrayItem("website")]
        public List<TWebsite> websites { get; set; }
        /// <summary>
        /// Plain strings held apart from the lists above; nothing here keeps them in step with the
        /// list entries flagged is_default.
        /// </summary>
        public string default_telephone { get; set; }
        public string default_email { get; set; }
        public Salutation salutation { get; set; }
        public DateTime? date_time_updated { get; set; }
    }
}
