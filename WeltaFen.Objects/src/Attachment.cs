using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for Attachment.
    /// </summary>
    [Serializable]
    public class Attachment : BaseObject
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets file.
        /// </summary>
        /// <value>The file.</value>
        public byte[] File { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="Attachment"/> class.
        /// </summary>
        public Attachment()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Attachment"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="file">The file.</param>
        public Attachment(string name, byte[] file)
        {
            // The byte array is stored by reference, so later changes to the caller's array show
            // up here.
            Name = name;
            // A null file is accepted as given.
            File = file;
        }
    }
}
