/*
 * Converts sales channel links between the service's APISalesChannelLink arrays and a List-based
 * collection of local SalesChannelLink objects. The list operators keep input order and convert
 * each element through the item operators below, which copy seven fields one to one. Null or empty
 * input on either side gives an empty list or a zero-length array, never null.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    [XmlType("APISalesChannelLinks")]
    public class SalesChannelLinkList : List<SalesChannelLink>
    {
        /// <summary>
        /// Each Add goes through SalesChannelLink's implicit operator, so a null element in the
        /// array throws NullReferenceException when its first field is read.
        /// </summary>
        public static implicit operator SalesChannelLinkList(APISalesChannelLink[] apiSalesChannelLinks)
        {
            SalesChannelLinkList list = new SalesChannelLinkList();

            if (apiSalesChannelLinks != null && apiSalesChannelLinks.Count() > 0)
            {
                foreach(APISalesChannelLink link in apiSalesChannelLinks)
                {
                    list.Add(link);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a temporary List and returns ToArray of it. Three links in give a new
        /// three-element array; null gives an empty one.
        /// </summary>
        public static implicit operator APISalesChannelLink[](SalesChannelLinkList salesChannelLinks)
        {
            List<APISalesChannelLink> list = new List<APISalesChannelLink>();

            if (salesChannelLinks != null && salesChannelLinks.Count > 0)
            {
                foreach(SalesChannelLink link in salesChannelLinks)
                {
                    list.Add(link);
                }
            }

            return list.ToArray();
        }
    }

    [XmlType("APISalesChannelLink")]
    public class SalesChannelLink
    {
        public int linkID { get; set; }
        public int channelID { get; set; }
        public string name { get; set; }
        public int VATRateId { get; set; }
        /// <summary>
        /// NetPrice, GrossPrice and VATRate are stored separately and copied as they are. Nothing
        /// here derives the gross price from the other two or checks that they agree, so changing
        /// NetPrice alone leaves GrossPrice untouched.
        /// </summary>
        public decimal NetPrice { get; set; }
        public decimal GrossPrice { get; set; }
        public decimal VATRate { get; set; }

        /// <summary>
        /// A null argument throws at the first field read. The service-to-local operator and the
        /// reverse one copy the same seven fields, so a round trip keeps every value.
        /// </summary>
        public static implicit operator SalesChannelLink(APISalesChannelLink apiSalesChannelLink)
        {
            SalesChannelLink link = new SalesChannelLink();
            link.linkID = apiSalesChannelLink.linkID;
            link.channelID = apiSalesChannelLink.channelID;
            link.name = apiSalesChannelLink.name;
            link.VATRateId = apiSalesChannelLink.VATRateId;
            link.NetPrice = apiSalesChannelLink.NetPrice;
            link.GrossPrice = apiSalesChannelLink.GrossPrice;
            link.VATRate = apiSalesChannelLink.VATRate;

            return link;
        }

        public static implicit operator APISalesChannelLink(SalesChannelLink salesChannelLink)
        {
            APISalesChannelLink link = new APISalesChannelLink();
            link.linkID = salesChannelLink.linkID;
            link.channelID = salesChannelLink.channelID;
            link.name = salesChannelLink.name;
            link.VATRateId = salesChannelLink.VATRateId;
            link.NetPrice = salesChannelLink.NetPrice;
            link.GrossPrice = salesChannelLink.GrossPrice;
            link.VATRate = salesChannelLink.VATRate;

            return link;
        }
    }
}
