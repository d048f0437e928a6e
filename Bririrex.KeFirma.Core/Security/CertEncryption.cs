namespace Bririrex.KeFirma.Core.Security
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using System.Text;

    public static class CertEncryption
    {
        /// <summary>
        /// SHA-1 of the file's bytes as lower-case hex.
        /// </summary>
        public static string CalculateSHA1(string filePath)
        {
            using ( var sha1 = SHA1.Create() )
            using ( var stream = File.OpenRead(filePath) ) {
                return BitConverter.ToString(sha1.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Gzips the UTF-8 text and encrypts it with AES-256, the key being the SHA-256 of the key
        /// bytes; the result is the random IV followed by the cipher text, in Base64.
        /// </summary>
        public static string EncryptCompress(string text, byte[] key)
        {
            byte[] compressed;
            using ( var buffer = new MemoryStream() ) {
                using ( var gzip = new GZipStream(buffer, CompressionMode.Compress) ) {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    gzip.Write(data, 0, data.Length);
                }
                compressed = buffer.ToArray();
            }
            using ( Aes aes = Aes.Create() )
            using ( var sha256 = SHA256.Create() ) {
                aes.Key = sha256.ComputeHash(key);
                aes.GenerateIV();
                using ( var encryptor = aes.CreateEncryptor() ) {
                    byte[] cipher = encryptor.TransformFinalBlock(compressed, 0, compressed.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    Array.Copy(aes.IV, result, aes.IV.Length);
                    Array.Copy(cipher, 0, result, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }
    }
}
