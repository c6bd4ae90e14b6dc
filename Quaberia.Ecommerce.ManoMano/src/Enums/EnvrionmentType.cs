/*
 * Choice of marketplace environment, Live or Sandbox, for the connection.
 */
namespace Quaberia.Ecommerce.ManoMano.Enums
{
    #pragma warning disable CS1591
    public enum EnvrionmentType
    {
        Live,
        Sandbox
    }
    #pragma warning restore CS1591
}
