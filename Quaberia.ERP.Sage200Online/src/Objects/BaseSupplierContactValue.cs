namespace Quaberia.ERP.Sage200Online.Objects
{
    /// <summary>
    /// Contact value that also records which supplier contact owns it.
    /// </summary>
    public abstract class BaseSupplierContactValue : BaseTraderContactValue
    {
        public int? supplier_contact_id { get; set; }
    }
}
