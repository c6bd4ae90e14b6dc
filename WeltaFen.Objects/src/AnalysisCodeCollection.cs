namespace WeltaFen.Objects
{
    /// <summary>
    /// A list of AnalysisCode objects.
    /// </summary>
    public class AnalysisCodeCollection : BaseCollection<AnalysisCode>
    {
    }
}
