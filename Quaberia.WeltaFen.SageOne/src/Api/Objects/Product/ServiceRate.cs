/*
 * Data object for one named service rate, with a flag for whether the rate includes tax and a link
 * to its rate type by id and object.
 */
namespace WeltaFen.SageOne.Api.Objects.Product
{
    public class ServiceRate : BaseSageOneObject
    {
        public double? rate { get; set; }
        public bool? rate_includes_tax { get; set; }
        public string rate_name { get; set; }
        public string service_rate_type_id { get; set; }
        public ServiceRateType service_rate_type { get; set; }
    }
}
