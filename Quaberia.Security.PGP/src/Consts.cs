/*
 * Holds the fixed text the PGP connector shows in its property grid: category headings, display
 * names and descriptions for the key and file settings, task names, help page paths and one error
 * message. PGPKeys, EncryptFile and DecryptFile pass these as attribute arguments, and attribute
 * arguments must be compile-time constants, so every member here is a const.
 */
namespace Quaberia.Security.PGP
{
    internal static class Consts
    {
        internal const string ConnectorName = "PGP";

        /// <summary>
        /// Category names group properties in the designer. PGPSettings is used by the task
        /// properties and KeySettings by the key connection.
        /// </summary>
        internal const string PGPSettings = "PGP Settings";
        internal const string KeySettings = "Key Settings";

        internal const string PublicKey = "Public Key";
        internal const string PublicKeyDescription = "Specify the file name or path to the public key to use when encrypting files.";
        internal const string PrivateKey = "Private Key";
        internal const string PrivateKeyDescription = "Specify the file name or path to the private key to use when decrypting files.";
        internal const string SecretKey = "Secret Key";
        internal const string SecretKeyDescription = "Specify the secret key to use when decrypting files.";

        internal const string InputFile = "Input File";
        internal const string EncryptInputFileDescription = "Specify the file name or path of the file you want to encrypt.";
        internal const string DecryptInputFileDescription = "Specify the file name or path of the file you want to decrypt.";
        internal const string OutputFile = "Output File";
        internal const string EncryptOutputFileDescription = "Specify the file name or path to where you want to store the encrypted file.";
        internal const string DecryptOutputFileDescription = "Specify the file name or path to where you want to store the decrypted file.";

        internal const string WithIntegrityCheck = "With Integrity Check";
        internal const string WithIntegrityCheckDescription = "Set to True to include an integrity packet, otherwise False.";
        internal const string Armor = "Armor";
        internal const string ArmorDescription = "Set to True to output using an armored stream, otherwise False.";

        internal const string EncryptFile = "Encrypt File";
        internal const string DecryptFile = "Decrypt File";

        /// <summary>
        /// Relative help paths given to the HelpLink attributes on the connection and on the two
        /// tasks.
        /// </summary>
        internal const string ConnectionLink = "pgp/connection.html";
        internal const string EncryptFileLink = "pgp/encrypt-file.html";
        internal const string DecryptFileLink = "pgp/decrypt-file.html";

        /// <summary>
        /// Both tasks throw this as a TaskSettingException when the input path does not name an
        /// existing file, including when the path is empty.
        /// </summary>
        internal const string NoInputFile = "Input file not set, or the file does not exist";
    }
}
