/*
 * Finds bibliographies with near-identical titles and merges them into one record. The first
 * search builds a cache keyed by bibliography id, pairing every non-deleted bibliography with a
 * Document built from its title, and later comparisons read from it. Search(Guid) walks a folder's
 * bibliographies, or all of them, and calls Search(Bibliography) on each, which compares one
 * cached title with every other one and raises ProcessStatusChanged along the way.
 * CheckRepeatedBibliographies then moves each duplicate's folder links to the main bibliography,
 * deletes the duplicate and removes it from the cache, so later searches no longer see it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Reflection;
using Ixririo.EvleVo.Analyzer;
using Folder = Ixririo.EvleVo.Model.Folder;

namespace EvleVo.KMS.Clients.Business
{
    public class DuplicateBibliographyProcessor
    {
        /// <summary>
        /// This field is set when the processor is created, so it uses the user id that is
        /// current at that moment.
        /// </summary>
        PhysicalData<Folder> folderDAL = PhysicalData<Folder>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// Writes the rows that link a bibliography to a folder, bound to the same user id as
        /// folderDAL.
        /// </summary>
        RelationshipData<BibliographyXFolder> bibliographyXFolderDAL = RelationshipData<BibliographyXFolder>.GetInstance(UserContext.Current.UserId);


        /// <summary>
        /// Builds the title Document once per bibliography so that repeated comparisons reuse it.
        /// </summary>
        private class BibliographyWithDocument
        {
            public BibliographyWithDocument(Bibliography bibliography, Document document)
            {
                this.Bibliography = bibliography;
                this.Document = document;
            }
            public Bibliography Bibliography { get; set; }
            public Document Document { get; set; } 
        }

        public event EvleVo.KMS.Clients.ProcessChangedEventHandler ProcessStatusChanged;

        /// <summary>
        /// Set only at the end of GetDocuments; while it is false, Search(Bibliography) rebuilds
        /// the cache.
        /// </summary>
        private bool isDocumentReady = false;

        /// <summary>
        /// Covers every non-deleted bibliography, not just the searched folder, so a match can lie
        /// outside that folder; null until the first search.
        /// </summary>
        private Dictionary<Guid, BibliographyWithDocument> documents = null;

        public List<List<Bibliography>> Search(Guid folderId)
        {
            List<List<Bibliography>> results = new List<List<Bibliography>>();

            List<EvleVo.KMS.Clients.Model.Bibliography> bibliographies;

            // When folderId is Guid.Empty every non-deleted bibliography is checked, otherwise
            // only that folder's bibliographies.
            if (folderId.ToString() != "00000000-0000-0000-0000-000000000000")
            {
                bibliographies =  BibliographyBLL.SearchBibliographiesByFolderID(folderId);
            }
            else
            {
                bibliographies = this.bibliographyBLL.GetBibliographiesByNoDeleted();
            }

            // With fewer than two bibliographies the result is empty and the cache is not built.
            if (bibliographies.Count > 1)
            {
                if (documents == null)
                {
                    this.GetDocuments();
                }

                for (int i = 0; i < bibliographies.Count; i++)
                {
                    this.OnProcessStatusChanged(new Clients.ProcessChangedEventArgs(bibliographies.Count, i + 1, string.Format("第二步: 正在查找与 {0} 重复的题录...", bibliographies[i].Title)));
                    // Each call scans the whole cache, so n bibliographies cost about n×n title
                    // comparisons. Matches are symmetric: if A matches B, the results hold one
                    // group for A and another for B.
                    List<Bibliography> repeatedBibliographies = this.Search(bibliographies[i]);
                    if (repeatedBibliographies.Count > 0)
                    {
                        Bibliography item = bibliographies[i];
                        this.bibliographyBLL.LoadExtraData(ref item);  //将原始题录装载上
                        // The original goes last, after its matches; a group is added only when at
                        // least one match exists, so a group of three is two duplicates plus the
                        // original.
                        repeatedBibliographies.Add(item);
                        results.Add(repeatedBibliographies);
                    }
                }
                
            }
            
            return results;
        }

        /// <summary>
        /// 按相似度检索匹配题录
        /// </summary>
        /// <param name="bibliography">待查题录</param>
        /// <returns></returns>
        public List<Bibliography> Search(Bibliography bibliography)
        {
            if (this.documents == null || this.isDocumentReady == false)
            {
                this.GetDocuments();
            }
         
            List<Bibliography> repeatedBibliographies = new List<Bibliography>();

            // The indexer throws KeyNotFoundException for a bibliography missing from the cache,
            // e.g. one created after the cache was built or already removed from it.
            BibliographyWithDocument currentBibliography = this.documents[bibliography.BibliographyId];

            foreach (KeyValuePair<Guid, BibliographyWithDocument> item in this.documents)
            {
                if (item.Value.Bibliography.BibliographyId != currentBibliography.Bibliography.BibliographyId)
                {
                    // Titles count as duplicates only at a generalized Jaccard similarity of at
                    // least 0.998; the bibliography itself is skipped by id.
                    if (currentBibliography.Document.SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(item.Value.Document, 0.998) >= 0.998)
                    {
                        Bibliography bib = item.Value.Bibliography;
                        // Extra data is loaded only for matches, not for every compared entry.
                        this.bibliographyBLL.LoadExtraData(ref bib); // 加载额外数据

                        repeatedBibliographies.Add(bib);
                    }
                }
           }

            return repeatedBibliographies;
        }

        /// <summary>
        /// 处理状态变更事件
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnProcessStatusChanged(EvleVo.KMS.Clients.ProcessChangedEventArgs e)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (this.ProcessStatusChanged != null)
            {
                this.ProcessStatusChanged(this, e);
            }
        }

        private BibliographyBLL bibliographyBLL = new BibliographyBLL();

        private void GetDocuments()
        {
            
            // A fresh dictionary replaces the old one, so the cache reflects the store as read
            // now.
            this.documents = new Dictionary<Guid, BibliographyWithDocument>();

            List<Bibliography> bibliographies;
            bibliographies = this.bibliographyBLL.GetBibliographiesByNoDeleted();
            
            for (int i = 0; i < bibliographies.Count; i++)
            {
                this.OnProcessStatusChanged(new EvleVo.KMS.Clients.ProcessChangedEventArgs(bibliographies.Count, i + 1, "第一步: 正在处理题录标题..."));

                BibliographyWithDocument bibliographyWithDocument = new BibliographyWithDocument(bibliographies[i], new Document(bibliographies[i].Title));
                // If the store returns an id twice, the first entry is kept.
                if (this.documents.ContainsKey(bibliographies[i].BibliographyId) == false)
                {
                    this.documents.Add(bibliographies[i].BibliographyId, bibliographyWithDocument);
                }
            }

            this.isDocumentReady = true;
        }

        public void DeleteFromAllFolder(Bibliography bibliograhy)
        {
            this.bibliographyBLL.Delete(bibliograhy);
            // Needs a cache built by an earlier search; removing the entry stops later searches
            // from matching the deleted record, and an absent id is ignored.
            this.documents.Remove(bibliograhy.BibliographyId);
        }

        /// <summary>
        /// 检查题录
        /// </summary>
        /// <param name="mainBib"></param>
        /// <param name="bibliographies"></param>
        public void CheckRepeatedBibliographies(Bibliography mainBib, List<Bibliography> bibliographies)
        {
            // 1.检查题录是否有修改，通过反射实现
            if (mainBib == null)
            {
                // Only mainBib is checked, and this throws before anything is deleted.
                throw new ArgumentNullException("Bibliography");
            }

            //  1.1 将题录中属性为空的加入到队列
            PropertyInfo[] mainBibProperties = mainBib.GetType().GetProperties();
            // Gathers the properties of mainBib whose current value is null.
            List<PropertyInfo> properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in mainBibProperties)
            {
                object objValue = property.GetValue(mainBib, null);
                if (objValue == null)
                {
                    properties.Add(property);   
                }
            }

            //  1.2 将原始题录队列中与队列存在的日期最大值取出来
            foreach (PropertyInfo property in properties)
            {
                DateTime minDate = new DateTime();
                for (int i = 0; i < bibliographies.Count; i++)
                {
                    Bibliography bibliography = bibliographies[i];
                    Type type = bibliography.GetType();
                    PropertyInfo propertyInfo = type.GetProperty(property.Name);
                    object objValue = propertyInfo.GetValue(bibliography, null);
                    if (objValue != null)
                    {
                        if (i == 0 || !(minDate > bibliography.DateCreated))
                        {
                            minDate = bibliography.DateCreated;
                        }
                    }
                }
            }
            
            // 2. 删除重复题录
            this.DeleteRepeatedBibliographies(mainBib, bibliographies);
          
        }

        //移动相关文件夹到原始题录，然后删除重复的题录
        private void DeleteRepeatedBibliographies(Bibliography mainBib, List<Bibliography> bibliographies)
        {
            //第一步先查该题录关联的文件夹
            QueryTerms queryTermsF = new QueryTerms();
            // Selects the folders whose FolderId is among the BibliographyXFolder rows of the main
            // bibliography, i.e. the folders it already belongs to. The list is read once and not
            // refreshed as links are added.
            queryTermsF.Add(new Term(typeof(Folder), "FolderId", new Term(typeof(BibliographyXFolder), "BibliographyId", mainBib.BibliographyId, MatchMode.Equals), MatchMode.In));
            List<Folder> folderMD = folderDAL.SelectItemSetByQueryTerms(queryTermsF, new SortOrder());


            // For each duplicate, its folder links are copied to the main bibliography first, and
            // only then is the duplicate deleted, so its folder membership survives the merge.
            foreach (Bibliography bibliography in bibliographies)
            {  
                //移动关联文件夹
                QueryTerms queryTerms = new QueryTerms();
                queryTerms.Add(new Term(typeof(Folder), "FolderId", new Term(typeof(BibliographyXFolder), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals), MatchMode.In));
                List<Folder> folderEL=folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());              
                
                foreach (Folder fromFolder in folderEL)
                {
                    // When the main bibliography belongs to no folder, each of the duplicate's
                    // folders is linked to it directly; a failed insert is ignored.
                    if (folderMD.Count == 0)
                    {
                        BibliographyXFolder link = new BibliographyXFolder();
                        link.BibliographyId = mainBib.BibliographyId;
                        link.FolderId = fromFolder.FolderId;
                        try
                        {
                            bibliographyXFolderDAL.Add(link);
                        }
                        catch
                        { }
                        continue;
                    }
                    // The link written is always main bibliography to fromFolder; toFolder only
                    // decides whether an attempt is made, and the break stops after the first
                    // success. If folderMD holds only fromFolder, nothing is written, since the
                    // main bibliography is already there.
                    foreach (Folder toFolder in folderMD)
                    {
                        //如果原始题录关联的文件夹ID不等于需要操作的当前文件夹,增加新关系时报错
                        if (toFolder.FolderId != fromFolder.FolderId)
                        {
                            BibliographyXFolder bibliographyXFolder = new BibliographyXFolder();
                            bibliographyXFolder.BibliographyId = mainBib.BibliographyId;
                            bibliographyXFolder.FolderId = fromFolder.FolderId;
                            try
                            {
                                bibliographyXFolderDAL.Add(bibliographyXFolder);
                                break;   //已成功添加
                            }
                            catch
                            { }
                        }
                    }
                }              
                //删除重复的题录
                this.bibliographyBLL.Delete(bibliography, true);
                // Needs a cache built by an earlier search; dropping the entry keeps later
                // searches from returning the deleted duplicate.
                this.documents.Remove(bibliography.BibliographyId);
            }

        }
    }
}
