/*
 * Encrypts one file to the first encryption-capable public key found in the selected PGPKeys
 * connection. RunInternal checks and resolves the input and output paths the same way DecryptFile
 * does, then builds the message in two stages. First the file is wrapped as binary literal data
 * and Zip-compressed into a memory buffer. Then that buffer is encrypted with CAST5 to the output
 * file, optionally inside ASCII armor. Failures in the connect and encrypt step are logged and set
 * LastResult to Fail instead of being thrown.
 */
using System;
using System.ComponentModel;
using System.IO;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

using Org.BouncyCastle.Bcpg;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Security;

namespace Quaberia.Security.PGP.Tasks
{
    [Serializable]
    [Task(Consts.EncryptFile, "Workflow")]
    [HelpLink(Consts.EncryptFileLink)]
    public class EncryptFile : BasePGPTask
    {
        #region Properties

        [Category(Consts.PGPSettings)]
        [DisplayName(Consts.InputFile)]
        [Description(Consts.EncryptInputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category(Consts.PGPSettings)]
        [DisplayName(Consts.OutputFile)]
        [Description(Consts.EncryptOutputFileDescription)]
        public QuaberiaObject OutputFile { get; set; }

        [Category(Consts.PGPSettings)]
        [DisplayName(Consts.WithIntegrityCheck)]
        [Description(Consts.WithIntegrityCheckDescription)]
        public bool WithIntegrityCheck { get; set; }

        [Category(Consts.PGPSettings)]
        [DisplayName(Consts.Armor)]
        [Description(Consts.ArmorDescription)]
        public bool Armor { get; set; }

        #endregion

        #region Constructor

        public EncryptFile()
        {
            this.Name = Consts.EncryptFile;
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Integrity protection and armored output are both on by default.
            this.WithIntegrityCheck = true;
            this.Armor = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty QuaberiaObject. Only a missing input file raises an exception; every
        /// other outcome is reported through LastResult and the log.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject result = new QuaberiaObject();

            string inputFile = this.InputFile;

            if (!File.Exists(inputFile))
            {
                throw new TaskSettingException(Consts.NoInputFile);
            }
            else
            {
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
                    // Encrypting in place works because the whole compressed message is built in
                    // memory before File.Create truncates the target.
                    outputFile = inputFile;
                    log.Info($"Encrypting file in place.");
                }
                else
                {
                    if (Directory.Exists(outputFile))
                    {
                        // When the output names an existing directory, the input's file name is
                        // kept inside it.
                        outputFile = Path.Combine(outputFile, new FileInfo(inputFile).Name);
                    }
                    log.Info($"Encrypting file to {outputFile}.");
                }

                try
                {
                    if (this.Connect())
                    {
                        using (FileStream pubKeyStream = File.OpenRead(this.Keys.PublicKey))
                        {
                            PgpPublicKey encKey = ReadPublicKey(pubKeyStream);
                            using (MemoryStream bOut = new MemoryStream())
                            {
                                // Compressing into a buffer first gives the exact byte count that
                                // the encrypted stream is opened with below.
                                PgpCompressedDataGenerator comData = new PgpCompressedDataGenerator(
                                        CompressionAlgorithmTag.Zip);
                                PgpUtilities.WriteFileToLiteralData(
                                    comData.Open(bOut),
                                    PgpLiteralData.Binary,
                                    new FileInfo(inputFile));
                                // Closing the generator finishes the compressed packet in bOut.
                                // Reading bOut before this would give incomplete data.
                                comData.Close();
                                // A fresh SecureRandom supplies the session key.
                                // WithIntegrityCheck adds a modification detection packet, which
                                // DecryptFile verifies when present.
                                PgpEncryptedDataGenerator cPk = new PgpEncryptedDataGenerator(SymmetricKeyAlgorithmTag.Cast5, this.WithIntegrityCheck, new SecureRandom());
                                // Only the one key returned by ReadPublicKey is added as a
                                // recipient, so only the holder of its private key can decrypt the
                                // result.
                                cPk.AddMethod(encKey);
                                byte[] bytes = bOut.ToArray();
                                using (FileStream fs = File.Create(outputFile))
                                {
                                    if (this.Armor)
                                    {
                                        // The nested usings close the encrypted stream before the
                                        // armored stream, so the armor trailer comes after all the
                                        // encrypted data.
                                        using (ArmoredOutputStream armoredStream = new ArmoredOutputStream(fs))
                                        {
                                            using (Stream out1 = cPk.Open(armoredStream, bytes.Length))
                                            {
                                                out1.Write(bytes, 0, bytes.Length);      //obtain the actual bytes from the compressed stream
                                            }
                                        }
                                    }
                                    else
                                    {   
                                        using (Stream out2 = cPk.Open(fs, bytes.Length))
                                        {
                                            out2.Write(bytes, 0, bytes.Length);      //obtain the actual bytes from the compressed stream
                                        }
                                    }
                                }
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
        /// Returns the first key flagged as an encryption key, scanning rings and their keys in
        /// bundle order. For a ring whose primary key can only sign, this picks its encryption
        /// subkey. Throws when no ring holds such a key.
        /// </summary>
        private PgpPublicKey ReadPublicKey(Stream inputStream)
        {
            inputStream = PgpUtilities.GetDecoderStream(inputStream);
            PgpPublicKeyRingBundle pgpPub = new PgpPublicKeyRingBundle(inputStream);

            foreach (PgpPublicKeyRing keyRing in pgpPub.GetKeyRings())
            {
                foreach (PgpPublicKey key in keyRing.GetPublicKeys())
                {
                    if (key.IsEncryptionKey)
                    {
                        return key;
                    }
                }
            }

            throw new ArgumentException("Can't find encryption key in key ring.");
        }

        #endregion
    }
}
