/*
 * Encrypts strings with Rijndael and returns base64 text, and reverses that. The constructor
 * builds the key and IV from the SHA-256 hash of the class's full type name, so every instance in
 * every run shares them and can read any other instance's output.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Encrypts the settings and files the client keeps on disk (Rijndael, base64 text).
    /// </summary>
    public class SymmetricEncrypt
    {
        private readonly byte[] key;
        private readonly byte[] iv;

        public SymmetricEncrypt()
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(typeof(SymmetricEncrypt).FullName));
                key = hash;
                iv = new byte[16];
                // The IV is the first 16 of the hash's 32 bytes, which fits Rijndael's default
                // 128-bit block.
                Array.Copy(hash, iv, 16);
            }
        }

        public string EncryptString(string plainText)
        {
            using (Rijndael rijndael = Rijndael.Create())
            using (ICryptoTransform encryptor = rijndael.CreateEncryptor(key, iv))
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string DecryptString(string cipherText)
        {
            using (Rijndael rijndael = Rijndael.Create())
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv))
            {
                // Text that is not valid base64 throws FormatException here, before any
                // decryption.
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
