/*
 * Wraps one RSACryptoServiceProvider with a 1024-bit key to sign, verify, encrypt and decrypt
 * data, exchanging keys as Base64 CSP blobs. A new instance starts with a freshly generated key,
 * which SetKeyData replaces when a blob is given, and Reset swaps in a new generated key.
 * Signatures use SHA-1, and string overloads hash the UTF-16 (Encoding.Unicode) bytes. EncryptData
 * writes 128-byte blocks, which is the block size DecryptData reads. Operations needing the
 * private key return an empty result when only a public key is loaded.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Ixririo.EvleVo.Tool
{
    /// <summary>
    /// RSA加密
    /// </summary>
    public class RsaTool
    {
        public RsaTool()
        {
            _rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024);
        }

        public RsaTool(string keyData)
            : this()
        {

            SetKeyData(keyData);

        }

        /// <summary>
        /// Shared by all callers, so RandomStr locks on it while drawing bytes.
        /// </summary>
        static RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
        static char[] _randomStrChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray();
        /// <summary>
        /// 随机产生字符串
        /// </summary>
        /// <param name="length">返回的字符串长度</param>
        /// <returns></returns>
        public static string RandomStr(int length)
        {
            // A length below 1 still yields one character.
            if (length < 1)
                length = 1;

            lock (random)
            {
                var sb = new StringBuilder(length);
                var randomByte = new byte[1];
                // Rejection sampling keeps every character equally likely: with 62 characters,
                // limit is 256 - (256 % 62) = 248, so bytes 248 to 255 are redrawn and the
                // remaining 248 values map four to each character.
                var limit = 256 - (256 % _randomStrChars.Length);
                for (var i = 0; i < length; i++)
                {
                    do
                    {
                        random.GetBytes(randomByte);
                    } while (randomByte[0] >= limit);
                    sb.Append(_randomStrChars[randomByte[0] % _randomStrChars.Length]);
                }
                return sb.ToString();
            }
        }

        public void SetKeyData(string keyData)
        {
            this._rsa.ImportCspBlob(Convert.FromBase64String(keyData));
        }

        //有公钥返回公钥，有私钥返回公钥和私钥
        public string GetKeyData(bool hasPrivate)
        {
            return Convert.ToBase64String(_rsa.ExportCspBlob(hasPrivate));
        }


        /// <summary>
        /// 创建新的公钥和私钥 
        /// </summary>
        public void Reset()
        {
            _rsa = new System.Security.Cryptography.RSACryptoServiceProvider(1024);
        }

        /// <summary>
        /// Passed to SignData and VerifyData as the hash algorithm, so the same SHA-1 instance is
        /// reused across calls on this object.
        /// </summary>
        private object hashProvider = new System.Security.Cryptography.SHA1CryptoServiceProvider();
        public string SignData(byte[] data)
        {
            if (_rsa.PublicOnly == true)
            {
                return string.Empty;
            }

            return System.Convert.ToBase64String(_rsa.SignData(data, hashProvider));
        }

        public string SignData(string data)
        {

            return SignData(System.Text.Encoding.Unicode.GetBytes(data));

        }

        public bool VerifyData(byte[] data, string Signcode)
        {
            return _rsa.VerifyData(data, hashProvider, System.Convert.FromBase64String(Signcode));

        }

        public bool VerifyData(string data, string Signcode)
        {
            return VerifyData(System.Text.Encoding.Unicode.GetBytes(data), Signcode);
        }

        public byte[] EncryptData(byte[] data)
        {
            using (var ms = new MemoryStream(data))
            {
                ms.Position = 0;

                using (var oms = new MemoryStream())
                {
                    var DElement = new byte[64];
                    var size = 0;
                    // Each piece of up to 64 bytes is encrypted separately with PKCS#1 v1.5
                    // padding (false turns off OAEP), and a 1024-bit key turns every piece into
                    // 128 bytes: 100 bytes become pieces of 64 and 36 and 256 bytes of output. The
                    // loop stops after the first short read, and empty input gives an empty array.
                    do
                    {
                        size = ms.Read(DElement, 0, 64);
                        if (size > 0)
                        {
                            var tailData = new byte[size];
                            Array.Copy(DElement, tailData, size);
                            tailData = _rsa.Encrypt(tailData, false);
                            oms.Write(tailData, 0, tailData.Length);
                        }
                    }
                    while (size == 64);
                    oms.Position = 0;
                    return oms.ToArray();
                }
            }
        }

        public byte[] DecryptData(byte[] EncryptedData)
        {
            if (_rsa.PublicOnly == true)
            {
                return new byte[0];
            }

            using (var ms = new MemoryStream(EncryptedData))
            {
                ms.Position = 0;
                using (var oms = new MemoryStream())
                {
                    var DElement = new byte[128];
                    var size = 0;
                    // Reads the ciphertext in 128-byte blocks, matching what EncryptData produces
                    // for a 1024-bit key, and appends each decrypted piece in order.
                    do
                    {
                        size = ms.Read(DElement, 0, 128);
                        if (size > 0)
                        {
                            var tailData = new byte[size];
                            Array.Copy(DElement, tailData, size);
                            tailData = _rsa.Decrypt(tailData, false);
                            oms.Write(tailData, 0, tailData.Length);
                        }
                    } while (size == 128);
                    oms.Position = 0;
                    return oms.ToArray();
                }
            }
        }

        public byte[] DecryptData(string EncryptedData)
        {
            return DecryptData(System.Convert.FromBase64String(EncryptedData));
        }

        private RSACryptoServiceProvider _rsa;
    }

}
