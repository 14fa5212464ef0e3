// Stand-in for CDO (no COM here): a Message with nested body parts, written out as a MIME message (the MHT format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CDO
{
    public interface IBodyPart
    {
        string ContentMediaType { get; set; }
        string ContentTransferEncoding { get; set; }
        ADODB.Fields Fields { get; }
        IBodyParts BodyParts { get; }
        IBodyPart AddBodyPart(int Index);
        ADODB.Stream GetDecodedContentStream();
    }

    public interface IBodyParts
    {
        IBodyPart Add(int Index);
    }

    /// <summary>
    /// A part with child parts is written as a multipart; when its own type is not multipart it
    /// becomes multipart/related whose first part is its own content.
    /// </summary>
    public class BodyPart : IBodyPart, IBodyParts
    {
        private const string MailHeader = "urn:schemas:mailheader:";
        private readonly List<BodyPart> parts = new List<BodyPart>();
        private ADODB.Stream content;

        public string ContentMediaType { get; set; } = "text/plain";

        public string ContentTransferEncoding { get; set; } = "7bit";

        public ADODB.Fields Fields { get; } = new ADODB.Fields();

        public IBodyParts BodyParts => this;

        /// <summary>Index counts from 1; -1 adds at the end.</summary>
        public IBodyPart AddBodyPart(int Index)
        {
            BodyPart part = new BodyPart();
            parts.Insert(Index < 1 || Index > parts.Count ? parts.Count : Index - 1, part);
            return part;
        }

        IBodyPart IBodyParts.Add(int Index)
        {
            return AddBodyPart(Index);
        }

        /// <summary>What is written to this stream is the part's content, encoded on output.</summary>
        public ADODB.Stream GetDecodedContentStream()
        {
            return content = content ?? new ADODB.Stream();
        }

        internal void Write(StringBuilder sb)
        {
            if (parts.Count == 0)
            {
                WriteContent(sb);
                return;
            }
            string boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
            bool own = !ContentMediaType.StartsWith("multipart", StringComparison.OrdinalIgnoreCase);
            sb.Append("Content-Type: ").Append(own ? "multipart/related" : ContentMediaType).Append(";\r\n\tboundary=\"").Append(boundary).Append("\"\r\n");
            sb.Append("Content-Transfer-Encoding: 7bit\r\n\r\nThis is a multi-part message in MIME format.\r\n");
            if (own)
            {
                sb.Append("\r\n--").Append(boundary).Append("\r\n");
                WriteContent(sb);
            }
            foreach (BodyPart part in parts)
            {
                sb.Append("\r\n--").Append(boundary).Append("\r\n");
                part.Write(sb);
            }
            sb.Append("\r\n--").Append(boundary).Append("--\r\n");
        }

        private void WriteContent(StringBuilder sb)
        {
            sb.Append("Content-Type: ").Append(ContentMediaType);
            if (content != null && content.Type == ADODB.StreamTypeEnum.adTypeText)
            {
                sb.Append(";\r\n\tcharset=\"").Append(content.Charset).Append('"');
            }
            sb.Append("\r\nContent-Transfer-Encoding: ").Append(ContentTransferEncoding).Append("\r\n");
            foreach (KeyValuePair<string, object> field in Fields.Values.Where(f => f.Key.StartsWith(MailHeader, StringComparison.OrdinalIgnoreCase)))
            {
                sb.Append(HeaderName(field.Key.Substring(MailHeader.Length))).Append(": ").Append(EncodeHeader(Convert.ToString(field.Value))).Append("\r\n");
            }
            sb.Append("\r\n");
            byte[] data = content == null ? new byte[0] : content.Bytes;
            switch (ContentTransferEncoding.ToLowerInvariant())
            {
                case "base64":
                    sb.Append(Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
                    break;
                case "quoted-printable":
                    sb.Append(QuotedPrintable(data)).Append("\r\n");
                    break;
                default:
                    sb.Append(Encoding.GetEncoding("ISO-8859-1").GetString(data)).Append("\r\n");
                    break;
            }
        }

        /// <summary>content-location gives Content-Location.</summary>
        private static string HeaderName(string name)
        {
            return string.Join("-", name.Split('-').Select(w => w.Length == 0 ? w : char.ToUpperInvariant(w[0]) + w.Substring(1)));
        }

        /// <summary>Non-ASCII header text as an RFC 2047 UTF-8 encoded word.</summary>
        internal static string EncodeHeader(string value)
        {
            return value.All(c => c >= 32 && c < 127) ? value : "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) + "?=";
        }

        /// <summary>RFC 2045 quoted-printable: lines end in CRLF, soft breaks keep lines within 76 characters.</summary>
        private static string QuotedPrintable(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            int line = 0;
            for (int i = 0; i < data.Length; i++)
            {
                byte b = data[i];
                if (b == '\r' && i + 1 < data.Length && data[i + 1] == '\n')
                {
                    continue;
                }
                if (b == '\n')
                {
                    sb.Append("\r\n");
                    line = 0;
                    continue;
                }
                bool lineEnd = i + 1 == data.Length || data[i + 1] == '\r' || data[i + 1] == '\n';
                string piece = (b >= 33 && b <= 126 && b != '=') || ((b == ' ' || b == '\t') && !lineEnd)
                    ? ((char)b).ToString()
                    : "=" + b.ToString("X2");
                if (line + piece.Length > 75)
                {
                    sb.Append("=\r\n");
                    line = 0;
                }
                sb.Append(piece);
                line += piece.Length;
            }
            return sb.ToString();
        }
    }

    /// <summary>The message is the root body part; GetStream gives the whole MIME text.</summary>
    public class Message : BodyPart
    {
        /// <summary>
        /// Only From is offered, unlike CDO's Message, which also has To, Subject and other header
        /// properties.
        /// </summary>
        public string From { get; set; }

        public ADODB.Stream GetStream()
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(From))
            {
                sb.Append("From: ").Append(EncodeHeader(From)).Append("\r\n");
            }
            sb.Append("Date: ").Append(DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture)).Append("\r\n");
            sb.Append("MIME-Version: 1.0\r\n");
            Write(sb);
            ADODB.Stream stream = new ADODB.Stream { Type = ADODB.StreamTypeEnum.adTypeText, Charset = "us-ascii" };
            stream.WriteText(sb.ToString(), ADODB.StreamWriteEnum.adWriteChar);
            return stream;
        }
    }
}
