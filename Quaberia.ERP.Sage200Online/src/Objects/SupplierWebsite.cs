/*
 * One supplier website address, exposed through ITraderWebsite.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierWebsite : BaseSupplierContactValue, ITraderWebsite
    {
        public string website { get; set; }
    }
}
