using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace Ixririo.EvleVo.DataProtector
{
    /// <summary>
    /// DES of the sign-in token: the key and IV are the first 8 characters of the MD5 (hex) of the
    /// secret key, the text is UTF-8, the cipher text is written as hex pairs.
    /// </summary>
    public static class DESAPI
    {
        public static string DecryptString(string cipherText, string key)
        {
            byte[] data = new byte[cipherText.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(cipherText.Substring(i * 2, 2), 16);
            }
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = Encoding.ASCII.GetBytes(FormsAuthentication.HashPasswordForStoringInConfigFile(key, "md5").Substring(0, 8));
                des.IV = des.Key;
                using (ICryptoTransform decryptor = des.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}
