/*
 * Holds a posted supplier transaction built on BasePostedTransaction. It adds supplier_id, a
 * nested supplier object without JsonIgnore that Json.NET therefore serializes, and a VAT
 * adjustment flag.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class PurchaseTransaction : BasePostedTransaction
    {
        public int? supplier_id
        {
            get;
            set;
        }

        public Supplier supplier
        {
            get;
            set;
        }

        public bool? vat_adjustment_doc_expected
        {
            get;
            set;
        }
    }
}
