/*
 * Forwards add-in requests to the EvleVo service over .NET Remoting on the loopback address, and
 * converts model objects to and from strings with EvleVoConvert. Each read of proxy builds a fresh
 * remote proxy from ClientService.ServiceUrl and ShareDataRW.ClientServicesPort. Most methods
 * first call programManager.Start(5) on the single MainProgramManager held by the instance. Errors
 * are handled in several ways: some methods log through EventLogProcess.Write and return null, and
 * the two list getters check the connection and call programManager.Start() when it fails. A few
 * methods catch everything and return a fixed value, and the rest let exceptions reach the caller.
 */
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class RemotingClient
    {
        /// <summary>
        /// The proxy is not cached; each read calls Activator.GetObject, which only builds a
        /// transparent proxy and contacts nothing. Connection errors therefore surface when a
        /// method is invoked on the proxy, not when the property is read.
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // 说明: 传入的地址为:IP:8081/EvleVo/ClientService.rem 这种形式 
                // 说明: 这里IP为客户端所要连接服务器的IP 
                // 说明: IP,8081分别为参数 
                return Activator.GetObject(typeof(IEvleVoService), String.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort)) as IEvleVoService;
            }
        }

        /// <summary>
        /// 按照题录Id查询题录数据。
        /// </summary>
        /// <returns></returns>
        public Bibliography GetBibliography(Guid bibliographyId)
        {
            Bibliography bibliography = null;
            // Any exception, whether from the remote call or from the conversion, is logged and
            // leaves null. A converted object that is not a Bibliography also gives null through
            // the as cast.
            try
            {
                bibliography = EvleVoConvert.ConvertToObject(proxy.GetBibliography(bibliographyId), typeof(Bibliography)) as Bibliography;
            }
            catch (System.Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            return bibliography;
        }

        /// <summary>
        /// 导出题录信息（保存题录）。
        /// </summary>
        /// <param name="bibliographies">待导出的题录数据。</param>
        /// <returns></returns>
        public int ExportBibliographies(Bibliography[] bibliographies)
        {
            this.programManager.Start(5);
            Trace.WriteLine("导出题录信息到数据库。");
            // The array is serialized to one string and passed to the service's
            // ImportBibliographies. Its int result is returned unchanged, and exceptions are not
            // caught here.
            return this.proxy.ImportBibliographies(EvleVoConvert.ConvertObject(bibliographies, typeof(Bibliography[])));
        }

        /// <summary>
        /// 编辑题录。
        /// </summary>
        /// <param name="bibliographyId">题录编号。</param>
        /// <returns></returns>
        public Bibliography EditBibliographyByBibliographyId(Guid bibliographyId)
        {
            this.programManager.Start(5);
            Trace.WriteLine("编辑题录。");
            // Returns null when the service reply does not convert to a Bibliography; errors from
            // the remote call propagate.
            return EvleVoConvert.ConvertToObject(this.proxy.EditBibliographyByBibliographyId(bibliographyId), typeof(Bibliography)) as Bibliography;
        }

        /// <summary>
        /// 获取主程序窗体句柄。
        /// </summary>
        /// <returns></returns>
        public IntPtr GetMainWindowHandle()
        {
            this.programManager.Start(5);
            Trace.WriteLine("获取主程序窗体句柄。");
            return this.proxy.GetMainWindowHandle();
        }

        /// <summary>
        /// 获取选中的题录。
        /// </summary>
        /// <returns></returns>
        public Bibliography[] GetSelectedBibliographies()
        {
            Bibliography[] result = null;
            try
            {
                // Calls the proxy's TestConnection directly, without the one-second cap of this
                // class's TestConnection method. When that reports false, or when anything below
                // throws, programManager.Start() is called with no argument and null is returned.
                if (this.proxy.TestConnection())
                {
                    string data = this.proxy.GetSelectedBibliographies();
                    if (!String.IsNullOrEmpty(data))
                    {
                        // Empty data and a failed conversion both leave result null, so callers
                        // get null in either case.
                        object serializable = EvleVoConvert.ConvertToObject(data, typeof(Bibliography[]));
                        if (serializable != null)
                        {
                            result = serializable as Bibliography[];
                        }
                    }
                }
                else
                {
                    programManager.Start();
                }
            }
            catch (DisruptionException)
            {
                throw;
            }
            catch (Exception)
            {
                programManager.Start();
            }
            return result;
        }

        /// <summary>
        /// 获取期刊名称。
        /// </summary>
        /// <param name="journalName">期刊名称。</param>
        /// <param name="type">返回期刊名称的类型。</param> 
        /// <returns></returns>
        public string GetJournalName(string journalName, JournalNameType type)
        {
            // A null or empty name returns string.Empty without calling programManager.Start(5) or
            // the service.
            if (String.IsNullOrEmpty(journalName))
                return string.Empty;
            this.programManager.Start(5);
            return this.proxy.GetJournalName(journalName, type);
        }

        /// <summary>
        /// 验证期刊缩略语匹配是否完整。
        /// </summary>
        /// <param name="journalName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool IsFindAbbr(string journalName, JournalNameType type)
        {
            // Unlike GetJournalName, there is no empty-name guard; the name goes to the service as
            // given.
            this.programManager.Start(5);
            return this.proxy.IsFindAbbr(journalName, type);
        }

        /// <summary>
        /// 获取国家缩略语。
        /// </summary>
        /// <param name="countryName"></param>
        /// <returns></returns>
        public Country GetCountryEnName(string countryName)
        {
            Country result = null;
            // A null or empty name returns null without contacting the service. Otherwise
            // conversion and remote errors are logged and also give null. GetCityEnName,
            // GetPublisherEnName and GetGrantDrgreeUnitEnName repeat this pattern.
            if (!String.IsNullOrEmpty(countryName))
            {
                this.programManager.Start(5);
                try
                {
                    result = EvleVoConvert.ConvertToObject(this.proxy.GetCountryEnName(countryName), typeof(Country)) as Country;
                }
                catch (System.Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// 获取城市缩略语。
        /// </summary>
        /// <param name="cityName"></param>
        /// <returns></returns>
        public City GetCityEnName(string cityName)
        {
            City result = null;
            if (!String.IsNullOrEmpty(cityName))
            {
                this.programManager.Start(5);
                try
                {
                    result = EvleVoConvert.ConvertToObject(this.proxy.GetCityEnName(cityName), typeof(City)) as City;
                }
                catch (System.Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// 获取出版社缩略语。
        /// </summary>
        /// <param name="publisherName"></param>
        /// <returns></returns>
        public Publisher GetPublisherEnName(string publisherName)
        {
            Publisher result = null;
            if (!String.IsNullOrEmpty(publisherName))
            {
                this.programManager.Start(5);
                try
                {
                    result = EvleVoConvert.ConvertToObject(this.proxy.GetPublisherEnName(publisherName), typeof(Publisher)) as Publisher;
                }
                catch (System.Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// 获取大学Id。
        /// </summary>
        /// <param name="grantDrgreeUnitName"></param>
        /// <returns></returns>
        public GrantDrgreeUnit GetGrantDrgreeUnitEnName(string grantDrgreeUnitName)
        {
            GrantDrgreeUnit result = null;
            if (!String.IsNullOrEmpty(grantDrgreeUnitName))
            {
                this.programManager.Start(5);
                try
                {
                    result = EvleVoConvert.ConvertToObject(this.proxy.GetGrantDrgreeUnitEnName(grantDrgreeUnitName), typeof(GrantDrgreeUnit)) as GrantDrgreeUnit;
                }
                catch (System.Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// 获取专有名词列表。
        /// </summary>
        /// <returns></returns>
        public ProperNoun[] GetProperNounList()
        {
            ProperNoun[] result = null;
            try
            {
                // Same flow as GetSelectedBibliographies: it checks the connection, converts
                // non-empty data, and on failure calls programManager.Start() and returns null.
                if (this.proxy.TestConnection())
                {
                    string data = this.proxy.GetProperNounList();
                    if (!String.IsNullOrEmpty(data))
                    {
                        object serializable = EvleVoConvert.ConvertToObject(data, typeof(ProperNoun[]));
                        if (serializable != null)
                        {
                            result = serializable as ProperNoun[];
                        }
                    }
                }
                else
                {
                    programManager.Start();
                }
            }
            catch (DisruptionException)
            {
                throw;
            }
            catch (Exception)
            {
                programManager.Start();
            }
            return result;
        }

        /// <summary>
        /// 启动主程序。
        /// </summary>
        public void Start()
        {
            programManager.Start();
        }

        /// <summary>
        /// 使用指定超时时间启动主程序。
        /// </summary>
        /// <param name="timeoupt">超时时间。</param>
        public void Start(int timeoupt)
        {
            // The value is passed through unchanged; the other methods in this class pass 5.
            programManager.Start(timeoupt);
        }

        /// <summary>
        /// 测试连接是否正常。
        /// </summary>
        public bool TestConnection()
        {
            // Runs the remote TestConnection on a separate thread so the wait can be capped.
            // Returns true only if that call returns within 1000 ms. If the call throws, the
            // handle stays unset and the method returns false after the full second.
            EventWaitHandle eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            eventWaitHandle.Reset();
            Thread thread = new Thread(delegate()
                                            {
                                                try
                                                {
                                                    proxy.TestConnection();
                                                    // Set after any normal return; the boolean that the
                                                    // remote TestConnection returns is not checked.
                                                    eventWaitHandle.Set();
                                                }
                                                catch
                                                {
                                                }
                                            });
            thread.Start();
            return eventWaitHandle.WaitOne(1000, false);
        }

        /// <summary>
        /// 获取校对文档中参考文献分析报告的数量。
        /// </summary>
        /// <returns></returns>
        public int ProofReadNumber()
        {
            this.programManager.Start(5);
            return this.proxy.ProofReadNumber();
        }

        /// <summary>
        /// 获取允许插入的题录数量。
        /// </summary>
        /// <returns></returns>
        public int AddInNumber()
        {
            this.programManager.Start(5);
            return this.proxy.AddInNumber();
        }

        /// <summary>
        /// 获取客户端的版本。
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            this.programManager.Start(5);
            return this.proxy.GetVersion();
        }

        /// <summary>
        /// 获取或设置编辑样式。
        /// </summary>
        /// <param name="mode">比对模式。</param>
        /// <returns></returns>
        public Journal GetStyle(GetStyleMode mode)
        {
            this.programManager.Start(5);
            Trace.WriteLine("选择样式。");
            // Returns null when the reply does not convert to Journal. WordStyle.Check treats that
            // null as having no default style.
            return EvleVoConvert.ConvertToObject(this.proxy.GetStyle(mode), typeof(Journal)) as Journal;
        }

        /// <summary>
        /// 通过名称获取样式。
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public Journal GetStyleByName(string styleName)
        {
            Journal result = null;
            // An empty name is rejected with ArgumentNullException before any service call, unlike
            // the name lookups that return null.
            if (string.IsNullOrEmpty(styleName))
            {
                throw new ArgumentNullException("styleName");
            }
            this.programManager.Start(5);
            string data = this.proxy.GetStyleByName(styleName);
            // This reply is parsed with XmlSerializer directly, not with EvleVoConvert as in the
            // other methods.
            XmlSerializer ser = new XmlSerializer(typeof(Journal));
            if (!String.IsNullOrEmpty(data))
            {
                try
                {
                    MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(data));
                    XmlTextReader reader = new XmlTextReader(stream);
                    // A null XmlResolver stops the reader from fetching external DTDs or entities.
                    // WhitespaceHandling.All keeps whitespace nodes, so whitespace inside text
                    // values survives deserialization.
                    reader.XmlResolver = null;
                    reader.WhitespaceHandling = WhitespaceHandling.All;
                    result = ser.Deserialize(reader) as Journal;
                }
                catch (Exception ex)
                {
                    // Parse errors are logged and null is returned. WordStyle.GetStyleInfo treats
                    // that null as a style that could not be found.
                    EventLogProcess.Write(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取校对字段编辑结构。
        /// </summary>
        /// <returns></returns>
        public ProofReadStyleSetting GetProofReadSetting()
        {
            this.programManager.Start(5);
            return EvleVoConvert.ConvertToObject(this.proxy.GetProofReadSetting(), typeof(ProofReadStyleSetting)) as ProofReadStyleSetting;
        }

        /// <summary>
        /// 使用指定的参考文献格式样式软件自动整理传入的题录数据。
        /// </summary>
        /// <param name="bibliographies">传入的题录数据。</param>
        /// <param name="wordname">处理完成后题录数据的名称。</param>
        public List<Bibliography> AutoImportBibliographies(List<Bibliography> bibliographies, string wordname)
        {
            this.programManager.Start(5);
            // The list is sent to the service as a serialized array together with wordname. The
            // reply is converted back to Bibliography[] and copied into a new List.
            Bibliography[] list = EvleVoConvert.ConvertToObject(this.proxy.
                AutoImportBibliographies(EvleVoConvert.ConvertObject(bibliographies.ToArray(), typeof(Bibliography[])), wordname), typeof(Bibliography[])) as Bibliography[];
            List<Bibliography> listbibliography = new List<Bibliography>();
            listbibliography.AddRange(list);
            return listbibliography;
        }

        public string GetProduct()
        {
            try
            {
                // Any exception gives the fixed string "NoSet" instead of reaching the caller.
                return proxy.GetProduct();
            }
            catch
            {
                return "NoSet";
            }
        }

        public bool BackgroundProofRead()
        {
            try
            {
                // Any exception is reported as false, so false covers both the service's answer
                // and a failed call.
                return proxy.BackgroundProofRead();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 校对参考文献。
        /// </summary>
        /// <param name="document"></param>
        /// <param name="id_templete"></param>
        /// <param name="argument"></param>
        /// <param name="id_report"></param>
        public void Proofread(string document, Dictionary<Guid, EditorGroups> id_templete, string[] argument, Dictionary<Guid, string> id_report)
        {
            this.programManager.Start(5);
            List<ProofreadMapping> style = new List<ProofreadMapping>();
            // Each EditorGroups value is serialized on its own and paired with its key. For
            // example, two template entries produce a two-element style array.
            foreach (Guid key in id_templete.Keys)
            {
                string export = EvleVoConvert.ConvertObject(id_templete[key], typeof(EditorGroups));
                style.Add(
                    new ProofreadMapping { Id = key, Templete = export });
            }

            List<ProofreadMapping> report = new List<ProofreadMapping>();
            foreach (Guid key in id_report.Keys)
            {
                // Report strings are passed as they are, carried in the Templete property of
                // ProofreadMapping.
                report.Add(new ProofreadMapping { Id = key, Templete = id_report[key] });
            }
            this.proxy.Proofread(document, style.ToArray(), argument, report.ToArray());
        }

        /// <summary>
        /// 同步题录信息。
        /// </summary>
        /// <returns></returns>
        public bool DownLoad()
        {
            this.programManager.Start(5);
            return this.proxy.DownLoad();
        }

        /// <summary>
        /// 开启关闭提示信息。
        /// </summary>
        /// <param name="isShowInformation"></param>
        public void IsShowInformaion(bool isShowInformation)
        {
            this.programManager.Start(5);
            this.proxy.IsShowInformaion(isShowInformation);
        }

        /// <summary>
        /// 是否正在进行参考文献校对。
        /// </summary>
        /// <returns></returns>
        public bool IsProofRead()
        {
            this.programManager.Start(5);
            return this.proxy.IsProofRead();
        }

        public void ActiveDocument(List<DocumentStyle> documentStyles)
        {
            // Unlike most methods here, there is no programManager.Start call first, and
            // exceptions propagate.
            this.proxy.ActiveDocument(EvleVoConvert.ConvertObject(documentStyles, typeof(List<DocumentStyle>)));
        }

        /// <summary>
        /// Each RemotingClient has its own MainProgramManager; WordStyle creates its own
        /// RemotingClient and so gets its own manager.
        /// </summary>
        private MainProgramManager programManager = new MainProgramManager();
    }
}
