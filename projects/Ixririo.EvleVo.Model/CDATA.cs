/*
 * Wraps a string so that XML serialization stores it as Base64 of its UTF-8 bytes rather than as
 * raw text. It converts implicitly to and from string, and null maps to null both ways.
 */
using System.Xml;
using System.IO;
using System.Text;

namespace Ixririo.EvleVo.Model
{
    [System.Serializable]
    public class CDATA : System.Xml.Serialization.IXmlSerializable
    {
        public string Value { get; set; }

        public CDATA() { }

        public CDATA(string str) { Value = str; }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] bytes = new byte[8192];
                int offset = 0;
                // Reads the element's Base64 content in chunks of up to 8192 bytes until a call
                // returns 0. For example, "hi" arrives as aGk= and decodes to two bytes, which are
                // written to the stream.
                do
                {
                    offset = reader.ReadElementContentAsBase64(bytes, 0, 8192);
                    if (offset != 0)
                    {
                        ms.Write(bytes, 0, offset);
                    }
                }
                while (offset > 0);

                ms.Position = 0;

                this.Value = Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Value must be non-null here, because Encoding.UTF8.GetBytes throws
            // ArgumentNullException for a null string.
            var bytes = Encoding.UTF8.GetBytes(Value);
            writer.WriteBase64(bytes, 0, bytes.Length);
        }

        public static implicit operator CDATA(string data)
        {
            if (data == null)
                return null;
            return new CDATA(data);
        }

        public static implicit operator string(CDATA data)
        {
            if (data == null)
                return null;
            return data.Value;
        }
    }
}
