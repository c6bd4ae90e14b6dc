namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    /// <summary>
    /// Fields shared by customers and vendors; the Name is the key Sage 50 CA loads a trader by, so it is also the
    /// InternalId.
    /// </summary>
    public abstract class Trader : BaseObject
    {
        public string Name { get; set; }
        public string CurrencyCode { get; set; }
        public string Contact { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }

        public override string InternalId
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }
    }
}
