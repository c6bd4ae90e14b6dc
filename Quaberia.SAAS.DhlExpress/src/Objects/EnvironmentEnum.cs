/*
 * Lists the two API environments, Production and Test.
 */
namespace Quaberia.SAAS.DhlExpress.Objects
{
    public enum EnvironmentEnum
    {
        Production,
        Test
    }
}
