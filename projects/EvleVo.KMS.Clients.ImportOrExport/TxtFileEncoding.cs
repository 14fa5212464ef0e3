/*
 * Picks a text encoding for a file or stream from its byte order mark, and returns a default when
 * none is recognised. The overloads that take no default pass Encoding.Default, and every overload
 * ends in GetEncoding(FileStream, Encoding), which reads up to four leading bytes and then
 * restores the stream's position.
 */
using System;
using System.Text;
using System.IO;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// 判断文件编码格式
    /// </summary>
    public class TxtFileEncoding
    {
        public TxtFileEncoding()
        {
        }

        /// <summary>
        /// 给定文件路径，判断读取文件的编码
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <returns></returns>
        public static Encoding GetEncoding(string fileName)
        {
            return GetEncoding(fileName, Encoding.Default);
        }

        /// <summary>
        /// 判断文件编码
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <returns></returns>
        public static Encoding GetEncoding(FileStream stream)
        {
            return GetEncoding(stream, System.Text.Encoding.Default);
        }

        /// <summary>
        /// 给定文件路径，判断读取文件的编码
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <param name="defaultEncoding">默认编码</param>
        /// <returns></returns>
        public static Encoding GetEncoding(string fileName, Encoding defaultEncoding)
        {
            // FileShare.ReadWrite lets a file that another process holds open for writing still be
            // read. The stream is closed once detection is done.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Encoding fen = GetEncoding(fs, defaultEncoding);
            fs.Close();
            return fen;
        }

        /// <summary>
        /// 判断文件编码
        /// </summary>
        /// <param name="stream">文件流</param>
        /// <param name="defaultEncoding">默认编码</param>
        /// <returns></returns>
        public static Encoding GetEncoding(FileStream stream, Encoding defaultEncoding)
        {
            Encoding encoding = defaultEncoding;

            // A null stream, or one shorter than two bytes, gets the default encoding.
            if (stream != null && stream.Length >= 2)
            {
                //保存文件流的前3个字节
                byte byte1 = 0;
                byte byte2 = 0;
                byte byte3 = 0;

                //保存当前Seek位置
                long pos = stream.Seek(0, SeekOrigin.Current);

                stream.Seek(0, SeekOrigin.Begin);
                int first = stream.ReadByte();
                byte1 = System.Convert.ToByte(first);
                byte2 = System.Convert.ToByte(stream.ReadByte());

                if (stream.Length >= 3)
                {
                    byte3 = System.Convert.ToByte(stream.ReadByte());
                }
                if (stream.Length >= 4)
                {
                    // The fourth byte is read but not used in any test.
                    System.Convert.ToByte(stream.ReadByte());
                }

                //根据文件流的前几个字节判断Encoding
                //Unicode {0xFF, 0xFE};
                //BE-Unicode {0xFE, 0xFF};
                //UTF8 = {0xEF, 0xBB, 0xBF};

                //UTF16 BE
                if (byte1 == 0xFE && byte2 == 0xFF)
                {
                    encoding = Encoding.BigEndianUnicode;
                }
                //UTF16 LE
                if (byte1 == 0xFF && byte2 == 0xFE && (byte3 != 0xFF))
                {
                    encoding = System.Text.Encoding.Unicode;
                }
                //UTF8
                if (byte1 == 0xEF && byte2 == 0xBB && byte3 == 0xBF)
                {
                    encoding = Encoding.UTF8;
                }

                //恢复Seek位置
                stream.Seek(pos, SeekOrigin.Begin);
            }

            return encoding;
        }

    }
}
