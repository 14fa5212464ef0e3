// Stand-in for the ADODB interop (no COM here): an in-memory text or binary Stream and the Fields of a CDO body part.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

[assembly: InternalsVisibleTo("CDO")]

namespace ADODB
{
    public enum DataTypeEnum
    {
        adBSTR = 8
    }

    public enum FieldAttributeEnum
    {
        adFldUnspecified = -1
    }

    public enum StreamTypeEnum
    {
        adTypeBinary = 1,
        adTypeText = 2
    }

    public enum StreamWriteEnum
    {
        adWriteChar = 0
    }

    /// <summary>Bytes in memory; text is encoded and decoded with Charset.</summary>
    public class Stream
    {
        private readonly MemoryStream data = new MemoryStream();

        public StreamTypeEnum Type { get; set; } = StreamTypeEnum.adTypeBinary;

        public string Charset { get; set; } = "Unicode";

        internal byte[] Bytes => data.ToArray();

        public void Write(object Buffer)
        {
            byte[] bytes = (byte[])Buffer;
            data.Write(bytes, 0, bytes.Length);
        }

        public void WriteText(string Data, StreamWriteEnum Options)
        {
            byte[] bytes = Encoding.GetEncoding(Charset).GetBytes(Data);
            data.Write(bytes, 0, bytes.Length);
        }

        /// <summary>NumChars -1 reads all the text.</summary>
        public string ReadText(int NumChars)
        {
            // Always reads from the start; an ADODB Stream reads from its current Position, which
            // sits at the end after a write.
            string text = Encoding.GetEncoding(Charset).GetString(data.ToArray());
            return NumChars < 0 || NumChars >= text.Length ? text : text.Substring(0, NumChars);
        }

        public void Flush()
        {
            data.Flush();
        }
    }

    /// <summary>Appended fields take effect on Update.</summary>
    public class Fields
    {
        private readonly List<KeyValuePair<string, object>> pending = new List<KeyValuePair<string, object>>();

        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

        public void Append(string Name, DataTypeEnum Type, int DefinedSize, FieldAttributeEnum Attrib, object FieldValue)
        {
            pending.Add(new KeyValuePair<string, object>(Name, FieldValue));
        }

        public void Update()
        {
            foreach (KeyValuePair<string, object> field in pending)
            {
                Values.RemoveAll(v => v.Key == field.Key);
                Values.Add(field);
            }
            pending.Clear();
        }
    }
}
