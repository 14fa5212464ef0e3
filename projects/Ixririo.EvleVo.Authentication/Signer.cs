/*
 * Produces the request signature the service checks: a Base64 HMAC-SHA1 of the UTF-8 timestamp
 * text, keyed with the UTF-8 secret key.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Ixririo.EvleVo.Authentication
{
    internal static class Signer
    {
        public static string GenerateSignature(string secretKey, string timestamp)
        {
            byte[] keyByte = stringToByteArray(secretKey);
            byte[] messageBytes = stringToByteArray(timestamp);
            HMACSHA1 hmacsha1 = new HMACSHA1(keyByte);

            // Writing through a CryptoStream into Stream.Null feeds the bytes to the HMAC. Close
            // finalizes it so that Hash is available.
            CryptoStream cs = new CryptoStream(System.IO.Stream.Null, hmacsha1, CryptoStreamMode.Write);
            cs.Write(messageBytes, 0, messageBytes.Length);
            cs.Close();

            return Convert.ToBase64String(hmacsha1.Hash);
        }

        private static byte[] stringToByteArray(string str)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(str);
        }

        public static string GetTimestampFromLocalTime(DateTime time)
        {
            // Local time is converted to UTC and written with milliseconds and a literal trailing
            // Z.
            return time.ToUniversalTime().ToString("yyyy-MM-dd\\THH:mm:ss.fff\\Z");
        }
    }
}
