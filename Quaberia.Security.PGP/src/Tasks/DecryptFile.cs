/*
 * Decrypts one PGP-encrypted file with the private key and passphrase from the selected PGPKeys
 * connection. RunInternal checks and resolves the input and output paths, connects, then reads the
 * whole input and opens the private key file for Decrypt. Decrypt picks the recipient entry whose
 * key the secret key ring holds, unpacks optional compression and collects the literal data in
 * memory. It writes the output file only after the optional integrity check passes. Failures in
 * the connect and decrypt step are logged and recorded in LastResult rather than thrown.
 */
using System;
using System.ComponentModel;
using System.IO;

using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Security.PGP.Tasks
{
    [Serializable]
    [Task(Consts.DecryptFile, "Workflow")]
    [HelpLink(Consts.DecryptFileLink)]
    public class DecryptFile : BasePGPTask
    {
        #region Properties

        [Category(Consts.PGPSettings)]
        [DisplayName(Consts.InputFile)]
        [Description(Consts.DecryptInputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category(Consts.PGPSettings)]
        [DisplayName(Consts.OutputFile)]
        [Description(Consts.DecryptOutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        #endregion

        #region Constructor

        public DecryptFile()
        {
            this.Name = Consts.DecryptFile;
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty QuaberiaObject in every case, and the outcome shows only in LastResult
        /// and the log. A missing input file is the one failure that escapes as an exception.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            // The QuaberiaObject setting converts to the path string used for all the file
            // operations below.
            string inputFile = this.InputFile;

            if (!File.Exists(inputFile))
            {
                throw new TaskSettingException(Consts.NoInputFile);
            }
            else
            {
                // Clearing UseEncryption changes the task's stored setting, not just this run, and
                // only for settings whose type is FileValue.
                if (this.InputFile.Type == QuaberiaObjectType.FileValue && this.InputFile.UseEncryption)
                {
                    log.Warning($"The use encryption option is not supported by the PGP connector. It will be disabled for the Input File.");
                    this.InputFile.UseEncryption = false;
                }

                if (this.OutputFile.Type == QuaberiaObjectType.FileValue && this.OutputFile.UseEncryption)
                {
                    log.Warning($"The use encryption option is not supported by the PGP connector. It will be disabled for the Output File.");
                    this.OutputFile.UseEncryption = false;
                }

                string outputFile = this.OutputFile;
                if (String.IsNullOrEmpty(outputFile))
                {
                    // Decrypting in place works because the input is read fully into memory before
                    // the output file is created over it.
                    outputFile = inputFile;
                    log.Info("Decrypting file in place.");
                }
                else
                {
                    // When the output names an existing directory, the input's file name is kept
                    // inside it. For example, output folder out and input data.pgp give
                    // Path.Combine("out", "data.pgp").
                    if (Directory.Exists(outputFile))
                    {
                        outputFile = Path.Combine(outputFile, new FileInfo(inputFile).Name);
                    }
                    log.Info($"Decrypting file to {outputFile}.");
                }

                try
                {
                    // When Connect returns false, the run is marked as failed without any error
                    // being logged.
                    if (this.Connect())
                    {
                        using (MemoryStream inStream = new MemoryStream(File.ReadAllBytes(inputFile)))
                        {
                            using (Stream pkrStream = File.OpenRead(this.Keys.PrivateKey))
                            {
                                this.Decrypt(inStream, pkrStream, this.Keys.SecretKey, outputFile);
                            }
                        }
                        this.LastResult = ResultCode.Success;
                    }
                    else
                    {
                        this.LastResult = ResultCode.Fail;
                    }
                }
                catch (Exception ex)
                {
                    this.LastResult = ResultCode.Fail;
                    log.Error(ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Public so decryption can be driven from streams directly. passPhrase must not be null,
        /// since it is turned into a char array for each recipient tried. The output file is
        /// written only at the end, so an exception during parsing or verification leaves any
        /// existing file at outputFile untouched.
        /// </summary>
        public void Decrypt(Stream inputStream, Stream privateKeyStream, string passPhrase, string outputFile)
        {
            try
            {
                PgpObjectFactory pgpFactory = null;
                PgpEncryptedDataList encryptedMessages = null;
                PgpObject firstPgpObject = null;
                PgpPrivateKey privateKey = null;
                PgpPublicKeyEncryptedData publicKeyEncryptedData = null;
                PgpSecretKeyRingBundle secRingBundle = null;
                MemoryStream decryptedData = new MemoryStream();

                // GetDecoderStream accepts both ASCII-armored and binary data, so the message and
                // the key ring can each be in either form.
                pgpFactory = new PgpObjectFactory(PgpUtilities.GetDecoderStream(inputStream));
                secRingBundle = new PgpSecretKeyRingBundle(PgpUtilities.GetDecoderStream(privateKeyStream));

                if (pgpFactory != null)
                {
                    firstPgpObject = pgpFactory.NextPgpObject();
                }

                // Skip metadata header, if one exists
                if (firstPgpObject is PgpEncryptedDataList)
                {
                    // When the first object is not the encrypted data list, it is skipped and the
                    // next object is cast to PgpEncryptedDataList.
                    encryptedMessages = (PgpEncryptedDataList)firstPgpObject;
                }
                else
                {
                    // Skip first token
                    encryptedMessages = (PgpEncryptedDataList)pgpFactory.NextPgpObject();
                }

                // Lookup iterates through all stored secret keys, seeing if
                // any of them can decode one of the encrypted files in the
                // file
                foreach (PgpPublicKeyEncryptedData encryptedMessage in encryptedMessages.GetEncryptedDataObjects())
                {
                    // Each recipient entry names a key id. The first id found in the secret ring
                    // bundle wins and the loop stops, so later entries are never tried.
                    privateKey = FindSecretKey(secRingBundle, encryptedMessage.KeyId, passPhrase.ToCharArray());

                    if (privateKey != null)
                    {
                        publicKeyEncryptedData = encryptedMessage;
                        break;
                    }
                }

                // Raised when no entry's key id is in the bundle. RunInternal's catch logs it and
                // sets Fail.
                if (privateKey == null)
                {
                    // We have no secret key to decrypt any of the messages
                    // in the file
                    throw new ArgumentException("Secret key for message not found.");
                }

                // Get encryption stream
                PgpObjectFactory encryptPgpFactory = null;
                // Take encryption stream and get object factory; the stream stays open, as the
                // objects are read from it below
                encryptPgpFactory = new PgpObjectFactory(publicKeyEncryptedData.GetDataStream(privateKey));

                // Extract first object
                PgpObject subPgpObject = encryptPgpFactory.NextPgpObject();

                // Decrypted stream is compressed
                if (subPgpObject is PgpCompressedData)
                {
                    PgpCompressedData compressedData = (PgpCompressedData)subPgpObject;

                    // Assign factory to zip object factory
                    PgpObjectFactory zipPgpFactory = null;
                    // Compressed content holds its own packet sequence, read through a second
                    // factory over the decompressed stream.
                    zipPgpFactory = new PgpObjectFactory(compressedData.GetDataStream());

                    // Go to next object, assume its a compressed factory object
                    subPgpObject = zipPgpFactory.NextPgpObject();

                    // Inside compressed data, a one-pass signature list is stepped over so the
                    // literal data after it can be read. The signature itself is not verified.
                    if (subPgpObject is PgpOnePassSignatureList)
                    {
                        // Move forward another object - assume literal data
                        subPgpObject = zipPgpFactory.NextPgpObject();

                        PgpLiteralData literalData = null;
                        literalData = (PgpLiteralData)subPgpObject;
                        Org.BouncyCastle.Utilities.IO.Streams.PipeAll(literalData.GetInputStream(), decryptedData);
                    }
                    else
                    {
                        // Message contains literal file data
                        PgpLiteralData literalData = null;
                        literalData = (PgpLiteralData)subPgpObject;
                        Org.BouncyCastle.Utilities.IO.Streams.PipeAll(literalData.GetInputStream(), decryptedData);
                    }
                }
                else if (subPgpObject is PgpLiteralData)
                {
                    // Message only contains literal file data - no compression
                    PgpLiteralData literalData = (PgpLiteralData)subPgpObject;
                    Org.BouncyCastle.Utilities.IO.Streams.PipeAll(literalData.GetInputStream(), decryptedData);
                }
                else if (subPgpObject is PgpOnePassSignatureList)
                {
                    // Outside compression, a one-pass signature list is rejected rather than
                    // stepped over.
                    throw new PgpException("Encrypted message contains a signed message - not literal data.");
                }
                else
                {
                    throw new PgpException("Message is not a simple encrypted file - type unknown.");
                }

                // Verify runs only after the literal data has been read to the end, because the
                // modification detection code covers the whole decrypted stream. Messages without
                // integrity protection skip this check.
                if (publicKeyEncryptedData.IsIntegrityProtected() && !publicKeyEncryptedData.Verify())
                {
                    throw new PgpException("Message failed integrity check.");
                }

                // File.Create creates or truncates the target, and the whole buffer is written in
                // one step.
                using (Stream writeFileStream = File.Create(outputFile))
                {
                    decryptedData.WriteTo(writeFileStream);
                }
            }
            catch (PgpException)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when the bundle has no secret key with this id, so the caller can try the
        /// next recipient. When the key exists, the passphrase is used to extract it.
        /// </summary>
        private PgpPrivateKey FindSecretKey(PgpSecretKeyRingBundle pgpSec, long keyId, char[] pass)
        {
            PgpSecretKey pgpSecKey = pgpSec.GetSecretKey(keyId);

            if (pgpSecKey == null)
            {
                return null;
            }

            return pgpSecKey.ExtractPrivateKey(pass);
        }

        #endregion
    }
}
