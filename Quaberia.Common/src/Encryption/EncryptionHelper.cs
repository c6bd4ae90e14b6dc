using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Quaberia.Common.Encryption
{
    /// <summary>
    /// Encrypts data kept at rest (users, connections, encrypted values and files) with AES.
    /// Encrypted streams and files start with a byte mark so that they can be told from plain ones.
    /// </summary>
    public static class EncryptionHelper
    {
        private static readonly byte[] ByteMark = Encoding.ASCII.GetBytes("QBENC1");
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Quaberia.Common.Encryption");
        private const string Passphrase = "Quaberia data at rest";

        private static SymmetricAlgorithm CreateAlgorithm()
        {
            var aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes(Passphrase, Salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        public static string Encrypt(string value)
        {
            if (value == null)
                return null;
            using (var aes = CreateAlgorithm())
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            using (var aes = CreateAlgorithm())
            using (var decryptor = aes.CreateDecryptor())
            {
                var bytes = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>Writes the byte mark and returns a stream that encrypts what is written to it.</summary>
        public static Stream Encrypt(this Stream output, bool leaveOpen = false)
        {
            output.Write(ByteMark, 0, ByteMark.Length);
            var aes = CreateAlgorithm();
            return new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write, leaveOpen);
        }

        /// <summary>Checks the byte mark and returns a stream that decrypts what is read from it.</summary>
        public static Stream Decrypt(this Stream input, bool leaveOpen)
        {
            var mark = new byte[ByteMark.Length];
            if (input.Read(mark, 0, mark.Length) != mark.Length || !HasByteMark(mark))
                throw new CryptographicException("The data is not encrypted.");
            var aes = CreateAlgorithm();
            return new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read, leaveOpen);
        }

        public static bool ContainsEncryptionByteMark(string fileName)
        {
            if (!File.Exists(fileName))
                return false;
            using (var stream = File.OpenRead(fileName))
            {
                var mark = new byte[ByteMark.Length];
                return stream.Read(mark, 0, mark.Length) == mark.Length && HasByteMark(mark);
            }
        }

        private static bool HasByteMark(byte[] mark)
        {
            for (int i = 0; i < ByteMark.Length; i++)
                if (mark[i] != ByteMark[i])
                    return false;
            return true;
        }
    }
}
