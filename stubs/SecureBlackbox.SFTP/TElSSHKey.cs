// Stand-in for the outside library's SSH keys, as the SFTP connection uses them: a private key
// file read with its passphrase (through SSH.NET), kept in a key store the client logs in with.
using System.Collections.Generic;
using Renci.SshNet;

namespace SBSSHKeys
{
    public class TElSSHKey
    {
        internal PrivateKeyFile KeyFile { get; private set; }

        /// <summary>Reads an OpenSSH or PEM private key file; throws when it can't be read or decrypted.</summary>
        public void LoadPrivateKey(string fileName, string passphrase)
        {
            KeyFile = string.IsNullOrEmpty(passphrase) ? new PrivateKeyFile(fileName) : new PrivateKeyFile(fileName, passphrase);
        }
    }

    public class TElSSHMemoryKeyStorage
    {
        internal List<TElSSHKey> Keys { get; } = new List<TElSSHKey>();

        public void Add(TElSSHKey key)
        {
            Keys.Add(key);
        }
    }
}
