/*
 * Converts product supplier links between the service's APIProductSupplierLink arrays and a
 * List-based collection of local SupplierLink objects. The list operators keep input order and
 * convert each element through the item operators below, which copy seven fields one to one. Null
 * or empty input on either side gives an empty list or a zero-length array, never null.
 */
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products
{
    [XmlType("APIProductSupplierLinks")]
    public class SupplierLinkList : List<SupplierLink>
    {
        /// <summary>
        /// Each Add converts one element through SupplierLink's operator. A null element throws
        /// NullReferenceException there, and duplicates are kept.
        /// </summary>
        public static implicit operator SupplierLinkList(APIProductSupplierLink[] productSupplierLinks)
        {
            SupplierLinkList list = new SupplierLinkList();

            if (productSupplierLinks != null && productSupplierLinks.Count() > 0)
            {
                foreach(APIProductSupplierLink link in productSupplierLinks)
                {
                    list.Add(link);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a temporary List and returns a new array from ToArray, sized to the number of
        /// links. Null or empty input yields a zero-length array.
        /// </summary>
        public static implicit operator APIProductSupplierLink[](SupplierLinkList supplierLinks)
        {
            List<APIProductSupplierLink> list = new List<APIProductSupplierLink>();

            if (supplierLinks != null && supplierLinks.Count > 0)
            {
                foreach(SupplierLink link in supplierLinks)
                {
                    list.Add(link);
                }
            }

            return list.ToArray();
        }
    }

    [XmlType("APIProductSupplierLink")]
    public class SupplierLink
    {
        public int ID { get; set; }
        public int ProductID { get; set; }
        public int SupplierID { get; set; }
        public string SupplierName { get; set; }
        public decimal SupplierPrice { get; set; }
        /// <summary>
        /// DateTime is a struct, so the conversions copy its value together with its Kind. No
        /// time-zone adjustment happens here.
        /// </summary>
        public DateTime SupplierPriceDate { get; set; }
        public string SupplierSKU { get; set; }

        /// <summary>
        /// A null argument throws at the first field read. The price is copied as a decimal, with
        /// no rounding.
        /// </summary>
        public static implicit operator SupplierLink(APIProductSupplierLink productSupplierLink)
        {
            SupplierLink link = new SupplierLink();
            link.ID = productSupplierLink.ID;
            link.ProductID = productSupplierLink.ProductID;
            link.SupplierID = productSupplierLink.SupplierID;
            link.SupplierName = productSupplierLink.SupplierName;
            link.SupplierPrice = productSupplierLink.SupplierPrice;
            link.SupplierPriceDate = productSupplierLink.SupplierPriceDate;
            link.SupplierSKU = productSupplierLink.SupplierSKU;

            return link;
        }

        /// <summary>
        /// Reverse copy of the same seven fields, so converting a link out and back in keeps every
        /// value.
        /// </summary>
        public static implicit operator APIProductSupplierLink(SupplierLink supplierLink)
        {
            APIProductSupplierLink link = new APIProductSupplierLink();
            link.ID = supplierLink.ID;
            link.ProductID = supplierLink.ProductID;
            link.SupplierID = supplierLink.SupplierID;
            link.SupplierName = supplierLink.SupplierName;
            link.SupplierPrice = supplierLink.SupplierPrice;
            link.SupplierPriceDate = supplierLink.SupplierPriceDate;
            link.SupplierSKU = supplierLink.SupplierSKU;

            return link;
        }
    }
}
