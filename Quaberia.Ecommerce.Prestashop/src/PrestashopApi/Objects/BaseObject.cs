/*
 * Common base for the API records, supplying an id, a local quaberia_id, an error list, add and
 * update timestamps kept as strings, and two flags that start true.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    public abstract class BaseObject
    {
        public BaseObject()
        {
            // id starts at 0 rather than null, so a fresh object carries an explicit zero id.
            this.id = 0;
            this.errors = new List<Error>();
            should_create = true;
            should_update = true;
        }

        public Nullable<long> id { get; set; }
        public string quaberia_id { get; set; }
        [XmlArrayItem("error")]
        public List<Error> errors { get; set; }
        public string date_add { get; set; }
        public string date_upd { get; set; }
        public bool should_create { get; set; }
        public bool should_update { get; set; }
    }
}
