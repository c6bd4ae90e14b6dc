namespace WeltaFen.Objects
{
    /// <summary>
    /// A collection of Bank objects.
    /// </summary>
    public class BankCollection : BaseCollection<Bank> { }
}
