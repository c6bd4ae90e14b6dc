using System;

namespace WeltaFen.Runtime
{
    /// <summary>
    /// Marks an export runtime with the type of the records it writes to its output.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class QuaberiaExportAttribute : Attribute
    {
        /// <summary>The type of the records the export writes.</summary>
        public Type OutputStreamType { get; set; }
    }
}
