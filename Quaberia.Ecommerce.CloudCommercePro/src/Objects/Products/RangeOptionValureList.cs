/*
 * Converts range option values between the service's APIProductRangeOptionValue arrays and a
 * List-based collection of local RangeOptionValue objects. The list operators walk the input in
 * order and convert each element through the item operators below, which copy six fields one to
 * one. Null or empty input on either side yields an empty result rather than null.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    /// <summary>
    /// XmlSerializer uses APIProductRangeOptionValues as the XML type name for this list.
    /// </summary>
    [XmlType("APIProductRangeOptionValues")]
    public class RangeOptionValueList : List<RangeOptionValue>
    {
        /// <summary>
        /// Each Add converts one element through RangeOptionValue's operator. A null element inside
        /// the array therefore throws NullReferenceException there. Order is preserved, and
        /// duplicates stay as separate entries.
        /// </summary>
        public static implicit operator RangeOptionValueList(APIProductRangeOptionValue[] rangeOptions)
        {
            RangeOptionValueList list = new RangeOptionValueList();

            if (rangeOptions != null && rangeOptions.Count() > 0)
            {
                foreach(APIProductRangeOptionValue option in rangeOptions)
                {
                    list.Add(option);
                }
            }

            return list;
        }

        /// <summary>
        /// Collects converted elements in a temporary List and copies them out with ToArray. A null
        /// or empty list gives a zero-length array; otherwise the array has one element per list
        /// entry.
        /// </summary>
        public static implicit operator APIProductRangeOptionValue[](RangeOptionValueList options)
        {
            List<APIProductRangeOptionValue> list = new List<APIProductRangeOptionValue>();

            if (options != null && options.Count > 0)
            {
                foreach(RangeOptionValue value in options)
                {
                    list.Add(value);
                }
            }

            return list.ToArray();
        }
    }

    [XmlType("APIProductRangeOptionValue")]
    public class RangeOptionValue
    {
        public int ID { get; set; }
        public int BrandID { get; set; }
        public int OptionID { get; set; }
        public string OptionValue { get; set; }
        public int OptionSortOrder { get; set; }
        public string OptionName { get; set; }

        /// <summary>
        /// Copies the six fields one to one; a null argument throws at the first read.
        /// </summary>
        public static implicit operator RangeOptionValue(APIProductRangeOptionValue rangeOption)
        {
            RangeOptionValue value = new RangeOptionValue();
            value.ID = rangeOption.ID;
            value.BrandID = rangeOption.BrandID;
            value.OptionID = rangeOption.OptionID;
            value.OptionValue = rangeOption.OptionValue;
            value.OptionSortOrder = rangeOption.OptionSortOrder;
            value.OptionName = rangeOption.OptionName;

            return value;
        }

        public static implicit operator APIProductRangeOptionValue(RangeOptionValue option)
        {
            APIProductRangeOptionValue value = new APIProductRangeOptionValue();
            value.ID = option.ID;
            value.BrandID = option.BrandID;
            value.OptionID = option.OptionID;
            value.OptionValue = option.OptionValue;
            value.OptionSortOrder = option.OptionSortOrder;
            value.OptionName = option.OptionName;

            return value;
        }
    }
}
