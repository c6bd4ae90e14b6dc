/*
 * One supplier email value, exposed through the ITraderEmail interface.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SupplierEmail : BaseSupplierContactValue, ITraderEmail
    {
        public string email { get; set; }
    }
}
