/*
 * Name and description pair, held in BaseSage200Object's errors list.
 */
namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Error
    {
        public string name { get; set; }
        public string description { get; set; }
    }
}
