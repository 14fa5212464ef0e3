/*
 * Stores proofreading jobs (ProofRead) together with per-bibliography links that hold
 * XML-serialized EditorGroups and per-bibliography report text. The queries select jobs by
 * ReadState and ProofReadState and sort them by SubmitDate or by a property the caller names.
 * CreateProofRead, UpdateProofRead and DeleteProofRead run inside a TransactionScope and call
 * Complete only after their last write, so an exception before then leaves the scope uncompleted.
 * All three data objects are instance fields, bound to UserContext.Current.UserId when the
 * ProofReadBLL is constructed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.IO;
using System.Transactions;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Business
{
    using ProofRead = EvleVo.KMS.Clients.Model.ProofRead;
    public class ProofReadBLL
    {
        /// <summary>
        /// 校对RefLib访问
        /// </summary>
        private PhysicalData<ProofRead> proofReadDAL = PhysicalData<ProofRead>.GetInstance(UserContext.Current.UserId);
        
        /// <summary>
        /// 校对条目与校对RefLib条目关联访问
        /// </summary>
        private RelationshipData<BibliographyXProofRead> bibliographyXProofReadDAL = RelationshipData<BibliographyXProofRead>.GetInstance(UserContext.Current.UserId);


        /// <summary>
        /// CreateProofRead writes reports here and DeleteProofRead clears them.
        /// </summary>
        private PhysicalData<ProofReadReport> proofReadReportDAL = PhysicalData<ProofReadReport>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 获得新校对列表
        /// </summary>
        /// <returns></returns>
        public List<ProofRead> GetNotReadProofRead()
        {
            // Both terms apply: unread jobs that have not started, oldest submission first.
            QueryTerms terms = new QueryTerms(new Term(typeof(ProofRead), "ReadState", ReadState.Notread, MatchMode.Equals));
            terms.Add(new Term(typeof(ProofRead), "ProofReadState", ProofReadState.NotStart, MatchMode.Equals));
            SortOrder order = new SortOrder(new SortField(typeof(ProofRead), "SubmitDate", SortDirection.Ascending));
            return proofReadDAL.SelectItemSetByQueryTerms(terms, order);
        }

        /// <summary>
        /// 获得正在进行校对列表
        /// </summary>
        /// <returns></returns>
        public List<ProofRead> GetDoingProofRead()
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(ProofRead), "ProofReadState", ProofReadState.Doing, MatchMode.Equals));
            
            // An empty SortOrder is passed, so no sort field is requested.
            return proofReadDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        ///  获得所有校对列表
        /// </summary>
        /// <returns></returns>
        public List<ProofRead> GetProofRead()
        {
            // Each state gets its own QueryTerms, and each is added to orTerms with the flag true.
            // The states used are NotStart, Error and PassOffing, and the results come newest
            // SubmitDate first.
            QueryTerms terms = new QueryTerms(new Term(typeof
                (ProofRead), "ProofReadState", ProofReadState.NotStart, MatchMode.Equals));
            QueryTerms terms1 = new QueryTerms(new Term(typeof
                (ProofRead), "ProofReadState", ProofReadState.Error, MatchMode.Equals));
            QueryTerms terms2 = new QueryTerms(new Term(typeof
                (ProofRead), "ProofReadState", ProofReadState.PassOffing, MatchMode.Equals));
            QueryTerms terms3 = new QueryTerms(new Term(typeof
                (ProofRead), "ProofReadState", ProofReadState.Error, MatchMode.Equals));
            QueryTerms orTerms = new QueryTerms();
            orTerms.Add(terms, true);
            orTerms.Add(terms1, true);
            orTerms.Add(terms2, true);
            orTerms.Add(terms3, true);
            SortOrder order = new SortOrder(new SortField(typeof(ProofRead), "SubmitDate", SortDirection.Descending));
            return proofReadDAL.SelectItemSetByQueryTerms(orTerms, order);

        }

        /// <summary>
        /// 更具字段排序的
        /// </summary>
        /// <param name="filedName"></param>
        /// <param name="sortDirection"></param>
        /// <returns></returns>
        public List<ProofRead> GetProofRead(string filedName, SortDirection sortDirection)
        {
            ProofRead proofreadNew = new ProofRead();
            bool Isexist = false;
            // Only an exact, case-sensitive match against a public property name of ProofRead
            // passes. An unknown or differently cased name sorts by SubmitDate, so no other text
            // reaches SortField.
            foreach (PropertyInfo info in proofreadNew.GetType().GetProperties())
            {
                if (info.Name == filedName)
                {
                    Isexist = true;
                    break;
                }
            }
            if (!Isexist)
            {
                filedName = "SubmitDate";
            }
            // Selects jobs that have been read but not started.
            QueryTerms terms = new QueryTerms(new Term(typeof(ProofRead), "ReadState", ReadState.Already, MatchMode.Equals));
            terms.Add(new Term(typeof(ProofRead), "ProofReadState", ProofReadState.NotStart, MatchMode.Equals));
            SortOrder order = new SortOrder(new SortField(typeof(ProofRead), filedName, sortDirection));
            return proofReadDAL.SelectItemSetByQueryTerms(terms, order);
        }

        /// <summary>
        ///  获得一条正在校对的校对
        /// </summary>
        /// <returns></returns>
        public ProofRead GetProofReadByProofReadState()
        {
            //读取一条正在校对的校对
            QueryTerms terms = new QueryTerms(new Term(typeof(ProofRead), "ProofReadState", ProofReadState.Doing, MatchMode.Equals));
            // A Doing job is preferred, newest submission first. Failing that, the newest Error
            // job is returned, and null when neither exists.
            SortOrder order = new SortOrder(new SortField(typeof(ProofRead), "SubmitDate", SortDirection.Descending));
            List<ProofRead> list = proofReadDAL.SelectItemSetByQueryTerms(terms, order);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
//读取一条正在校对的校对时出现过错误
            QueryTerms errorTerms = new QueryTerms(new Term(typeof(ProofRead), "ProofReadState", ProofReadState.Error, MatchMode.Equals));
            list = proofReadDAL.SelectItemSetByQueryTerms(errorTerms, order);
            if (list != null && list.Count > 0)
            {
                return list[0];
            }
            return null;
        }

        /// <summary>
        /// 更新已读校对
        /// </summary>
        /// <param name="proofRead"></param>
        public void UpdateProofRead(ProofRead proofRead)
        {
            if (proofRead == null)
            {
                return;
            }
            // If Update throws, Complete is skipped and disposing the scope leaves the transaction
            // uncommitted.
            using (TransactionScope ts = new TransactionScope())
            {
                proofReadDAL.Update(proofRead);
                ts.Complete();
            }
        }

        /// <summary>
        /// 创建一条校对
        /// </summary>
        /// <param name="proofRead"></param>
        public void CreateProofRead(ProofRead proofRead, Dictionary<Guid, EditorGroups> id_templete, Dictionary<Guid, string> id_inrealtimeReport)
        {
            if (proofRead == null)
            {
                return;
            }
            // One scope covers the job row, its links and its reports.
            using (TransactionScope ts = new TransactionScope())
            {
                // 把以前同一文件名字的记录修改
                QueryTerms terms = new QueryTerms(new Term(typeof(ProofRead), "FilePath", proofRead.FilePath, MatchMode.Equals));
                List<ProofRead> list = proofReadDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                if (list != null && list.Count > 0)
                {
                    bool haschecked = false;
                    foreach (ProofRead pr in list)
                    {
                        // Every same-path job in the Error state is overwritten by the new one,
                        // which takes that job's ProofReadId. With several of them, the last one's
                        // id stays for the links and reports below. With none in Error, a new row
                        // is inserted even when same-path rows in other states exist.
                        if (pr.ProofReadState == ProofReadState.Error)
                        {
                            haschecked = true;
                            proofRead.ProofReadId = pr.ProofReadId;
                            proofReadDAL.Update(proofRead);
                        }
                    }
                    if (!haschecked)
                    {
                        proofReadDAL.Insert(proofRead);
                    }
                }
                else
                {
                    proofReadDAL.Insert(proofRead);
                }

                // 写校对条目与校对模板的关联记录
                if (id_templete != null)
                {
                    // Created once and reused for every entry. Each EditorGroups value is
                    // serialized into memory and stored as a UTF-8 decoded string.
                    XmlSerializer serializer = new XmlSerializer(typeof(EditorGroups));
                    foreach (KeyValuePair<Guid, EditorGroups> keyValue in id_templete)
                    {
                        String editorGroup = string.Empty;
                        using (MemoryStream stream = new MemoryStream())
                        {
                            serializer.Serialize(stream, keyValue.Value);
                            stream.Position = 0;
                            editorGroup = Encoding.UTF8.GetString(stream.ToArray());
                        }

                        BibliographyXProofRead BxP = new BibliographyXProofRead();
                        BxP.BiliographyId = keyValue.Key;
                        // This reads the id after the branch above, so when an Error row was
                        // overwritten, the links attach to that reused id.
                        BxP.ProofReadId = proofRead.ProofReadId;
                        BxP.EditorGroups = editorGroup;

                        CreateBibliographyXProofRead(BxP);
                    }
                }
                //写实时报告
                if (id_inrealtimeReport != null)
                {
                    foreach (KeyValuePair<Guid, string> keyvalue in id_inrealtimeReport)
                    {
                        ProofReadReport pReport = new ProofReadReport();
                        // Every report gets a fresh id; FieldName tags it as a real-time report.
                        pReport.ProofReadReportId = Guid.NewGuid();
                        pReport.BibliographyId = keyvalue.Key;
                        pReport.Report = keyvalue.Value;
                        pReport.FieldName = "inrealtimeReport";
                        pReport.ProofReadId = proofRead.ProofReadId;
                        proofReadReportDAL.Insert(pReport);
                    }
                }

                // Reached only when every insert and update above succeeded.
                ts.Complete();
            }

        }

        /// <summary>
        /// 创建一条校对条目与校对模板关联的记录
        /// </summary>
        /// <param name="BxP"></param>
        private void CreateBibliographyXProofRead(BibliographyXProofRead BxP)
        {
            //先判断是否有这条校对模板信息
            QueryTerms terms = new QueryTerms(new Term(typeof(BibliographyXProofRead), "BiliographyId", BxP.BiliographyId, MatchMode.Equals));
            // A link is identified by the pair BiliographyId and ProofReadId. When a link for the
            // pair already exists, Remove is called with the new object before Add.
            terms.Add(new Term(typeof(BibliographyXProofRead), "ProofReadId", BxP.ProofReadId, MatchMode.Equals));
            List<BibliographyXProofRead> list = bibliographyXProofReadDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            if (list != null && list.Count > 0)
            {// 有就删除
                bibliographyXProofReadDAL.Remove(BxP);
            }
            
            //插入
            bibliographyXProofReadDAL.Add(BxP);
           
        }

        /// <summary>
        /// 删除校对
        /// </summary>
        /// <param name="proofRead"></param>
        public void DeleteProofRead(ProofRead proofRead)
        {
            if (proofRead == null)
            {
                return;
            }
            // Links and reports are removed before the job itself, all in one scope that is
            // completed only at the end.
            using (TransactionScope ts = new TransactionScope())
            {
                //首先删除校对条目与校对模板关联的所有记录
                List<BibliographyXProofRead> links = bibliographyXProofReadDAL.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(BibliographyXProofRead), "ProofReadId", proofRead.ProofReadId, MatchMode.Equals)), new SortOrder());
                foreach (BibliographyXProofRead BxP in links)
                {
                    bibliographyXProofReadDAL.Remove(BxP);
                }
                 //删除报告对应的记录
                proofReadReportDAL.Delete(proofRead.ProofReadId);
                //删除校对
                proofReadDAL.Delete(proofRead.ProofReadId);
                //完成
                ts.Complete();
            }
        }

        /// <summary>
        /// 根据校对的ID查询出校对条目与校对模板关联的记录
        /// </summary>
        /// <param name="proofReadId"></param>
        /// <returns></returns>
        public List<BibliographyXProofRead> GetBibliographyXProofReadBYProofReadId(Guid proofReadId)
        {
            // Returns every link for one job, with each link's EditorGroups still as XML text.
            QueryTerms terms = new QueryTerms(new Term(typeof(BibliographyXProofRead), "ProofReadId", proofReadId, MatchMode.Equals));
            return bibliographyXProofReadDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            
        }



    }
}
