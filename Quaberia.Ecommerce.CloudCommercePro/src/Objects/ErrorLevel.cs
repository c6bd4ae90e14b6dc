namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// The level the connector gives a record error of its own (an Error's Level), beside the
    /// levels the service's responses carry.
    /// </summary>
    public static class ErrorLevel
    {
        public const int Error = 1;
    }
}
