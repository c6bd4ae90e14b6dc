/*
 * Two SFTP connection types for Amazon Vendor Central that differ only in their default remote
 * directory, so with default settings they do not compare equal under the base class Equals.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentral.Objects
{
    using System;
    using Quaberia.Core.Attributes;
    using Quaberia.Ecommerce.AmazonVendorCentral.UI;
    using Quaberia.Internet.Sftp.Objects;

    [Serializable]
    [ConnectionTypeName("Amazon Vendor Central (EDI) Export")]
    [ConnectionEditor(typeof(AmazonVendorCentralConnectionEditor))]
    public class AmazonVendorCentralExportConnection : BaseAmazonVendorCentralConnection
    {
        /// <summary>
        /// The base constructor first sets Directory to an empty string, and this constructor then
        /// replaces it.
        /// </summary>
        public AmazonVendorCentralExportConnection() : base()
        {
            this.Directory = "/download";       // AVC use /download on export connections as per documentation
        }
    }

    [Serializable]
    [ConnectionTypeName("Amazon Vendor Central (EDI) Import")]
    [ConnectionEditor(typeof(AmazonVendorCentralConnectionEditor))]
    public class AmazonVendorCentralUploadConnection : BaseAmazonVendorCentralConnection
    {
        /// <summary>
        /// The import tasks upload into this connection's Directory.
        /// </summary>
        public AmazonVendorCentralUploadConnection() : base()
        {
            this.Directory = "/upload";         // AVC use /upload on import connections as per documentation
        }
    }
}
