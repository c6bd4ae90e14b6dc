using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using SBSimpleSftp;
using SBSSHKeys;

namespace Quaberia.Internet.Sftp.Objects
{
    /// <summary>
    /// A saved SFTP server login, by password or by private key. Once open, its client stays
    /// logged in for the SFTP tasks that use the connection.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("SFTP")]
    [ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your SFTP server details")]
    [HelpLink("sftp/connection.html")]
    public class SftpConnection : PersistentConnection
    {
        [Category("Connection Settings")]
        [DisplayName("Server")]
        [Description("The name or address of the SFTP server.")]
        public QuaberiaObject Server { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Port")]
        [Description("The port of the SFTP server.")]
        public int Port { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Username")]
        [Description("The username to log in with.")]
        public QuaberiaObject Username { get; set; }

        [PasswordPropertyText(true)]
        [Category("Connection Settings")]
        [DisplayName("Password")]
        [Description("The password to log in with, when the authentication type is Password.")]
        public QuaberiaObject Password { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Authentication Type")]
        [Description("Log in with a password or with a private key.")]
        public Enums.AuthenticationType AuthType { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Private Key File")]
        [Description("The private key file to log in with, when the authentication type is PublicKey.")]
        public QuaberiaObject PrivateKeyFile { get; set; }

        [PasswordPropertyText(true)]
        [Category("Connection Settings")]
        [DisplayName("Passphrase")]
        [Description("The passphrase of the private key file, if it has one.")]
        public QuaberiaObject Passphrase { get; set; }

        /// <summary>
        /// The logged-in client while the connection is open.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public TElSimpleSFTPClient Client { get; private set; }

        [Browsable(false)]
        public override bool IsOpen => Client != null && Client.Active;

        public SftpConnection()
        {
            Server = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Port = 22;
            Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            AuthType = Enums.AuthenticationType.Password;
            PrivateKeyFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Passphrase = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override bool Open(out string message)
        {
            message = string.Empty;
            Client = new TElSimpleSFTPClient { Address = Server, Port = Port, Username = Username };
            if (AuthType == Enums.AuthenticationType.PublicKey)
            {
                var key = new TElSSHKey();
                key.LoadPrivateKey(PrivateKeyFile.GetObjectValue(false), Passphrase);
                Client.KeyStorage = new TElSSHMemoryKeyStorage();
                Client.KeyStorage.Add(key);
            }
            else
            {
                Client.Password = Password;
            }
            Client.Open();
            return Client.Active;
        }

        public override void Close()
        {
            Client?.Close();
            Client = null;
        }

        public override bool Equals(object obj)
        {
            var other = obj as SftpConnection;
            return other != null
                && (string)other.Server.Value == (string)Server.Value
                && other.Port == Port
                && (string)other.Username.Value == (string)Username.Value
                && (string)other.Password.Value == (string)Password.Value
                && other.AuthType == AuthType
                && (string)other.PrivateKeyFile.Value == (string)PrivateKeyFile.Value
                && (string)other.Passphrase.Value == (string)Passphrase.Value;
        }

        public override int GetHashCode()
        {
            return Server.Value == null ? 0 : Server.Value.GetHashCode();
        }
    }
}
