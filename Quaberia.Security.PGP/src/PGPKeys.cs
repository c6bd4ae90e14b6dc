/*
 * Describes a PGP key connection as three settings: a public key file, a private key file and a
 * passphrase. It also checks them before use. TestConnection runs CheckFile on both key paths and
 * adds a passphrase check, joining every problem into one message, so a single call reports all
 * missing or empty settings at once.
 */
using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;

namespace Quaberia.Security.PGP
{
    [ConnectionTypeName("PGP")]
    [HelpLink(Consts.ConnectionLink)]
    public class PGPKeys : Connection
    {
        [Category(Consts.KeySettings)]
        [DisplayName(Consts.PublicKey)]
        [Description(Consts.PublicKeyDescription)]
        public QuaberiaObject PublicKey { get; set; }

        [Category(Consts.KeySettings)]
        [DisplayName(Consts.PrivateKey)]
        [Description(Consts.PrivateKeyDescription)]
        public QuaberiaObject PrivateKey { get; set; }

        [Category(Consts.KeySettings)]
        [DisplayName(Consts.SecretKey)]
        [Description(Consts.SecretKeyDescription)]
        public QuaberiaObject SecretKey { get; set; }

        /// <summary>
        /// The two key settings start as file values and the passphrase as a static value, so none
        /// of the three properties is null on a new instance.
        /// </summary>
        public PGPKeys()
        {
            this.PublicKey = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.PrivateKey = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.SecretKey = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #region Methods

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = String.Empty;
            errorMsg = CheckFile(this.PublicKey, Consts.PublicKey);
            errorMsg = errorMsg + CheckFile(this.PrivateKey, Consts.PrivateKey);

            if (String.IsNullOrEmpty(this.SecretKey))
            {
                errorMsg = errorMsg + "Passphase is required.";
            }

            // Each CheckFile message ends in a space, and Trim drops the last one. For example,
            // with no public key path and a valid private key file and passphrase, the method
            // returns false with the message "Public Key file not specified."
            errorMsg = errorMsg.Trim();
            return String.IsNullOrEmpty(errorMsg);
        }

        private string CheckFile(string path, string name)
        {
            string result = String.Empty;

            if (String.IsNullOrEmpty(path))
            {
                result = result + $"{name} file not specified. ";
            }
            else
            {
                if (!File.Exists(path))
                {
                    result = result + $"{name} file not found. ";
                }
                else
                {
                    var fi = new FileInfo(path);
                    // A file that exists but is zero bytes long is reported as invalid. Its
                    // contents are not otherwise checked.
                    if (fi.Length == 0)
                    {
                        result = result + $"Specified {name} file is invalid. ";
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
