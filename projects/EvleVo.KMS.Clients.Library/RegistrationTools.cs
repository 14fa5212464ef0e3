/*
 * Converts a serial number into an encrypted registration code and back. GetRegistrationCode keeps
 * the first four characters and swaps characters 4 to 13 in adjacent pairs. It interleaves each of
 * those with one character of a ten-character string from TextProcessor.CreateString and encrypts
 * the 24-character result with the shared SymmetricEncrypt. GetSerialNumber decrypts, skips the
 * interleaved characters and swaps the pairs back, so the serial needs at least 14 characters and
 * only the first 14 survive the round trip.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvleVo.KMS.Clients
{
    public class RegistrationTools
    {
        private static SymmetricEncrypt symmetric= new SymmetricEncrypt();
      
      
        public static string GetRegistrationCode(string serialNumber)
        {
            // Example: serial "ABCD0123456789" gives code 1,0,3,2,5,4,7,6,9,8, so the plaintext is
            // "ABCD" followed by each code character paired with one strCode character.
            StringBuilder sb = new StringBuilder(serialNumber.Substring(0, 4));
            List<char> code = new List<char>();
            for (int i = 4; i < 14; i++)
            {
                if (i % 2 == 0)
                {
                    code.Add(serialNumber[i + 1]);
                }
                else
                {
                    code.Add( serialNumber[i - 1] );
                }
            }
            string strCode = TextProcessor.CreateString(10);
            for (int i = 0; i < 10; i++)
            {
                sb.Append(code[i]);
                sb.Append(strCode[i]);
            }
            return symmetric.EncryptString(sb.ToString());

        }
        public static string GetSerialNumber(string registrationCode)
        {
            registrationCode = symmetric.DecryptString(registrationCode);
            StringBuilder sb = new StringBuilder(registrationCode.Substring(0, 4));
            for (int i = 4; i < 24; i++)
            {
                // Only even positions carry serial characters. Positions divisible by 4 are
                // appended and the others are inserted before the last character, which undoes the
                // swap: r4 = '1' then r6 = '0' gives "ABCD01".
                if ((i & 1) == 0)
                {
                    if ((i & 3) == 0)
                    {
                        sb.Append(registrationCode[i]);
                    }
                    else
                    {
                        sb.Insert(sb.Length - 1, registrationCode[i]);
                    }
                }
            }
            return sb.ToString();
        }
    }

}
