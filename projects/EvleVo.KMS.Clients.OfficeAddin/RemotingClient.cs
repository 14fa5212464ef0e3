/*
 * Forwards requests from the Office add-in to the main program's IEvleVoService over .NET Remoting
 * on the loopback address. Most methods first ask the shared MainProgramManager to start the main
 * program with a timeout of 5, then call the proxy and convert string payloads with EvleVoConvert
 * into model objects such as Bibliography, Journal or Country. Failure handling differs by method:
 * lookup methods log and return null, GetProduct and BackgroundProofRead return fixed fallbacks,
 * the selection and proper-noun readers start the main program and return null, and the rest let
 * remote exceptions reach the caller. TestConnection probes on a separate thread so a hung service
 * cannot block the caller longer than one second.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Threading;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;
namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class RemotingClient
    {
        #region 远程调用委托处理

        #region 代理
        /// <summary>
        /// 远程调用对象。
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // Each access creates a new transparent proxy from the ClientService.ServiceUrl
                // format, the loopback address and ShareDataRW.ClientServicesPort.
                // Activator.GetObject does not contact the server, so errors surface only on the
                // first remote call.
                return Activator.GetObject(typeof(IEvleVoService),
                       string.Format(EvleVo.KMS.Clients.ClientService.ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort)) as IEvleVoService;
            }
        }
        #endregion

        #region 根据文献Id获取题录
        /// <summary>
        /// 根据文献Id获取题录
        /// </summary>
        /// <param name="bibliographyId">文献Id</param>
        /// <returns>题录</returns>
        public Bibliography GetBibliography(Guid bibliographyId)
        {
            // No start-up is attempted here; any conversion or remote failure is logged and yields
            // null.
            Bibliography bibliography = null;
            try
            {
                bibliography = EvleVoConvert.ConvertToObject(proxy.GetBibliography(bibliographyId), typeof(Bibliography)) as Bibliography;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex); //记录报错信息
            }
            return bibliography;
        }
        #endregion

        #region 导出题录
        /// <summary>
        /// One manager instance serves every method of this client, so all start requests go
        /// through the same object.
        /// </summary>
        MainProgramManager programManager = new MainProgramManager();
        /// <summary>
        /// 导出题录
        /// </summary>
        /// <param name="bibliographies">题录</param>
        /// <returns>导出题录状态</returns>
        public int ExportBibliographies(Bibliography[] bibliographies)
        {
            //启动EvleVo
            programManager.Start(5);
            Trace.WriteLine("导出题录信息到数据库。");
           // The array is serialized to a string for transport, and the service's integer status
           // is returned; remote exceptions propagate.
           return proxy.ImportBibliographies(EvleVoConvert.ConvertObject(bibliographies, typeof(Bibliography[])));

        }
        #endregion

        #region 根据题录Id跳出单篇编辑框
        /// <summary>
        /// 根据题录Id跳出单篇编辑框
        /// </summary>
        /// <param name="bibliographyId">题录Id</param>
        /// <returns></returns>
        public Bibliography EditBibliographyByBibliographyId(Guid bibliographyId)
        {
            //启动EvleVo
            programManager.Start(5);
            Trace.WriteLine("编辑题录。");
            // The as cast turns a converted object of another type into null rather than throwing.
            return EvleVoConvert.ConvertToObject(proxy.EditBibliographyByBibliographyId(bibliographyId), typeof(Bibliography)) as Bibliography;

        }
        #endregion

        #region 获取主程序窗体句柄

        /// <summary>
        /// 获取主程序窗体句柄
        /// </summary>
        /// <returns>主程序窗体句柄</returns>
        public IntPtr GetMainWindowHandle()
        {
            //启动EvleVo
            programManager.Start(5);
            Trace.WriteLine("获取主程序窗体句柄。");
            return proxy.GetMainWindowHandle();
        }

        #endregion

        #region 获取选择的题录
        /// <summary>
        /// 获取选择的题录
        /// </summary>
        /// <returns></returns>
        public Bibliography[] GetSelectedBibliographies()
        {
            // The proxy's own TestConnection is used here, not the threaded one below. When the
            // service is unreachable, the main program is started without a timeout and null is
            // returned, so the caller must try again later. DisruptionException is rethrown
            // untouched, while any other exception also triggers a start and a null result.
            Bibliography[] bibliographies = null;
            try
            {
                //获取当前选择的题录。
                if (proxy.TestConnection())
                {
                    string data = proxy.GetSelectedBibliographies();
                    //判断题录是否有意义。
                    if (!string.IsNullOrEmpty(data))
                    {
                        //转换成题录实体。
                        object obj = EvleVoConvert.ConvertToObject(data, typeof(Bibliography[]));
                        //判断转换是否成功
                        if (obj != null)
                        {
                            bibliographies = obj as Bibliography[];
                        }
                    }
                }
                else
                {
                    //启动EvleVo
                    programManager.Start();
                }
            }
            catch (DisruptionException)
            {
                throw;
            }
            catch (Exception)
            {
                //启动EvleVo
                programManager.Start();
            }
            //返回题录
            return bibliographies;
        }

        #endregion

        #region 获取期刊名全称
        /// <summary>
        /// 获取期刊名全称
        /// </summary>
        /// <param name="journalName">期刊名</param>
        /// <param name="type">期刊名类型</param>
        /// <returns>期刊名全称</returns>
        public string GetJournalName(string journalName, JournalNameType type)
        {
            // An empty or null name returns an empty string without starting or contacting the
            // main program.
            if (string.IsNullOrEmpty(journalName))
            {
                return string.Empty;
            }
            //启动EvleVo
            programManager.Start(5);
            return proxy.GetJournalName(journalName, type);
        }
        #endregion

        #region 判断期刊名全称或简称是否有效
        /// <summary>
        /// 判断期刊名全程或简称是否有效
        /// </summary>
        /// <param name="journalName">期刊名</param>
        /// <param name="type">期刊名类型</param>
        /// <returns>ture代表有效；false代表无效</returns>
        public bool IsFindAbbr(string journalName, JournalNameType type)
        {
            //启动EvleVo
            programManager.Start(5);
            // Only whether the abbreviation lookup succeeds is returned; exceptions from the
            // service propagate.
            return proxy.IsFindAbbr(journalName, type);
        }
        #endregion

        #region 获取国家的英文名称
        /// <summary>
        /// 获取国家的英文名称
        /// </summary>
        /// <param name="countryName">国家名</param>
        /// <returns></returns>
        public Country GetCountryEnName(string countryName)
        {
            // An empty name returns null without a remote call; a failed lookup or conversion is
            // logged and also returns null. The three methods below follow the same pattern.
            Country country = null;
            if (!string.IsNullOrEmpty(countryName))
            {
                //启动EvleVo
                programManager.Start(5);
                try
                {
                    country = EvleVoConvert.ConvertToObject(proxy.GetCountryEnName(countryName), typeof(Country)) as Country;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex); //记录报错信息
                }
            }
            return country;
        }
        #endregion

        #region 获取城市的英文名称
        /// <summary>
        /// 获取城市的英文名称
        /// </summary>
        /// <param name="cityName">城市名</param>
        /// <returns></returns>
        public City GetCityEnName(string cityName)
        {
            City city = null;
            if (!string.IsNullOrEmpty(cityName))
            {
                //启动EvleVo
                programManager.Start(5);
                try
                {
                    city = EvleVoConvert.ConvertToObject(proxy.GetCityEnName(cityName), typeof(City)) as City;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex); //记录报错信息
                }
            }
            return city;
        }
        #endregion

        #region 获取出版社的英文名称
        /// <summary>
        /// 获取出版社的英文名称
        /// </summary>
        /// <param name="publisherName">出版社名称</param>
        /// <returns></returns>
        public Publisher GetPublisherEnName(string publisherName)
        {
            Publisher publisher = null;
            if (!string.IsNullOrEmpty(publisherName))
            {
                //启动EvleVo
                programManager.Start(5);
                try
                {
                    publisher = EvleVoConvert.ConvertToObject(proxy.GetPublisherEnName(publisherName), typeof(Publisher)) as Publisher;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex); //记录报错信息
                }
            }
            return publisher;
        }
        #endregion

        #region 获取授权单位的英文名称
        /// <summary>
        /// 获取授权单位的英文名称
        /// </summary>
        /// <param name="grantDrgreeUnitName">授权单位名称</param>
        /// <returns></returns>
        public GrantDrgreeUnit GetGrantDrgreeUnitEnName(string grantDrgreeUnitName)
        {
            GrantDrgreeUnit grantDrgreeUnit = null;
            if (!string.IsNullOrEmpty(grantDrgreeUnitName))
            {
                //启动EvleVo
                programManager.Start(5);
                try
                {
                    grantDrgreeUnit = EvleVoConvert.ConvertToObject(proxy.GetGrantDrgreeUnitEnName(grantDrgreeUnitName), typeof(GrantDrgreeUnit)) as GrantDrgreeUnit;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex); //记录报错信息
                }
            }
            return grantDrgreeUnit;
        }
        #endregion

        #region 获取专有名词列表
        /// <summary>
        /// 获取专有名词列表
        /// </summary>
        /// <returns></returns>
        public ProperNoun[] GetProperNounList()
        {
            // Follows the same flow as GetSelectedBibliographies: a failed connection test or any
            // non-disruption exception starts the main program and returns null.
            ProperNoun[] properNouns = null;
            try
            {
                //获取所有专有名词。
                if (proxy.TestConnection())
                {
                    string data = proxy.GetProperNounList();
                    //判断专有名词是否有效。
                    if (!string.IsNullOrEmpty(data))
                    {
                        //将专有名词转换成专有名词实体。
                        object comp = EvleVoConvert.ConvertToObject(data, typeof(ProperNoun[]));
                        //判断专有名词是否存在。
                        if (comp != null)
                        {
                            properNouns = comp as ProperNoun[];
                        }
                    }
                }
                else
                {
                    //启动EvleVo
                    programManager.Start();
                }
            }
            catch (DisruptionException)
            {
                throw;
            }
            catch (Exception)
            {
                //启动EvleVo
                programManager.Start();
            }
            //返回专有名词
            return properNouns;
        }
        #endregion

        #region 启动主程序EvleVo
        /// <summary>
        /// 启动主程序EvleVo
        /// </summary>
        /// <returns></returns>
        public void Start()
        {
            // Starts the main program without a timeout argument.
            programManager.Start();
        }
        #endregion

        #region 启动指定时间的EvleVo
        /// <summary>
        /// 启动指定时间的EvleVo
        /// </summary>
        public void Start(int timeoupt)
        {
            programManager.Start(timeoupt);
        }
        #endregion

        #region 获取远程连接状态
        /// <summary>
        /// 获取远程连接状态
        /// </summary>
        /// <returns></returns>
        public bool TestConnection()
        {
            // A manual-reset event is set by the worker only when the remote TestConnection call
            // returns without throwing; its boolean result is not examined.
            EventWaitHandle mainhandle = new EventWaitHandle(false, EventResetMode.ManualReset);

            mainhandle.Reset();
            //创建测试远程连接线程
            Thread th = new Thread(new ThreadStart(() =>
            {
                try
                {
                    proxy.TestConnection();
                    mainhandle.Set();
                }
                catch { }
            }));

            // The worker thread is not joined, so a slow remote call keeps running after this
            // method has returned false.
            th.Start();
            // Waits at most 1000 ms and returns true if the probe finished in time. For example, a
            // service answering after 1.5 s gives false.
            return mainhandle.WaitOne(1000, false);
        }
        #endregion

        #region 获取校对时间
        /// <summary>
        /// 获取校对时间
        /// </summary>
        /// <returns>返回各种数字统计信息</returns>
        public int ProofReadNumber()
        {
            //启动EvleVo
            programManager.Start(5);
            return proxy.ProofReadNumber();
        }

        #endregion

        #region 增加外文引证使用量
        /// <summary>
        /// 增加外文引证使用量
        /// </summary>
        /// <returns>返回增加外文引证使用量</returns>
        public int AddInNumber()
        {
            //启动EvleVo
            programManager.Start(5);
            return proxy.AddInNumber();
        }
        #endregion

        #region 获取EvleVo版本号
        /// <summary>
        /// 获取EvleVo版本号
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            //启动EvleVo
            programManager.Start(5);
            return proxy.GetVersion();
        }
        #endregion 

        #region 获取样式/修改样式
        /// <summary>
        /// 获取样式
        /// </summary>
        /// <param name="mode">选择样式类型</param>
        /// <returns>样式</returns>
        public Journal GetStyle(GetStyleMode mode)
        {
            //启动EvleVo
            programManager.Start(5);
            Trace.WriteLine("选择样式。");
            return EvleVoConvert.ConvertToObject(proxy.GetStyle(mode), typeof(Journal)) as Journal;
        }
        

        #endregion

        #region 根据样式名称获取样式
        /// <summary>
        /// 根据样式名称获取样式
        /// </summary>
        /// <param name="styleName">样式名称</param>
        /// <returns>指定样式名称的样式</returns>
        public Journal GetStyleByName(string styleName)
        {
            // A null or empty name throws ArgumentNullException before any start-up or remote
            // call.
            Journal journal = null;
            if (string.IsNullOrEmpty(styleName))
            {
                throw new ArgumentNullException("styleName");
            }
            //启动EvleVo
            programManager.Start(5);
            string style = proxy.GetStyleByName(styleName);
            // Unlike the other methods, the style XML is deserialized directly. A null XmlResolver
            // stops the reader from resolving external references, and WhitespaceHandling.All
            // keeps whitespace nodes as they are. A parse failure is logged and null is returned;
            // an empty reply also returns null.
            XmlSerializer formatter = new XmlSerializer(typeof(Journal));
            if (!string.IsNullOrEmpty(style))
            {
                try
                {
                    MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(style));
                    XmlTextReader xmlReader = new XmlTextReader(stream);
                    xmlReader.XmlResolver = null;
                    xmlReader.WhitespaceHandling = WhitespaceHandling.All;
                    journal = formatter.Deserialize(xmlReader) as Journal;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex); //记录报错信息
                }
            }
            return journal;
        }
        #endregion

        #region 获取校对样式
        /// <summary>
        /// 获取校对样式
        /// </summary>
        /// <returns>校对样式</returns>
        public ProofReadStyleSetting GetProofReadSetting()
        {
            //启动EvleVo
            programManager.Start(5);
            return EvleVoConvert.ConvertToObject(proxy.GetProofReadSetting(), typeof(ProofReadStyleSetting)) as ProofReadStyleSetting;
        }
        #endregion

        #region 自动导入题录
        /// <summary>
        /// 自动导入题录
        /// </summary>
        /// <param name="bibliographies">文献类型</param>
        /// <param name="wordname">标签名</param>
        public List<Bibliography> AutoImportBibliographies(List<Bibliography> bibliographies, string wordname)
        {
            //启动EvleVo
            programManager.Start(5);
            // The list is sent as a serialized array together with the tag name, and the reply is
            // converted back into an array. AddRange throws ArgumentNullException if that
            // conversion yields null.
            Bibliography[] bib = EvleVoConvert.ConvertToObject(proxy.AutoImportBibliographies(
                EvleVoConvert.ConvertObject(bibliographies.ToArray(), typeof(Bibliography[])), wordname),
                typeof(Bibliography[])) as Bibliography[];
            List<Bibliography> bibs = new List<Bibliography>();
            bibs.AddRange(bib);
            return bibs;
        }
        #endregion

        #region 获取产品信息
        /// <summary>
        /// 获取产品信息
        /// </summary>
        public string GetProduct()
        {
            // No start-up is attempted, and any failure returns the literal "NoSet".
            try
            {
                return proxy.GetProduct();
            }
            catch
            {
                return "NoSet";
            }
        }

        #endregion

        #region 后台校对
        /// <summary>
        /// 后台校对
        /// </summary>
        public bool BackgroundProofRead()
        {
            try
            {
                // Any remote failure is reported as false.
                return proxy.BackgroundProofRead();
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 校对
        /// <summary>
        /// 校对
        /// </summary>
        public void Proofread(string document, Dictionary<Guid, EditorGroups> id_templete, string[] argument, Dictionary<Guid, string> id_report)
        {
            //启动EvleVo
            programManager.Start(5);
            // Each template object is serialized to a string. Report strings are passed through as
            // they are, and both sets travel as ProofreadMapping arrays that use the Templete
            // property for the payload.
            List<ProofreadMapping> mapping = new List<ProofreadMapping>();
            foreach (Guid id in id_templete.Keys)
            {
                string t = EvleVoConvert.ConvertObject(id_templete[id], typeof(EditorGroups));
                mapping.Add(new ProofreadMapping() { Id = id, Templete = t });
            }

            List<ProofreadMapping> reports = new List<ProofreadMapping>();
            foreach (Guid id in id_report.Keys)
            {
                reports.Add(new ProofreadMapping() { Id = id, Templete = id_report[id] });
            }

            proxy.Proofread(document, mapping.ToArray(), argument, reports.ToArray());
        }

        #endregion

        #region 更新数据
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <returns></returns>
        public bool DownLoad()
        {
            //启动EvleVo
            programManager.Start(5);
            return proxy.DownLoad();
        }
        #endregion
             
        #region 是否提示后台错误信息
        /// <summary>
        /// 是否提示后台错误信息
        /// </summary>
        /// <param name="isShowInformation">true为显示</param>
        public void IsShowInformaion(bool isShowInformation)
        {
            //启动EvleVo
            programManager.Start(5);
           // The display flag is forwarded to the service, and nothing is returned.
           proxy.IsShowInformaion(isShowInformation);         
        }
        #endregion

        #region 是否自动校对
        /// <summary>
        /// 是否自动校对
        /// </summary>
        /// <returns></returns>
        public bool IsProofRead()
        {
            //启动EvleVo
            programManager.Start(5);
            // The service's answer is returned directly; exceptions propagate.
            return proxy.IsProofRead();
        }
        #endregion

        #region 激活文档
        /// <summary>
        /// 激活文档
        /// </summary>
        public void ActiveDocument(List<DocumentStyle> documentStyles)
        {
            // Unlike most calls, this one does not start the main program first; the style list is
            // serialized and forwarded as is.
            proxy.ActiveDocument(EvleVoConvert.ConvertObject(documentStyles, typeof(List<DocumentStyle>)));
        }
        #endregion

        #endregion
    }
}
