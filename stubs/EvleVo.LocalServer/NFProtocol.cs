// Local replacement of the sync server's HTTP POST protocol (the Library's HttpClient/): OPTYPE header, base64 parameter lines, RECODE status header.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace EvleVo.LocalServer
{
    /// <summary>Request parameters: "True|False:base64(name):base64(value)" lines, text values UTF-8.</summary>
    public class Params : Dictionary<string, object>
    {
        public string Host;

        public static Params Parse(byte[] data)
        {
            var p = new Params();
            using (var reader = new StreamReader(new MemoryStream(data)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] parts = line.Split(':');
                    if (parts.Length != 3) continue;
                    string name = Encoding.ASCII.GetString(Convert.FromBase64String(parts[1]));
                    byte[] value = Convert.FromBase64String(parts[2]);
                    p[name] = parts[0].ToUpper() == "TRUE" ? value : Encoding.UTF8.GetString(value);
                }
            }
            return p;
        }

        public string Str(string name)
        {
            object v;
            return TryGetValue(name, out v) ? v as string : null;
        }

        public byte[] Bin(string name)
        {
            object v;
            return TryGetValue(name, out v) ? v as byte[] : null;
        }

        public Guid Id(string name)
        {
            string s = Str(name);
            return string.IsNullOrEmpty(s) ? Guid.Empty : new Guid(s);
        }

        public long Long(string name, long otherwise)
        {
            long v;
            return long.TryParse(Str(name), out v) ? v : otherwise;
        }
    }

    /// <summary>Thrown by a handler to answer with a status other than Success.</summary>
    public class NFError : Exception
    {
        public string Status, ReasonName, Reason;
        public NFError(string status, string reasonName, string reason) : base(status + " " + reason)
        {
            Status = status; ReasonName = reasonName; Reason = reason;
        }
    }

    public class Reply
    {
        // The names of Ixririo.EvleVo.Model.Synchronization.ServerStatus, which the client parses from RECODE.
        public string Status = "Success";
        readonly List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();

        public Reply Add(string name, object value)
        {
            if (value != null) values.Add(new KeyValuePair<string, object>(name, value));
            return this;
        }

        public byte[] ToBytes()
        {
            var sb = new StringBuilder();
            foreach (var v in values)
            {
                byte[] bytes = v.Value as byte[] ?? Encoding.UTF8.GetBytes(v.Value.ToString());
                sb.AppendFormat("{0}:{1}:{2}\r\n", v.Value is byte[] ? "True" : "False",
                    Convert.ToBase64String(Encoding.ASCII.GetBytes(v.Key)), Convert.ToBase64String(bytes));
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }

    public static class NFProtocol
    {
        static readonly Dictionary<string, Func<Params, Reply>> Operations = new Dictionary<string, Func<Params, Reply>>();
        static readonly object Gate = new object();

        /// <summary>Registers a handler under the operation names the client may send in OPTYPE.</summary>
        public static void On(string names, Func<Params, Reply> handler)
        {
            foreach (string name in names.Split(','))
                Operations[name.Trim()] = handler;
        }

        public static Reply Dispatch(string operation, byte[] body, string host)
        {
            Func<Params, Reply> handler;
            if (!Operations.TryGetValue(operation, out handler))
            {
                Console.WriteLine("OPTYPE {0}: not served", operation);
                return new Reply { Status = "InvalidRequest" }.Add("InvalidUserType", "NotSupportOperation").Add("InvalidRequestType", "NotSupportOperation");
            }
            try
            {
                var p = Params.Parse(body);
                p.Host = host;
                lock (Gate)
                    return handler(p);
            }
            catch (NFError e)
            {
                Console.WriteLine("OPTYPE {0}: {1}", operation, e.Message);
                return new Reply { Status = e.Status }.Add(e.ReasonName, e.Reason);
            }
            catch (Exception e)
            {
                Console.WriteLine("OPTYPE {0}: {1}", operation, e);
                return new Reply { Status = "InternalError" }.Add("Message", e.Message);
            }
        }

        static readonly Dictionary<Type, XmlSerializer> Serializers = new Dictionary<Type, XmlSerializer>();

        static XmlSerializer Serializer(Type type)
        {
            lock (Serializers)
            {
                XmlSerializer s;
                if (!Serializers.TryGetValue(type, out s)) Serializers[type] = s = new XmlSerializer(type);
                return s;
            }
        }

        public static byte[] ToXml(object value, Type type)
        {
            using (var ms = new MemoryStream())
            {
                Serializer(type).Serialize(ms, value);
                return ms.ToArray();
            }
        }

        public static byte[] ToXml<T>(T value)
        {
            return ToXml(value, typeof(T));
        }

        public static object FromXml(byte[] xml, Type type)
        {
            using (var ms = new MemoryStream(xml))
                return Serializer(type).Deserialize(ms);
        }

        public static T FromXml<T>(byte[] xml)
        {
            return (T)FromXml(xml, typeof(T));
        }

        /// <summary>UTF-8 text of serialized XML, without a byte order mark.</summary>
        public static string Text(byte[] xml)
        {
            return Encoding.UTF8.GetString(xml).TrimStart('\uFEFF');
        }
    }
}
