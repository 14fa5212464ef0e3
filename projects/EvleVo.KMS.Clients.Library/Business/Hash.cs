using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its caller (UpLoadFile, which hashes one file stream twice):
    // file digests for the upload check.
    public enum HashType
    {
        MD5,
        SHA1
    }

    public static class Hash
    {
        /// <summary>The digest of the whole stream (read from its start).</summary>
        public static byte[] Compute(Stream stream, HashType type)
        {
            stream.Position = 0;
            using (HashAlgorithm algorithm = type == HashType.MD5 ? MD5.Create() : SHA1.Create())
            {
                return algorithm.ComputeHash(stream);
            }
        }

        public static string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
