/*
 * Compresses and decompresses byte data in gzip format with GZipStream, copying through a
 * 1024-byte buffer into a MemoryStream and returning the collected bytes. The Stream overloads
 * read their input from its current position to its end and leave it open. GzipCompress(Stream)
 * first gathers the stream into an array and then delegates to the array overload.
 * GzipDecompress(byte[]) goes the other way, wrapping the array in a stream for the Stream
 * overload.
 */
using System.IO;
using System.IO.Compression;

namespace Ixririo.EvleVo.Tool
{
    public class DataCompress
    {
        public const int BUFFERSIZE = 1024;

        /// <summary>
        ///     gzip解压数据
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static byte[] GzipDecompress(Stream s)
        {
            using (var ms = new MemoryStream())
            {
                var rSize = 0;
                var buffer = new byte[BUFFERSIZE];
                // leaveOpen is true, so disposing the GZipStream leaves the caller's stream open;
                // the loop reads decompressed output until Read returns 0, which marks the end of
                // the gzip data.
                using (var gzipStream = new GZipStream(s, CompressionMode.Decompress, true))
                {
                    do
                    {
                        rSize = gzipStream.Read(buffer, 0, BUFFERSIZE);
                        if (rSize > 0)
                            ms.Write(buffer, 0, rSize);
                    } while (rSize > 0);
                }
                ms.Position = 0;
                return ms.ToArray();
            }
        }

        /// <summary>
        ///     gzip解压数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] GzipDecompress(byte[] data)
        {
            using (var ms = new MemoryStream(data))
                return GzipDecompress(ms);
        }

        /// <summary>
        ///     gzip压缩数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] GzipCompress(byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray because it writes its last
                // compressed block and the gzip footer on dispose; leaveOpen keeps ms usable
                // afterwards.
                using (var gZipStream = new GZipStream(ms, CompressionMode.Compress, true))
                    gZipStream.Write(data, 0, data.Length);
                ms.Position = 0;
                return ms.ToArray();
            }
        }

        /// <summary>
        ///     gzip压缩数据
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static byte[] GzipCompress(Stream s)
        {
            byte[] data = null;
            using (var ms = new MemoryStream())
            {
                var rSize = 0;
                var buffer = new byte[BUFFERSIZE];
                do
                {
                    // Reads s from its current position to its end; s is neither rewound nor
                    // disposed here.
                    rSize = s.Read(buffer, 0, BUFFERSIZE);
                    if (rSize > 0)
                        ms.Write(buffer, 0, rSize);
                } while (rSize > 0);

                ms.Position = 0;
                data = ms.ToArray();
            }
            return GzipCompress(data);
        }
    }
}
