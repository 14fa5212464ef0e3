/*
 * Seeds the local store from an XML file of initial data under the install path. The file's
 * fields, journal names, online databases and field-to-database links are read into one
 * InitialData instance and written through business and data-access objects. Both public entry
 * points load the file, fetch a fixed load-information record, and create all fields inside one
 * transaction on every run. Journal names and online databases are created only while that
 * record's IsLoad flag is false; the flag is then set and saved, so later runs skip them. Online
 * databases take their login and search settings from matching resolvers, and resolvers past a
 * cutoff date that match no database get new database entries of their own.
 */
using System;
using System.IO;
using System.Transactions;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System.Collections.Generic;
using OnlineDatabase = EvleVo.KMS.Clients.Model.OnlineDatabase;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Serves both as the XML shape of the initial data file, mapped by the attributes below, and
    /// as the host of the static import routines.
    /// </summary>
    [Serializable]
    [XmlRoot("initialData")]
    public class InitialData
    {
        /// <summary>
        /// Business objects are created once per process and shared by all calls.
        /// </summary>
        private static JournalNameBLL journalNameBll = new JournalNameBLL();
        private static OnlineDatabaseBLL onlineDatabaseBll = new OnlineDatabaseBLL();
        private static FieldBLL fieldBll = new FieldBLL();
        /// <summary>
        /// Resolved on each access from the current user's id, so the data-access instance follows
        /// whichever user context is current when it is used; a current user context must exist.
        /// </summary>
        private static PhysicalData<LoadInformation> loadInformationDAL { get { return PhysicalData<LoadInformation>.GetInstance(UserContext.Current.UserId); } }
        private static RelationshipData<FieldXOnlineDatabase> fieldXOnlineDatabaseDAL { get { return RelationshipData<FieldXOnlineDatabase>.GetInstance(UserContext.Current.UserId); } }
        /// <summary>
        /// Shared static state holding the record loaded by the last export call; both public entry
        /// points overwrite it before use.
        /// </summary>
        private static LoadInformation loadInformation = null;
        [XmlArray("journalNames")]
        [XmlArrayItem("journalName")]
        public JournalName[] JournalNames { get; set; }

        [XmlArray("onlineDatabases")]
        [XmlArrayItem("OnlineDatabase")]
        public OnlineDatabase[] OnlineDatabases { get; set; }

        [XmlArray("fields")]
        [XmlArrayItem("field")]
        public Ixririo.EvleVo.Model.Field[] Fields { get; set; }

        [XmlArray("fieldXOnlineDatabases")]
        [XmlArrayItem("fieldXOnlineDatabase")]
        public FieldXOnlineDatabase[] FieldXOnlineDatabases { get; set; }

        /// <summary>
        /// Exceptions propagate to the caller. If any step throws, the scope is disposed without
        /// Complete and every insert made inside it rolls back.
        /// </summary>
        public static void ExportDatabase()
        {
            InitialData iniData = GetInitiaData();
            loadInformation = loadInformationDAL.SelectItemByItemId(new Guid("EECFAF91-5D29-45d7-ABEC-578E252B781C"));
            // The two-hour timeout covers the whole import. The helpers open their own scopes with
            // Required, so they join this transaction and commit only when it does.
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(2, 0, 0)))
            {
                FieldExport(iniData.Fields);
                if (!loadInformation.IsLoad)
                {
                    JournalNameExport(iniData.JournalNames);
                    OnlineDatabaseExport(iniData.OnlineDatabases, iniData.FieldXOnlineDatabases);
                    loadInformation.IsLoad = true;
                    Setting.IsLoadSystemData = true;
                    // Update runs inside the transaction, so the stored flag stays false if
                    // anything before Complete fails.
                    loadInformationDAL.Update(loadInformation);
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Follows the same flow as ExportDatabase with two differences. Any exception is written
        /// to the event log instead of propagating. Once IsLoad is already true, the link rows from
        /// the file are added directly.
        /// </summary>
        public static void ExportDatabaseUser()
        {
            try
            {
                InitialData iniData = GetInitiaData();
                loadInformation = loadInformationDAL.SelectItemByItemId(new Guid("EECFAF91-5D29-45d7-ABEC-578E252B781C"));
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(2, 0, 0)))
                {
                    FieldExport(iniData.Fields);
                    if (!loadInformation.IsLoad)
                    {
                        JournalNameExport(iniData.JournalNames);
                        OnlineDatabaseExport(iniData.OnlineDatabases, iniData.FieldXOnlineDatabases);
                        loadInformation.IsLoad = true;
                        Setting.IsLoadSystemData = true;
                        loadInformationDAL.Update(loadInformation);
                    }
                    else
                    {
                        // On later runs only the link rows are added again; journal names and
                        // databases are not recreated.
                        OnlineDatabaseExport(iniData.FieldXOnlineDatabases);
                    }
                    ts.Complete();
                }
            }
            catch (Exception error)
            {
                EventLogProcess.Write(error);
            }

        }

        /// <summary>
        /// Reads Data\InitialData.xml under the install path and deserializes the whole file. A
        /// missing file or malformed XML throws, which ExportDatabase passes on and
        /// ExportDatabaseUser logs.
        /// </summary>
        private static InitialData GetInitiaData()
        {
            using (FileStream fs = File.OpenRead(Path.Combine(Configuration.Configuration.InstallPath, @"Data\InitialData.xml")))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(InitialData));
                return (InitialData)serializer.Deserialize(fs);
            }
        }

        /// <summary>
        /// Sets IsSelf to false on each journal name before adding it, so every imported name is
        /// stored that way. A null array throws when the loop starts.
        /// </summary>
        private static void JournalNameExport(JournalName[] journalNames)
        {
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, TimeSpan.Zero))
            {
                foreach (JournalName item in journalNames)
                {
                    item.IsSelf = false;
                    journalNameBll.AddJournalName(item);
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Creates each field in file order, inside a scope that joins the caller's transaction.
        /// </summary>
        private static void FieldExport(Ixririo.EvleVo.Model.Field[] fields)
        {
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, TimeSpan.Zero))
            {
                foreach (Ixririo.EvleVo.Model.Field item in fields)
                {
                    fieldBll.Create(item);
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// For each database in the file, collects its fields by scanning every link for a matching
        /// OnlineDatabaseId. It copies settings from the first resolver whose UpdateTime is on or
        /// after a fixed cutoff and whose name matches case-insensitively, then creates the
        /// database with CreateSystem. A second pass turns unmatched resolvers past the cutoff into
        /// databases of their own.
        /// </summary>
        private static void OnlineDatabaseExport(OnlineDatabase[] onlineDatabases, FieldXOnlineDatabase[] fieldXOnlineDatabases)
        {
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(1, 0, 0)))
            {
                int totalCount = 0;
                // totalCount counts every resolver returned, including those before the cutoff.
                List<Resolvers> resolversList = ResolversBLL.GetResolversByDocument();
                totalCount = resolversList.Count;

                // Holds the names of resolvers matched to a file database, so the second pass can
                // find the unmatched ones.
                Dictionary<string, Resolvers> resolversDict = new Dictionary<string, Resolvers>();
                foreach (OnlineDatabase item in onlineDatabases)
                {
                    List<Ixririo.EvleVo.Model.Field> fields = new List<Ixririo.EvleVo.Model.Field>();
                    foreach (FieldXOnlineDatabase link in fieldXOnlineDatabases)
                    {
                        if (link.OnlineDatabaseId == item.OnlineDatabaseId)
                        {
                            // Each matching link costs one GetField lookup, and the full link
                            // array is scanned once per database.
                            fields.Add(fieldBll.GetField(link.FieldId));
                        }
                    }
                    foreach (Resolvers resolver in resolversList)
                    {
                        if (resolver.UpdateTime.CompareTo(DateTime.Parse("2013-01-01")) >= 0 && item.Name.ToLower() == resolver.ResolverName.ToLower())
                        {
                            if (!resolversDict.ContainsKey(resolver.ResolverName))
                                resolversDict.Add(resolver.ResolverName, resolver);

                            // IsFullTextLogin is -1 when full-file download is unsupported, and 0
                            // when it is supported but IsLogin is false. Otherwise it is 3 for
                            // user plus IP approval, 1 for user only, 2 for IP only, and stays -1
                            // if neither. Example: download supported, IsLogin true, IP approval
                            // only gives 2.
                            int intValue = -1;
                            if (resolver.IsSupportFullFileDownload)
                            {
                                int isfulllogin = resolver.IsLogin ? 1 : 0;

                                if (isfulllogin == 0) { intValue = 0; }
                                else
                                {
                                    if (resolver.IsSupportUserApprove && resolver.IsSupportIPApprove) { intValue = 3; }
                                    else if (resolver.IsSupportUserApprove) { intValue = 1; }
                                    else if (resolver.IsSupportIPApprove) { intValue = 2; }
                                }
                            }
                            item.IsFullTextLogin = intValue;

                            // IsSearchLogin uses the same scale, gated on bib renew support or
                            // HoldIntData of 1, and an IsAutoBibLogin of 0 gives 0.
                            intValue = -1;
                            if (resolver.IsSupportBibRenew || resolver.HoldIntData == 1)
                            {
                                if (resolver.IsAutoBibLogin == 0) { intValue = 0; }
                                else
                                {
                                    if (resolver.IsSupportUserApprove && resolver.IsSupportIPApprove) { intValue = 3; }
                                    else if (resolver.IsSupportUserApprove) { intValue = 1; }
                                    else if (resolver.IsSupportIPApprove) { intValue = 2; }
                                }
                            }
                            item.ResolversId = resolver.ResolverID;
                            item.IsSearchLogin = intValue;
                            item.IsAlert = resolver.HoldIntData;
                            item.MoreSearch = resolver.MoreSearch;
                            item.SimpleSearch = resolver.SimpleSearch;
                            // Stops at the first matching resolver; a database with no match keeps
                            // the values read from the file.
                            break;
                        }
                    }
                    item.IsSelf = false;
                    onlineDatabaseBll.CreateSystem(item, fields);
                }
                // The second pass runs only when the match count differs from the total. Resolvers
                // are filtered again by the cutoff and by absence from the dictionary.
                if (totalCount != resolversDict.Count)
                {
                    List<Resolvers> missResolvers = new List<Resolvers>();
                    foreach (Resolvers resolver in resolversList)
                    {
                        if (resolver.UpdateTime.CompareTo(DateTime.Parse("2013-01-01")) >= 0 && !resolversDict.ContainsKey(resolver.ResolverName))
                        {
                            missResolvers.Add(resolver);
                        }
                    }

                    // Each unmatched resolver becomes a new database with a fresh id and an empty
                    // description. Its name and website come from the resolver, and the login
                    // codes follow the rules above. It is created with Create and gets no fields.
                    foreach (Resolvers resolver in missResolvers)
                    {
                        OnlineDatabase item = new OnlineDatabase();
                        item.Name = resolver.ResolverName;
                        int intValue = -1;
                        int isfulllogin = resolver.IsLogin ? 1 : 0;
                        if (resolver.IsSupportFullFileDownload)
                        {
                            if (isfulllogin == 0) { intValue = 0; }
                            else if (isfulllogin == 1)
                            {
                                if (resolver.IsSupportUserApprove && resolver.IsSupportIPApprove) { intValue = 3; }
                                else if (resolver.IsSupportUserApprove) { intValue = 1; }
                                else if (resolver.IsSupportIPApprove) { intValue = 2; }
                            }
                        }
                        item.ResolversId = resolver.ResolverID;
                        item.IsFullTextLogin = intValue;
                        item.IsAlert = resolver.HoldIntData;
                        int isbiblogin = resolver.IsAutoBibLogin;
                        intValue = -1;
                        if (resolver.IsSupportBibRenew || resolver.HoldIntData == 1)
                        {
                            if (isbiblogin == 0) { intValue = 0; }
                            else
                            {
                                if (resolver.IsSupportUserApprove && resolver.IsSupportIPApprove) { intValue = 3; }
                                else if (resolver.IsSupportUserApprove) { intValue = 1; }
                                else if (resolver.IsSupportIPApprove) { intValue = 2; }
                            }
                        }
                        item.IsSearchLogin = intValue;
                        item.OnlineDatabaseId = Guid.NewGuid();
                        item.Website = resolver.DatabaseAddress;
                        item.IsSelf = false;
                        item.Description = "";
                        item.MoreSearch = resolver.MoreSearch;
                        item.SimpleSearch = resolver.SimpleSearch;
                        onlineDatabaseBll.Create(item);
                    }
                }

                ts.Complete();
            }
        }

        /// <summary>
        /// Adds each link row straight through the current user's data-access object, with no scope
        /// of its own. From ExportDatabaseUser it runs inside that method's transaction.
        /// </summary>
        private static void OnlineDatabaseExport(FieldXOnlineDatabase[] fieldXOnlineDatabases)
        {
            foreach (FieldXOnlineDatabase link in fieldXOnlineDatabases)
            {
                fieldXOnlineDatabaseDAL.Add(link);
            }
        }
    }
}
