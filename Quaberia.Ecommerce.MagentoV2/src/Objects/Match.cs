/*
 * One filter condition that pairs a field name with a value; the constructor sets the condition to
 * Equal, so an untouched match compares for equality.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class Match
    {
        public Match()
        {
            condition = ConditionTypeEnum.Equal;
        }

        public string field { get; set; }
        public string value { get; set; }
        public ConditionTypeEnum condition { get; set; }
    }
}
