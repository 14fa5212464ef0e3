/*
 * Downloads gzip-compressed journal-name and online-database update XML on a background thread,
 * merges each record into the local store, writes the new versions to the registry, and raises
 * IEAddinUpdateComplete with a Chinese summary. IEAddinUpdate starts a thread that runs Process.
 * Process waits 30 seconds, fetches both feeds and passes the decompressed bytes to
 * UpdateJournalName and UpdateOnlineDatabase. Each of those returns how many records it applied,
 * the first record's name and the feed's version. Process uses these values for the registry and
 * the message. The two BLL instances are static and shared by every run.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using EvleVo.KMS.Clients.Business;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Model;
using HtmlSearch;
using Ixririo.EvleVo.Tool;

namespace EvleVo.KMS.Clients.Business
{
    using HttpClient = HtmlSearch.HttpClient;
/// <summary>
/// Carries the summary message built by Process to IEAddinUpdateComplete subscribers; the event is
/// raised only with a non-empty message.
/// </summary>
public class IEAddinUpdateCompleteEventArgs : EventArgs
{
    private string updateResult = string.Empty;
    public string UpdateResult
    {
        get { return updateResult; }
    }

    public IEAddinUpdateCompleteEventArgs(string args)
    {
        this.updateResult = args;
    }
}


//ie插件更新后的相关操作类
public class AddinUpdate
{
    /// <summary>
    /// Shared by every update run and created once, when the type is first used.
    /// </summary>
    private static JournalNameBLL journalNameBll = new JournalNameBLL();
    private static OnlineDatabaseBLL onlineDatabaseBll = new OnlineDatabaseBLL();

    public delegate void IEAddinUpdateCompleteHandle(IEAddinUpdateCompleteEventArgs args);
    public static event IEAddinUpdateCompleteHandle IEAddinUpdateComplete;

    /// <summary>
    /// Called from the worker thread started by IEAddinUpdate, so handlers run on that thread and
    /// not on the UI thread; a form that touches its controls must marshal the call.
    /// </summary>
    private static void onIEAddinUpdateComplete(IEAddinUpdateCompleteEventArgs args)
    {
        if (IEAddinUpdateComplete != null)
        {
            IEAddinUpdateComplete(args);
        }
    }
  
    /// <summary>
    /// Runs once per IEAddinUpdate call. Any exception inside the try ends the run silently with no
    /// event, and every later step is skipped. This covers a failed download, a gzip error, a
    /// failure in UpdateJournalName and a registry error.
    /// </summary>
    private static void Process()
    { 
       // Delays the first request by 30 seconds after the thread starts.
       System.Threading.Thread.Sleep(30000); 
       string returnMsg = string.Empty;
       // The version currently held in configuration is substituted into each service URI format
       // string.
       string journalNameXmlUri = string.Format(Configuration.Application.ServiceUris.JournalNameUpdate, Configuration.Configuration.JournalNameVersion);
       string onlineDatabaseXmlUri =string.Format(Configuration.Application.ServiceUris.OnlineDatabaseUpdate, Configuration.Configuration.OnlineDatabaseVersion);

      int JournalNameCount = 0;
      string strJournalName1 = string.Empty;
      string strJournalVersion = string.Empty;

      int OnlineDatabaseCount = 0;
      string strOnlineDatabase1 = string.Empty;
      string strOnlineVersion = string.Empty;
     

      HttpClient httpClient;
      byte[] rtnbyte;
      byte[] btUncompress;
      RegistryKey regKeyNF;
        try
        {
           // 获取期刊名称的更新、获取在线数据库的更新文件(.xml)
            httpClient = new HttpClient(new Uri(journalNameXmlUri),0);
            rtnbyte = httpClient.GetBytes();
            // An empty decompressed result skips that feed: its count stays zero and its version
            // stays empty, so its registry value is not written.
            btUncompress = Ixririo.EvleVo.Tool.DataCompress.GzipDecompress(rtnbyte);

            if (btUncompress.Length > 0)
            {
                // A throw from this call goes straight to the catch below, so the online-database
                // feed is never fetched in that run.
                JournalNameCount = UpdateJournalName(btUncompress, out strJournalName1, out strJournalVersion);
            }

            httpClient = new HttpClient(new Uri(onlineDatabaseXmlUri),0);
            rtnbyte = httpClient.GetBytes();
            btUncompress = Ixririo.EvleVo.Tool.DataCompress.GzipDecompress(rtnbyte);

            if (btUncompress.Length > 0)
            {
                // UpdateOnlineDatabase catches its own errors and returns an empty version on
                // failure. A bad feed therefore does not stop the registry step, but
                // OnlineDatabaseVersion is not written.
                OnlineDatabaseCount = UpdateOnlineDatabase(btUncompress, out strOnlineDatabase1, out strOnlineVersion);
            }

            // 修改注册表
            regKeyNF = Registry.LocalMachine.OpenSubKey(@"Software\EvleVo\KMS", true);

            if (regKeyNF != null)
            {
                if (!string.IsNullOrEmpty(strJournalVersion))
                {
                    regKeyNF.SetValue("JournalNameVersion", strJournalVersion);
                }

                if (!string.IsNullOrEmpty(strOnlineVersion))
                {
                    regKeyNF.SetValue("OnlineDatabaseVersion", strOnlineVersion);
                }
            }
     }
     catch
     {
        return;
     }     

        // 如果更新了获取在线数据库
        string msgformat1 = "更新了{0}{1}{2}个在线数据。";

        // 如果更新了期刊名称
        string msgformat = "更新了{0}{1}{2}条期刊信息，";
        // The journal part ends with a full-width comma and the database part with a full-width
        // period; with more than one record, 等 follows the first name. E.g. 3 journals starting
        // with A give 更新了A等3条期刊信息，; 1 database B gives 更新了B1个在线数据。
        if (JournalNameCount > 0)
        {
            if (JournalNameCount > 1)
            {
                returnMsg += string.Format(msgformat, strJournalName1, "等", JournalNameCount);
            }
            else
            {
                returnMsg += string.Format(msgformat, strJournalName1, "", JournalNameCount);
            }
        }

        
        if (OnlineDatabaseCount > 0)
        {
            if (OnlineDatabaseCount > 1)
            {
                returnMsg += string.Format(msgformat1, strOnlineDatabase1, "等", OnlineDatabaseCount);
            }
            else
            {
                returnMsg += string.Format(msgformat1, strOnlineDatabase1, "", OnlineDatabaseCount);
            }
        }

        if (!string.IsNullOrEmpty(returnMsg))
        { 
          // The message ends with a comma only when the database part was not added, and this swap
          // makes it end with a full stop.
          if (returnMsg.EndsWith("，"))
          {
              returnMsg = returnMsg.Replace('，', '。');
          }
         
          // 提供更新返回相关信息
          onIEAddinUpdateComplete(new IEAddinUpdateCompleteEventArgs(returnMsg));

        }

    
    
    }

    // 更新在线数据
    /// <summary>
    /// 更新在线数据库
    /// </summary>
    /// <param name="updateBytes"></param>
    /// <param name="OnlineDatabase1"></param>
    /// <param name="onlineDateVersion"></param>
    /// <returns></returns>
    private static int UpdateOnlineDatabase(byte[] updateBytes, out string OnlineDatabase1, out string onlineDateVersion)
    {
        // Returns how many OnlineDatabase items were created or updated. On any exception it
        // returns the count reached so far, with an empty version and an empty first name, because
        // OnlineDatabase1 is assigned only after the loop.
        int rtnUpdateCount = 0;
        OnlineDatabase1 = string.Empty;
        onlineDateVersion = string.Empty;
        try
        {
           
            
            string OnlineDatabase1Name = string.Empty;


            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities referenced
            // by the downloaded XML.
            xmlDoc.XmlResolver = null;
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(updateBytes, 0, updateBytes.Length);
                stream.Position = 0;
                xmlDoc.Load(stream);
            }

            XmlNode xnUserList = xmlDoc.DocumentElement;
            // The version is the inner text of the last child of the root's first child.
            onlineDateVersion = xnUserList.ChildNodes[0].LastChild.InnerText;


            XmlNodeList nodeList = xmlDoc.DocumentElement.ChildNodes;

            string onlineDatabaseElementValue = string.Empty;


            string resultOrigin = string.Empty;
            // Each record's payload is an XML fragment. It is spliced into this
            // initialData/onlineDatabases shell, after the empty sibling lists, so XmlSerializer
            // can read the whole as an InitialData.
            string xmlHeader = @"<?xml version=""1.0"" ?><initialData xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><onlineDatabases><fieldXOnlineDatabases></fieldXOnlineDatabases><fields></fields><journalNames></journalNames>";
            string xmlFooter = @"</onlineDatabases></initialData>";

            Model.OnlineDatabase localOnline = null;
            bool isFirstDatabase = false;

            // Every child of the root is read as a record whose third child holds Base64-encoded
            // UTF-8 XML; a missing child or invalid Base64 throws and ends the whole update in the
            // catch.
            foreach (XmlNode node in nodeList)
            {
                 onlineDatabaseElementValue = node.ChildNodes[2].InnerText;

                byte[] onlineDatabaseBytes = Convert.FromBase64String(onlineDatabaseElementValue);

                resultOrigin = xmlHeader +  System.Text.Encoding.UTF8.GetString(onlineDatabaseBytes)  + xmlFooter;
                byte[] resultOriginBytes = System.Text.Encoding.UTF8.GetBytes(resultOrigin);


                // 转换数据格式
                InitialData xmlData = null;

                using (MemoryStream stream = new MemoryStream())
                {
                    stream.Write(resultOriginBytes, 0, resultOriginBytes.Length);
                    stream.Position = 0;
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(InitialData));
                    xmlData = (InitialData)xmlSerializer.Deserialize(stream);
                }


                OnlineDatabase[] onlineDatabaseItems = xmlData.OnlineDatabases;
                
                // Keeps only the name of the first database of the first record, which Process
                // uses in its summary; an empty OnlineDatabases array throws here.
                if (!isFirstDatabase)
                {
                    OnlineDatabase1Name = xmlData.OnlineDatabases[0].Name;
                    isFirstDatabase = true;
                }


                foreach (OnlineDatabase onlineDatabase in onlineDatabaseItems)
                {
               
                    // Matched on NFOnlineDatabaseId. An existing row keeps its local
                    // OnlineDatabaseId and gets a shortened name. A new row gets a fresh Guid and
                    // keeps the server's name unchanged.
                    localOnline = onlineDatabaseBll.GetOnlineDatabase(onlineDatabase.NFOnlineDatabaseId);
                    if (localOnline != null)
                    {
                        onlineDatabase.OnlineDatabaseId = localOnline.OnlineDatabaseId;
                        onlineDatabase.Name = DatabaseNameProcess(onlineDatabase.Name);
                        onlineDatabaseBll.Update(onlineDatabase);
                    }
                    else
                    {
                        onlineDatabase.OnlineDatabaseId = Guid.NewGuid();
                        onlineDatabaseBll.Create(onlineDatabase);
                    }

                    // Counts updates and inserts alike.
                    rtnUpdateCount++;
                }

               
            }

            OnlineDatabase1 = OnlineDatabase1Name;

        }
        catch
        {
            onlineDateVersion = string.Empty;
        }


        return rtnUpdateCount;
    }

    /// <summary>
    /// Maps server database names to short display names, checked in order. E.g. 万方数据库(旧版) gives 万方
    /// - 旧版, plain 万方数据库 gives 万方, a name starting 知网 - 新版 gives 知网, IEEE Xplore gives IEEE, and
    /// any other name is returned unchanged. A null name throws.
    /// </summary>
    private static string DatabaseNameProcess(string name)
    {  
        if (name.StartsWith("万方数据库"))
        {
            if (name.Contains("旧版"))
                return "万方 - 旧版";
            else 
                return "万方";
        }

        if (name.StartsWith("知网 - 新版"))
            return "知网";

        if (name.StartsWith("IEEE"))
            return "IEEE";
        
        return name;
    
    }

    /// <summary>
    /// 更新期刊名称
    /// </summary>
    /// <param name="updateBytes"></param>
    /// <param name="JournalName1"></param>
    /// <param name="journalNameVersion"></param>
    /// <returns></returns>
    private static int UpdateJournalName(byte[] updateBytes, out string JournalName1,out string journalNameVersion)
    {
        // Unlike UpdateOnlineDatabase, this method has no try/catch, so any XML, Guid or DateTime
        // parse failure propagates to Process.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        using (MemoryStream stream = new MemoryStream())
        {
            stream.Write(updateBytes, 0, updateBytes.Length);
            stream.Position = 0;
            xmlDoc.Load(stream);
        }

        XmlNodeList nodeList = xmlDoc.DocumentElement.ChildNodes;

        XmlElement xeServerVersion = (XmlElement)xmlDoc.DocumentElement.LastChild;
        // The version comes from the first LastUpdate element under the root's last child. It is
        // assigned before the loop, but a throw in the loop still makes Process skip the registry
        // write.
        journalNameVersion = xeServerVersion.GetElementsByTagName("LastUpdate")[0].InnerText;

        string tag = string.Empty;
        JournalName updateResult = null;
        int count = 0;

        // Each child is read by position: 0 server journal Guid, 1 FullName, 2 ForeignName, 3
        // APAName, 4 ISO4Name, 5 SCIName, 6 DateCreated, 7 LastUpdate, 8 PubMedName. The dates go
        // through DateTime.Parse with the current culture.
        foreach (XmlNode node in nodeList)
        {
           
            tag = node.ChildNodes[0].InnerText;

            // 通过NFJournalID判断，是否数据库有此期刊
            updateResult = journalNameBll.GetJournalNameByNFID(new Guid(tag));
            // An existing journal keeps its local JournalId and IsSelf and only has the server
            // fields overwritten; a new one gets a fresh JournalId, the server Guid as NFJournalId
            // and IsSelf false.
            if (updateResult != null)
            {
                updateResult.FullName = node.ChildNodes[1].InnerText;
                updateResult.ForeignName = node.ChildNodes[2].InnerText;
                updateResult.APAName = node.ChildNodes[3].InnerText;
                updateResult.ISO4Name = node.ChildNodes[4].InnerText;
                updateResult.SCIName = node.ChildNodes[5].InnerText;
                updateResult.DateCreated = DateTime.Parse(node.ChildNodes[6].InnerText);
                updateResult.LastUpdate = DateTime.Parse(node.ChildNodes[7].InnerText);
                updateResult.PubMedName = node.ChildNodes[8].InnerText;
     


                journalNameBll.UpdateJournalNameOnly(updateResult);
            }
            else
            {
                updateResult = new JournalName();
                updateResult.JournalId = Guid.NewGuid();
                updateResult.NFJournalId = new Guid(tag);
                updateResult.FullName = node.ChildNodes[1].InnerText;
                updateResult.ForeignName = node.ChildNodes[2].InnerText;
                updateResult.APAName = node.ChildNodes[3].InnerText;
                updateResult.ISO4Name = node.ChildNodes[4].InnerText;
                updateResult.SCIName = node.ChildNodes[5].InnerText;
                updateResult.IsSelf = false;
                updateResult.DateCreated = DateTime.Parse(node.ChildNodes[6].InnerText);
                updateResult.LastUpdate = DateTime.Parse(node.ChildNodes[7].InnerText);
                updateResult.PubMedName = node.ChildNodes[8].InnerText;

                journalNameBll.InsertJournalName(updateResult);
            }

            count++;
        }

        // The summary name is the FullName of the root's first child; a root with no children
        // throws here.
        JournalName1 = nodeList[0].ChildNodes[1].InnerText;

        return count;
    }

    /// <summary>
    /// 进行IE插件更新
    /// </summary>
    public static void IEAddinUpdate()
    {
        // A background thread does not keep the process alive at exit; this call returns at once,
        // and results arrive only through IEAddinUpdateComplete.
        Thread thread = new Thread(Process);
        thread.IsBackground = true;
        thread.Start();
        
    }
}
}
