// Stand-in for the licensing library, which can't be had here. ValidateLicenseKey refuses every
// licence; the challenge code and the AES helpers do their real work.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace KeFirma.LicenseSystem
{
    public class LicenseRequester
    {
        /// <summary>
        /// Always refuses: the answer "" means the licence was not accepted.
        /// </summary>
        public string ValidateLicenseKey(string licenseKey)
        {
            return "";
        }

        /// <summary>
        /// A code derived from this machine, for the licence request.
        /// </summary>
        public string ChallengeCode()
        {
            string machine = Environment.MachineName + "|" + Environment.UserName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion;
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(machine));
                return BitConverter.ToString(hash, 0, 10).Replace("-", "");
            }
        }
    }

    public static class LicenseSecurity
    {
        /// <summary>
        /// AES-256 with a key derived from the key text; a random IV is stored before the cipher
        /// text.
        /// </summary>
        public static string AESEncryptToBase64(string plainText, string key)
        {
            using (Aes aes = CreateAes(key))
            {
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        public static string AESDencryptFromBase64(string cipherText, string key)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAes(string key)
        {
            Aes aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
