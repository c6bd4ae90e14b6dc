namespace Quaberia.Ecommerce.AmazonVendorCentral.Objects
{
    using System.ComponentModel;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Class containing the SFTP connection settings.
    /// </summary>
    public class SftpSettings
    {
        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        [DisplayName("Username")]
        [Description("The username to log in with.")]
        public QuaberiaObject Username { get; set; }

        /// <summary>
        /// Gets or sets the private key file path.
        /// </summary>
        [DisplayName("Private Key File")]
        [Description("The file containing the private key to log in with.")]
        public QuaberiaObject PrivateKeyFile { get; set; }

        /// <summary>
        /// Gets or sets the private key passphrase.
        /// </summary>
        [DisplayName("Passphrase")]
        [Description("The passphrase to use to read the private key file (optional).")]
        [PasswordPropertyText(true)]
        public QuaberiaObject Passphrase { get; set; }

        /// <summary>
        /// Gets or sets the directory.
        /// </summary>
        [DisplayName("Directory")]
        [Description("The directory to export/import files to/from.")]
        public QuaberiaObject Directory { get; set; }

        /// <summary>
        /// All four settings are QuaberiaObjects, so ToString can test HasValue on them without null
        /// checks.
        /// </summary>
        public SftpSettings()
        {
            this.Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.PrivateKeyFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.Passphrase = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Directory uses the StaticValue type like Username, not the FileValue type used for the key
            // file.
            this.Directory = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <summary>
        /// Returns a summary of the connection.
        /// </summary>
        /// <returns>A summary of the connection.</returns>
        public override string ToString()
        {
            // The connection counts as configured once a username and key file are set. Passphrase
            // is optional and Directory is not checked.
            if (this.Username.HasValue && this.PrivateKeyFile.HasValue)
            {
                // Only the username appears, so the key path and passphrase never show in the
                // summary.
                return $"User: {this.Username.ToString()}";
            }
            else
            {
                return "Not Configured";
            }
        }
    }
}
