using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Group of Custom Data Collection Objects
    /// </summary>
    public class HierachyCollection : BaseCollection<Hierachy>
    {
        public HierachyCollection() {}
    }

    /// <summary>
    /// Plain category level record; Level, Name and Code are free text with no checks.
    /// </summary>
    [Serializable]
    public class Hierachy : BaseObject
    {
        public string Level { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public Hierachy()
        {
            // Required by XML Serialization
        }
    }
}
