using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Contains a collection of Batch. This class should be used to take advantage of a feature supported by certain accounting systems called 'Auto batch selection'. If selected invoice or order lines can be automatically allocated to specific batches that are already in the system.
    /// </summary>
    [XmlRoot("Batches")]
    public class Batches
    {
        /// <summary>
        /// Gets in the batches provided
        /// </summary>
        [XmlIgnore, System.ComponentModel.Browsable(false)]
        public bool BatchesProvided { get;  set; }

        /// <summary>
        /// A Boolean value which indicates whether auto batch selection should be performed. Only configurable accounting systems support this feature and will vary from system to system.
        /// </summary>
        [XmlAttribute("AutoSelect")]
        public bool AutoSelect { get; set; }

        /// <summary>
        /// A collection of Batch
        /// </summary>
        [XmlElement("Batch")]
        public BatchCollection BatchCollection { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="Batches"/> class.
        /// </summary>
        public Batches()
        {
            // Auto selection is off unless asked for.
            AutoSelect = false;
            // With XmlElement on the collection, each Batch is written directly under the Batches
            // element rather than inside a wrapper.
            this.BatchCollection = new BatchCollection();
        }
    }
}
