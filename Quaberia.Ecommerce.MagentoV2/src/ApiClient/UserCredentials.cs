namespace Quaberia.Ecommerce.MagentoV2.ApiClient
{
    /// <summary>
    /// Username and password pair with snake_case names.
    /// </summary>
    public class UserCredentials
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}
