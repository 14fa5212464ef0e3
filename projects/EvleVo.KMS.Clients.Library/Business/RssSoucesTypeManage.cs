/*
 * Root type with an empty Guid that also drives background downloading of all RSS sources, one at
 * a time, through a queue. A timer fires at once and then every 90 minutes, refilling the queue
 * with every source when it is empty and starting the next download. Each finished download raises
 * RSSAgent.EndDownload, whose handler stores the result and dequeues the next source, so the queue
 * drains as a chain. Queue access and the isNext flag are guarded by locking the queue.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// RSS管理工具类
    /// </summary>
    public class RssSoucesTypeManage : RSSSourceType
    {
        private Timer autoDownloadTimer;
        private object objInitLock = new object();
        private Queue<RSSSource> _waitDownload = new Queue<RSSSource>();
        /// <summary>
        /// 初始化
        /// </summary>
        public RssSoucesTypeManage()
            : base(Guid.Empty, "未分组订阅")
        {
            // The lock object and timer field belong to this instance, so each constructed
            // instance subscribes its own handler and starts its own timer.
            lock (objInitLock)
            {
                if (autoDownloadTimer == null)
                {
                    RSSAgent.EndDownload += new RSSSourceEndDownloadHandle(RSSAgent_EndDownload);
                    // Due time 0, period 90*60*1000 = 5,400,000 ms.
                    autoDownloadTimer = new Timer((obj) =>
                    {
                        InnerDownload();
                        DownloadNext();
                    }, null, 0, 90 * 60 * 1000);
                }
            }
        }

        /// <summary>
        /// 检索最新一次数据
        /// </summary>
        private void InnerDownload()
        {
            lock (_waitDownload)
            {
                if (_waitDownload.Count == 0)
                {
                    List<RSSSource> Souces = GetAllSouces();
                    for (int i = 0; i < Souces.Count; i++)
                    {
                        _waitDownload.Enqueue(Souces[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 将一个RSS源加入下载列表
        /// </summary>
        /// <param name="source"></param>
        public void QueueRSSSource(RSSSource source)
        {
            lock (_waitDownload)
            {
                _waitDownload.Enqueue(source);

                // Starts at once only when this source is the only one waiting and isNext is still
                // set; isNext is cleared here and set again by the end-of-download handler.
                if (_waitDownload != null && _waitDownload.Count <= 1 && isNext)
                {
                    isNext = false;
                    DownloadNext();
                }
            }
        }

        bool isNext = true;

        /// <summary>
        /// 下载下一个数据源
        /// </summary>
        private void DownloadNext()
        {
            // Dequeues one source and starts its download asynchronously; a source without an
            // Agent is dropped without a download and without triggering the next one.
            lock (_waitDownload)
            {
                if (_waitDownload == null || _waitDownload.Count == 0)
                {
                    return;
                }

                RSSSource source = _waitDownload.Dequeue();
                if (source.Agent != null)
                {
                    source.Agent.BeginDownloadRSSData();
                }
            }
        }

        /// <summary>
        /// 下载结束处理方法
        /// </summary>
        /// <param name="agent"></param>
        /// <param name="source"></param>
        private void RSSAgent_EndDownload(RSSAgent agent, RSSSource source)
        {
            try
            {
                string strXmlName = string.Empty;
                // Empty XML stores nothing but still advances the queue below.
                if (!string.IsNullOrEmpty(agent.XMLData))
                {
                    if (agent.StrogeRSSXML(out strXmlName))
                    {
                        agent.StrogeRSSItemData(strXmlName);

                        // For URLs of this query shape, lastAccessDate is rewritten to the current
                        // local time so the next request carries it.
                        Regex r = new Regex(@"GroupID=.*?&lastAccessDate=.*?&CookieValue=.*?&type=OwnXML", RegexOptions.IgnoreCase);
                        if (r.IsMatch(source.SourceUrl))
                        {
                            source.SourceUrl = Regex.Replace(source.SourceUrl, @"&lastAccessDate=.*?&", "&lastAccessDate=" + DateTime.Now + "&");
                            source.SaveOnLocal();
                        }
                    }
                    else
                    {
                        // When storing the XML fails, Unread is recomputed from the source's
                        // unread items.
                        source.Unread = source.GetItemsByNoRead().Count;
                        source.SaveOnLocal();
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached even after an exception, which is swallowed so one failed source cannot stop
            // the chain.
            lock (_waitDownload)
            {
                isNext = true;
                DownloadNext();
            }
        }
    }
}
