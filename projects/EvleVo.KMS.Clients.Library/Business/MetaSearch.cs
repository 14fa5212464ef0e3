/*
 * Looks up a title in online databases chosen by the title's detected language and returns the
 * fetched record whose title best matches it. Search creates one SiteSearch per database, forwards
 * their progress messages through MessageNotification, and keeps each non-null result in a list.
 * Later calls reuse that list unless force is true. GetFirstBibliography scores each stored title
 * against Title with a generalized Jaccard coefficient and keeps the highest score above 0.998.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixririo.EvleVo.Model;
using System.Globalization;
using System.Runtime.CompilerServices;
using Ixririo.EvleVo.Analyzer;

namespace EvleVo.KMS.Clients.Business
{
    public class MetaSearch
    {
        public event MessageNotificationEventHandler MessageNotification;

        public string Title { get; private set; }

        private OnlineDatabaseBLL bll = new OnlineDatabaseBLL();

        /// <summary>
        /// Results are cached here between calls, and a forced search appends to this list instead
        /// of replacing it.
        /// </summary>
        private List<Bibliography> bibliographies = new List<Bibliography>();


        public MetaSearch(string title)
        {
            Title = title;
        }

        public virtual void OnMessageNotification(MessageNotificationEventArgs e)
        {
            // Copying the delegate to a local first means a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            MessageNotificationEventHandler handler = MessageNotification;

            if (handler != null)
            {
                handler(this, e);
            }
        }


        public Bibliography Search()
        {
            return Search(false);
        }

        public Bibliography Search(bool force)
        {
            // The online databases are queried only when nothing is cached or force is set; either
            // way the final selection runs over the whole list.
            if (bibliographies.Count <= 0 || force)
            {
                foreach (var onlineDatabase in GetSearchOnlineDatabases(Title))
                {
                    OnMessageNotification(new MessageNotificationEventArgs(string.Format("正在通过{0}搜索标题: {1}", onlineDatabase.Name, Title)));

                    SiteSearch search = new SiteSearch(onlineDatabase, Title);
                    // The handler is attached to each new SiteSearch, so its messages reach this
                    // object's subscribers.
                    search.MessageNotification += new MessageNotificationEventHandler(search_MessageNotification);

                    var bibliography = search.Search();
                    if (bibliography != null)
                    {
                        bibliographies.Add(bibliography);
                    }
                }

            }
            // This completion message is sent even when cached results were reused.
            OnMessageNotification(new MessageNotificationEventArgs("搜索完成"));

            return GetFirstBibliography(bibliographies);
        }

        private Bibliography GetFirstBibliography(List<Bibliography> bibliographies)
        {
            Document inputDocument = new Document(Title);

            // The starting value acts as a strict threshold. A score of exactly 0.998 is rejected,
            // while 0.999 is kept and becomes the new bar. On a tie the earlier item stays, and if
            // no item scores above the threshold the result is null.
            double similitudeValue = 0.998;
            Bibliography similitudeBibliography = null;
            foreach (var item in this.bibliographies)
            {
                double temp = inputDocument.SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(new Document(item.Title), 0.998);

                if (temp > similitudeValue)
                {
                    similitudeValue = temp;
                    similitudeBibliography = item;
                }
            }

            return similitudeBibliography;
        }


        private List<Model.OnlineDatabase> GetSearchOnlineDatabases(string title)
        {
            List<Model.OnlineDatabase> dbs = new List<Model.OnlineDatabase>();

            OnMessageNotification(new MessageNotificationEventArgs(string.Format("分析标题: {0}", title)));
            // The detected language name is passed to CultureInfo.GetCultureInfo, which throws
            // CultureNotFoundException for a name it does not know.
            Result r = new Recognizer(title).Analyzing();
            OnMessageNotification(new MessageNotificationEventArgs(string.Format("分析完成，标题语言可能是: {0}", CultureInfo.GetCultureInfo(r.Language).NativeName)));


            //按语言获得在线数据库
            List<Model.OnlineDatabase> onlineDatabases = bll.GetOnlineDatabasesByLanguage(r.Language, true);
            foreach (var onlineDatabase in onlineDatabases)
            {
                Console.WriteLine(onlineDatabase.Name);
                Console.WriteLine(onlineDatabase.EnabledInSearch);
                // A database is kept only if it has an extractor with at least one URL template
                // and one metadata entry, is enabled in search, and has a non-empty search URL
                // template.
                if (onlineDatabase.Extractor != null && onlineDatabase.Extractor.UrlTemplates.Length != 0 && onlineDatabase.Extractor.Metadatas.Length != 0 && onlineDatabase.EnabledInSearch && !string.IsNullOrEmpty(onlineDatabase.SearchUrlTemplate))
                {
                    dbs.Add(onlineDatabase);
                }
            }

            if (dbs.Count > 0)
            {
                OnMessageNotification(new MessageNotificationEventArgs(string.Format("找到{0}个语言为{1}的在线数据库", dbs.Count, CultureInfo.GetCultureInfo(r.Language).NativeName)));
            }
            else
            {
                OnMessageNotification(new MessageNotificationEventArgs(string.Format("没有找到语言为{0}的在线数据库", CultureInfo.GetCultureInfo(r.Language).NativeName)));
            }

            return dbs;
        }

        void search_MessageNotification(object sender, MessageNotificationEventArgs e)
        {
            MessageNotificationEventHandler handler = MessageNotification;

            if (handler != null)
            {
                // The original sender, the SiteSearch, is passed through, so subscribers can tell
                // which site raised the message.
                handler(sender, e);
            }
        }
    }
}
