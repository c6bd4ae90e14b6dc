/*
 * Holds a product group with its code, description, a nullable ProductTypeEnum and a
 * can_levels_go_negative flag. Product refers to it through product_group_id and the product_group
 * object, and unlike Product it does not derive from BaseSage200Object.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class ProductGroup  : IHasId, IHasDateTimeUpdated
    {
        public int? id
        {
            get;
            set;
        }

        public DateTime? date_time_updated
        {
            get;
            set;
        }

        public string code
        {
            get;
            set;
        }

        public string description
        {
            get;
            set;
        }

        public ProductTypeEnum? product_type
        {
            get;
            set;
        }

        public bool? can_levels_go_negative
        {
            get;
            set;
        }
    }
}
