/*
 * Holds a courier's number, name, website and tracking URL as plain backing-field properties, with
 * CourierCollection as the typed list.
 */
using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    [Serializable]
    public class CourierCollection : BaseCollection<Courier>
    {
        public CourierCollection() : base()
        {
        }
    }

    /// <summary>
    /// Courier object.
    /// </summary>
    [Serializable]
    public class Courier : BaseObject
    {
        /// <summary>
        /// Number is 0 and the strings are null until assigned; the constructor sets none of them.
        /// </summary>
        private int _number;
        private string _name;
        private string _website;
        private string _trackingUrl;

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Website
        {
            get { return _website; }
            set { _website = value; }
        }

        public string TrackingUrl
        {
            get { return _trackingUrl; }
            set { _trackingUrl = value; }
        }

        public Courier() : base()
        {
        }
    }
}
