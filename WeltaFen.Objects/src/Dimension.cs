using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Group of Custom Data Collection Objects
    /// </summary>
    public class DimensionCollection : BaseCollection<Dimension>
    {
        /// <summary>
        /// Holds Dimension name/value pairs through BaseCollection.
        /// </summary>
        public DimensionCollection() {}
    }

    /// <summary>
    /// Returns <see cref="string"/> Pairs of values which are synced between WeltaFen and Sage 50.
    /// </summary>
    [System.Serializable]
    public class Dimension : BaseObject
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; Name and Value stay null until
        /// set.
        /// </summary>
        public Dimension()
        {
            // Required by XML Serialization  
        }
    }
}
