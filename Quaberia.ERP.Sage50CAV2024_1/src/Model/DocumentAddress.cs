namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    /// <summary>
    /// The five address lines of a document's customer or vendor.
    /// </summary>
    public class DocumentAddress
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Address5 { get; set; }
    }
}
