/*
 * Holds requested delivery dates as a list of position, date and quantity entries, with an
 * Operation attribute and a boolean attribute written in lowercase.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    public class RequestedDeliveryDate
    {
        public int? Position { get; set; }
        public DateTime? Date { get; set; }
        public double? Quantity { get; set; }
    }

    public class RequestedDeliveryDates
    {
        [XmlAttribute]
        public CollectionOperationEnum Operation { get; set; }
        /// <summary>
        /// Always written as "true" or "false"; on read, text that bool.TryParse rejects, including
        /// null, is ignored, so the constructor default of true stays.
        /// </summary>
        [XmlAttribute("AllowQtyWithNoDeliveryDate")]
        public string AllowQtyWithNoDeliveryDateAttribute
        {
            get { return AllowQtyWithNoDeliveryDate.ToString().ToLower(); }
            set
            {
                bool result;
                if (bool.TryParse(value, out result))
                    AllowQtyWithNoDeliveryDate = result;
            }

        }
        [XmlIgnore]
        public bool AllowQtyWithNoDeliveryDate { get; set; }

        /// <summary>
        /// XmlElement writes each item as a repeated RequestedDeliveryDate element with no wrapping
        /// element.
        /// </summary>
        [XmlElement("RequestedDeliveryDate")]
        public List<RequestedDeliveryDate> Items { get; set; }

        public RequestedDeliveryDates()
        {
            Items = new List<RequestedDeliveryDate>();
            AllowQtyWithNoDeliveryDate = true;
        }
    }
}
