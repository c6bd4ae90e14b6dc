namespace Quaberia.Ecommerce.SparkLayer.Model
{
    /// <summary>
    /// The SparkLayer environment a connection works with.
    /// </summary>
    public enum EnvironmentEnum
    {
        Live,
        Test
    }

    /// <summary>
    /// How an import treats the records that already exist.
    /// </summary>
    public enum OperationTypeEnum
    {
        Upsert,
        Replace
    }
}
