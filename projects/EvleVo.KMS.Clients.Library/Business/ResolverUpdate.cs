/*
 * Keeps a local store of resolver records in step with a server by polling it on a timer.
 * ResolverUpdate runs the polling. Its timer callback fetches batches of resolvers changed after a
 * version timestamp and passes each one to the SaveData delegate. It moves the version forward
 * through SetMaxVersion and raises Change after each batch. ResolverUpdateClient connects those
 * delegates to the data layer before it calls ResolverUpdate.Start. Records arrive as
 * gzip-compressed XML, with text and binary fields carried as Base64 strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net;
using System.Xml.Serialization;
using System.Web;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.IO.Compression;
using System.IO;
using System.Transactions;

namespace EvleVo.KMS.Clients.Business
{
    public delegate void ResoleverChangeHandle();
    public class ResolverUpdateClient
    {
        /// <summary>
        /// Static initializers run once, so both stores are fetched for whichever UserContext user
        /// is current when this class is first used.
        /// </summary>
        private static PhysicalData<Resolvers> resolversDAL = PhysicalData<Resolvers>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<ResolverConfigures> resolversConfigDAL = PhysicalData<ResolverConfigures>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// Delegates are assigned before ResolverUpdate.Start because Start reads GetServerPath at
        /// once, and the callback returns early while SaveData is null. Each call also adds another
        /// Change handler, so calling Start twice makes the handler run twice per batch.
        /// </summary>
        public static void Start()
        {
            ResolverUpdate.Change += new ResoleverChangeHandle(ResolverUpdate_Change);
            ResolverUpdate.GetMaxVersion = delegate()
            {
                return DateTime.Now;
            };
            ResolverUpdate.GetServerPath = delegate()
            {
                return "";
            };

            // A resolver is replaced as a whole. Configuration rows are deleted before the
            // resolver row, then the resolver and one configuration row per parameter are
            // inserted, all inside one TransactionScope.
            ResolverUpdate.SaveData = delegate(ResolverUpdate.ResolverEx resolverEx)
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    resolversConfigDAL.Delete(resolverEx.ResolverID);
                    resolversDAL.Delete(resolverEx.ResolverID);
                    resolversDAL.Insert(new Resolvers()
                    {
                        ResolverID = resolverEx.ResolverID,
                        AssemblyData = resolverEx.AssemblyData,
                        AssemblyName = resolverEx.AssemblyName,
                        ClassType = resolverEx.ClassType,
                        DatabaseAddress = resolverEx.DatabaseAddress,
                        DatabaseName = resolverEx.ResolverName,
                        DatabaseRemark = resolverEx.DatabaseRemark,
                        IsLogin = resolverEx.IsLogin,
                        IsSupportBibRenew = resolverEx.IsSupportBibRenew,
                        IsSupportFullFileDownload = resolverEx.IsSupportFullFileDownload,
                        IsSupportIEPlugins = resolverEx.IsSupportIEPlugins,
                        IsSupportIPApprove = resolverEx.IsSupportIPApprove,
                        IsSupportUserApprove = resolverEx.IsSupportUserApprove,
                        ResolverName = resolverEx.ResolverName,
                        UpdateTime = resolverEx.UpdateTime,
                    });
                    // Keys and values are copied as already-decoded text. An empty parameter list
                    // writes no configuration rows.
                    foreach (var vResoleverParameter in resolverEx.Parameters)
                    {
                        resolversConfigDAL.Insert(new ResolverConfigures()
                        {
                            ResolverID = resolverEx.ResolverID,
                            Key = vResoleverParameter.Key,
                            Value = vResoleverParameter.Value,
                        });
                    }
                    // If an exception skips Complete, disposing the scope rolls the transaction
                    // back rather than committing a half-written resolver.
                    scope.Complete();
                }
            };

            ResolverUpdate.SetMaxVersion = delegate(DateTime version)
            {

            };

            ResolverUpdate.Start();
        }

        public static void Stop()
        {
            ResolverUpdate.Stop();
        }

        static private void ResolverUpdate_Change()
        {

        }
    }
    /// <summary>
    /// All state here is static, so the timer, hooks and base path are shared by every caller in
    /// the process.
    /// </summary>
    public class ResolverUpdate
    {
        public static event ResoleverChangeHandle Change;

        /// <summary>
        /// Hooks set by the host. GetMaxVersion and GetServerPath are optional, SaveData must be
        /// set for a poll to do anything, and SetMaxVersion is called whenever a newer UpdateTime
        /// is seen.
        /// </summary>
        public static GetMaxVersionHandle GetMaxVersion;
        public static SetMaxVersionHandle SetMaxVersion;
        public static SaveDataHandle SaveData;
        public static GetServerPathHandle GetServerPath;
        private static XmlSerializer serializer = new XmlSerializer(typeof(List<ResolverEx>));
        private static WebClient client = new WebClient();

        private static string BasePath = "";
        /// <summary>
        /// The single-argument Timer constructor sets no due time, so the timer does not fire until
        /// Start schedules it.
        /// </summary>
        private static Timer autoResolverUpdate = new Timer(new TimerCallback(ResolverUpdates));
        public static void Start()
        {
            if (GetServerPath != null)
            {
                BasePath = GetServerPath();
            }
            // The first tick comes after 10,000 ms, then one every 600,000 ms (ten minutes).
            autoResolverUpdate.Change(10000, 1000 * 60 * 10);

        }
        public static void Stop()
        {
            // -1 is Timeout.Infinite for both due time and period. This disables the timer without
            // disposing it, so Start can schedule it again.
            autoResolverUpdate.Change(-1, -1);
        }

        /// <summary>
        /// The timer is stopped first so a slow poll cannot overlap the next tick. The finally
        /// block restarts it and reads GetServerPath again, even when a step throws or SaveData is
        /// missing.
        /// </summary>
        static private void ResolverUpdates(object tager)
        {
            try
            {
                ResolverUpdate.Stop();
                DateTime Version;
                int maxCount;
                List<ResolverEx> resolvers;
                // Batches of five are requested until a batch comes back short. With 12 newer
                // records on the server, requests return 5, 5 and 2. With exactly 10, a third
                // request returns 0 and ends the loop.
                do
                {
                    if (SaveData == null) return;
                    // Version is reset on every pass. Each request therefore starts from whatever
                    // GetMaxVersion returns at that moment, or from 1900-01-01 when the delegate
                    // is not set.
                    Version = DateTime.Parse("1900/1/1");
                    maxCount = 5;
                    if (GetMaxVersion != null)
                    {
                        Version = GetMaxVersion();
                    }
                    resolvers = GetChangeResolver(Version, maxCount);
                    foreach (ResolverEx res in resolvers)
                    {
                        SaveData(res);
                        // Version only moves forward. SetMaxVersion is called once for each record
                        // that raises it, not once per batch.
                        if (res.UpdateTime > Version)
                        {
                            Version = res.UpdateTime;
                            SetMaxVersion(Version);
                        }
                    }
                    // Change is raised after every batch, including an empty one.
                    if (Change != null)
                    {
                        Change();
                    }
                } while (resolvers.Count >= maxCount);
            }
            finally
            {
                ResolverUpdate.Start();
            }
        }
        /// <summary>
        /// The URL is BasePath followed by a query string that holds Version, formatted with
        /// DateTime.ToString under the current culture and URL-encoded, and the batch size. A
        /// response without a Count header counts as no changes. Any exception, such as a network,
        /// gzip or XML error, also yields an empty list, which ends the caller's loop.
        /// </summary>
        static private List<ResolverEx> GetChangeResolver(DateTime Version, int maxCount)
        {
            try
            {
                HttpWebRequest http = WebRequest.Create(BasePath + string.Format("?Version={0}&MaxCount={1}", HttpUtility.UrlEncode(Version.ToString()), maxCount.ToString())) as HttpWebRequest;
                if (http == null) return new List<ResolverEx>();
                using (HttpWebResponse response = http.GetResponse() as HttpWebResponse)
                {
                    // Only the presence of the Count header is checked. Its value is never parsed.
                    string count = response.Headers["Count"];
                    if (!string.IsNullOrEmpty(count))
                    {
                        // The body is treated as gzip data. It is read fully into memory in 8 KB
                        // chunks before the XML is deserialized.
                        using (GZipStream gzip = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress))
                        {
                            using (MemoryStream buffer = new MemoryStream())
                            {
                                int datalen = 0;
                                byte[] data = new byte[8 * 1024];
                                do
                                {
                                    datalen = gzip.Read(data, 0, data.Length);
                                    if (datalen > 0)
                                    {
                                        buffer.Write(data, 0, datalen);
                                    }
                                }
                                while (datalen > 0);
                                // The MemoryStream must be rewound after writing, or the
                                // serializer would start reading at the end of the data.
                                buffer.Position = 0;
                                object deserialized = serializer.Deserialize(buffer);
                                return deserialized as List<ResolverEx>;
                            }
                        }
                    }
                    else
                    {
                        return new List<ResolverEx>();
                    }
                }
            }
            catch
            {
                return new List<ResolverEx>();
            }
        }

        /// <summary>
        /// The XML shape of one resolver. ID, UpdateTime and the flags are serialized directly.
        /// Each field marked XmlIgnore travels through its CData property as Base64, so any text or
        /// bytes fit safely inside an XML element.
        /// </summary>
        [Serializable]
        public class ResolverEx
        {
            public Guid ResolverID;

            [XmlIgnore]
            public string ResolverName;
            [XmlIgnore]
            public string AssemblyName;
            [XmlIgnore]
            public string ClassType;
            [XmlIgnore]
            public byte[] AssemblyData;
            public DateTime UpdateTime;
            [XmlIgnore]
            public string DatabaseAddress;
            [XmlIgnore]
            public string DatabaseRemark;
            public bool IsLogin;
            public bool IsSupportUserApprove;
            public bool IsSupportIPApprove;
            public bool IsSupportIEPlugins;
            public bool IsSupportBibRenew;
            public bool IsSupportFullFileDownload;
            [XmlIgnore]
            public byte[] ICon;

            public ResoleverParameters Parameters;

            /// <summary>
            /// The getter turns null into an empty string and the setter turns an empty string back
            /// into null, so both null and "" arrive as null. For example, "ab" becomes UTF-8 bytes
            /// 0x61 0x62, which encode as "YWI=".
            /// </summary>
            public string CDataResolverName
            {
                get
                {
                    if (ResolverName == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(ResolverName));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) ResolverName = null;
                    else ResolverName = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
            public string CDataAssemblyName
            {
                get
                {
                    if (AssemblyName == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(AssemblyName));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) AssemblyName = null;
                    else AssemblyName = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
            public string CDataClassType
            {
                get
                {
                    if (ClassType == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(ClassType));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) ClassType = null;
                    else ClassType = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
            /// <summary>
            /// Byte arrays are Base64-encoded directly, without a text-encoding step. An empty
            /// array encodes to "", which the setter turns into null.
            /// </summary>
            public string CDataAssemblyData
            {
                get
                {
                    if (AssemblyData == null) return string.Empty;
                    return Convert.ToBase64String(AssemblyData);
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) AssemblyData = null;
                    else AssemblyData = Convert.FromBase64String(value);
                }
            }
            public string CDataDatabaseAddress
            {
                get
                {
                    if (DatabaseAddress == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(DatabaseAddress));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) DatabaseAddress = null;
                    else DatabaseAddress = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
            public string CDataDatabaseRemark
            {
                get
                {
                    if (DatabaseRemark == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(DatabaseRemark));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) DatabaseRemark = null;
                    else DatabaseRemark = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
            public string CDataICon
            {
                get
                {
                    if (ICon == null) return string.Empty;
                    return Convert.ToBase64String(ICon);
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) ICon = null;
                    else ICon = Convert.FromBase64String(value);
                }
            }
        }

        /// <summary>
        /// A named list subclass, so the parameter collection serializes as its own element type.
        /// </summary>
        [Serializable]
        public class ResoleverParameters : List<ResoleverParameter>
        {
        }

        /// <summary>
        /// One key/value pair for a resolver. Both parts use the same Base64 scheme as ResolverEx,
        /// with null and empty both read back as null.
        /// </summary>
        [Serializable]
        public class ResoleverParameter
        {
            [XmlIgnore]
            public string Key;
            [XmlIgnore]
            public string Value;

            /// <summary>
            /// For example, a key "k" becomes UTF-8 byte 0x6B, which encodes as "aw==".
            /// </summary>
            public string CDataKey
            {
                get
                {
                    if (Key == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(Key));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) Key = null;
                    else Key = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
            public string CDataValue
            {
                get
                {
                    if (Value == null) return string.Empty;
                    return Convert.ToBase64String(Encoding.UTF8.GetBytes(Value));
                }
                set
                {
                    if (string.IsNullOrEmpty(value)) Value = null;
                    else Value = Encoding.UTF8.GetString(Convert.FromBase64String(value));
                }
            }
        }
    }
}
