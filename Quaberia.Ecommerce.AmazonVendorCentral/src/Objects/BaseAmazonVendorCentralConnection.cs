/*
 * Shared SFTP settings for Amazon Vendor Central connections, with public-key authentication by
 * default and a Directory that takes part in equality.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentral.Objects
{
    using System;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Objects;
    using Quaberia.Ecommerce.AmazonVendorCentral.UI;
    using static Quaberia.Internet.Sftp.Enums;
    using Quaberia.Internet.Sftp.Objects;

    [Serializable]
    [HelpLink("amazon-vendor-central/connection.html")]
    public abstract class BaseAmazonVendorCentralConnection : SftpConnection
    {
        public string Directory { get; set; }

        /// <summary>
        /// Directory starts as an empty string rather than null, so Equals can compare it on a
        /// freshly built connection; the password starts as an empty static value.
        /// </summary>
        public BaseAmazonVendorCentralConnection() : base()
        {
            this.Server = "eu-sftp.amazonsedi.com";
            this.Port = Consts.SftpPort;
            this.Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Password = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Empty);
            this.AuthType = AuthenticationType.PublicKey;

            this.PrivateKeyFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.Passphrase = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.Directory = string.Empty;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is BaseAmazonVendorCentralConnection))
            {
                return false;
            }

            var other = (BaseAmazonVendorCentralConnection)obj;
            // Two connections are equal only when the SftpConnection comparison matches and
            // Directory matches by ordinal, case-sensitive comparison, so /upload and /Upload
            // differ.
            if (base.Equals(other))
            {
                return this.Directory.Equals(other.Directory);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Directory is left out of the hash, so connections that differ only in Directory get
            // the same hash from the base.
            return base.GetHashCode();
        }
    }
}
