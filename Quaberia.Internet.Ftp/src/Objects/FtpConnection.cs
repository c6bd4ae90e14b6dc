using System;
using System.ComponentModel;
using System.Net;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;

namespace Quaberia.Internet.Ftp.Objects
{
    [Serializable]
    [ConnectionTypeName("FTP")]
    [ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your FTP server details", typeof(Properties.Resources), "ftp_logo")]
    [Quaberia.Core.Attributes.ConnectionHidden(true)]
    [HelpLink("ftp/connection.html")]
    public class FtpConnection : Connection
    {
        #region Public Properties

        [Category("Connection Settings")]
        [DisplayName("Server")]
        [Description("FTP server, including ftp://")]
        public QuaberiaObject Server { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Username")]
        [Description("The username to log in with.")]
        public QuaberiaObject Username { get; set; }

        [PasswordPropertyText(true)]
        [Category("Connection Settings")]
        [DisplayName("Password")]
        [Description("The password to log in with.")]
        public QuaberiaObject Password { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Use Passive")]
        [Description("If passive mode should be used when connecting to the server.")]
        public bool UsePassive { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Use SSL")]
        [Description("Switch to true to connect to your FTP server securely.")]
        public bool UseSSL { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Use Binary")]
        [Description("Switch to false to transfer files to your FTP server in ASCII text mode.")]
        public bool UseBinary { get; set; }

        [Category("Connection Settings")]
        [DisplayName("Timeout")]
        [Description("The amount of time in milliseconds to wait for the request to complete. Default of 30,000 equates to 30 seconds.")]
        public int Timeout { get; set; }

        #endregion

        public FtpConnection()
            : base()
        {
            // The scheme is pre-filled so that only the host needs adding; the connection test
            // parses this value as a Uri.
            Server = new(QuaberiaObjectType.StaticValue, @"ftp://");
            Username = new(QuaberiaObjectType.StaticValue);
            Password = new(QuaberiaObjectType.StaticValue);
            UsePassive = true;
            UseSSL = false;
            UseBinary = true;
            Timeout = 30000;
        }

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;

            // Only the server is checked up front; an empty username or password is left for the
            // server to reject.
            if (!Server.HasValue)
            {
                errorMsg = "You have not provided all the required information.";
                return false;
            }

            try
            {
                var webRequest = FtpHelper.CreateFtpWebRequest(new Uri((string)Server), this, String.Empty, false);
                // A directory listing is a harmless request that proves both reachability and
                // login.
                webRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;

                // GetResponse throws a WebException when the server replies with an error. The
                // empty block only disposes the response, which closes it.
                using (var response = webRequest.GetResponse())
                {
                }

                return true;
            }
            catch (WebException ex)
            {
                // This message is kept when there is no FTP response to read, such as when the
                // host cannot be reached.
                errorMsg = ex.Message;

                // The server's status text is usually more specific than the exception message, so
                // it replaces it when present.
                if (ex.Response != null && ex.Response is FtpWebResponse)
                {
                    var response = ((FtpWebResponse)ex.Response).StatusDescription;
                    if (!String.IsNullOrEmpty(response))
                        errorMsg = "The response from the FTP server was: " + response;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Catches failures outside the web request itself, such as a server string that is
                // not a valid Uri, so the method still returns false with a message.
                errorMsg = ex.Message;

                return false;
            }
        }

        public override bool Equals(object obj)
        {
            // Timeout is not compared, so connections differing only in timeout count as equal.
            if (obj == null || !(obj is FtpConnection)) return false;

            FtpConnection p = (FtpConnection)obj;

            // Server, username and password are compared by their underlying values, so two
            // separate QuaberiaObject instances holding the same text are equal.
            return (
                p.Server.Value.Equals(Server.Value) &&
                p.Username.Value.Equals(Username.Value) &&
                p.Password.Value.Equals(Password.Value) &&
                p.UsePassive == UsePassive &&
                p.UseSSL == UseSSL &&
                p.UseBinary == UseBinary
                );
        }

        public override int GetHashCode()
        {
            // Hashes only the server so that equal connections always share a hash code.
            if (Server == null)
                return 0;
            return Server.Value.GetHashCode();
        }
    }
}
