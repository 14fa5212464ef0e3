/*
 * Runs repair passes on a background thread that re-send bibliography metadata and re-bind
 * full-text attachments, with each pass gated by its own Setting flag. StartProcess runs the
 * bibliography pass before the full-text pass and clears each flag after its attempt, so the flag
 * is cleared even when that pass throws.
 */
using System;
using System.IO;
using System.Threading;
using EvleVo.KMS.Clients.EsriUlity;

namespace EvleVo.KMS.Clients.Business.RemedySyn
{
    public class RemedySyn
    {

        //------------图文数据补偿机制----------------
        private static BibliographyBLL bibBLL = new BibliographyBLL();
        public static void StartProcess()
        {
            // IsBackground lets the process exit without waiting for this thread, and errors from
            // either pass are swallowed inside it.
            new Thread(() => { 
                //每次更新解析器，其中有一个参数控制条目是否需要全部重新提交
                try
                {
                    if (Setting.IsSynBib)
                    {
                        BibSynProcess();//问题原因导致，原来所有书目数据及附属数据上传
                    }
                }
                catch { }
                Setting.IsSynBib = false;
                //每次更新解析器，控制全文是否需要全部重新提交
                try
                {
                    if (Setting.IsSynFullText)
                    {
                        FullTextProcess();  //问题原因导致，原来上传所有全文内容
                    }
                }
                catch { }
                Setting.IsSynFullText = false;
            }) {IsBackground = true}.Start();
        }

        /// <summary>
        /// 书目元数据补偿
        /// </summary>
        private static void BibSynProcess() {
           // Every bibliography returned for a fixed date window is sent again as an Insert.
           var list= bibBLL.GetBibliographyByDate(new DateTime(2017,11,10), new DateTime(2017, 11, 22)); //目前bug书目有问题集合
            foreach (var item in list)
            {
                BibliographyBLL.SynchronizationBibliography(Model.OperationType.Insert, item.BibliographyId);
            }

        }

        /// <summary>
        /// 全文补偿 ------附件同步思路---解除全文路径绑定
        /// </summary>
        private static void FullTextProcess() 
        {
            // One try wraps the whole loop, so the first exception ends the pass for all remaining
            // bibliographies and is only logged.
            var fileBibList = bibBLL.GetUploadFileBibliographies();
            try
            {
                foreach (var bib in fileBibList)
                {
                    // Entries whose local full-text file no longer exists are skipped entirely.
                    if (File.Exists(bib.LocalFulltext))
                    {
                        // 1.有全文地址 2.没有fileID
                        if (bib.FileId != Guid.Empty)
                        {
                            //调用全文交换池 1.判断是否存在于对象存储 2.如果存在 size=0 也删掉 3.如果不存在，需要：解绑，再绑定
                            var fileStoragekey = GetKey(bib.FileId);
                            var size = AliyunClient.GetFileSize(fileStoragekey);
                            // A zero-size object is deleted, and the bibliography is then unbound
                            // and rebound below in this pass.
                            if (size == 0)
                            {
                                AliyunClient.DeleteFile(fileStoragekey);
                            }
                            // A positive size leaves the binding untouched. Otherwise FileId is
                            // cleared and saved before AddFileXBib binds the local file again.
                            if ( size <= 0) //size=-1 则是不存在
                            { //解绑 置为Guid.Empty file_id  
                                bib.FileId = Guid.Empty;
                                bibBLL.UpdateBibliography(bib);
                                //绑定附件
                                FileXBibBll.AddFileXBib(bib.BibliographyId, bib.LocalFulltext);
                            }
                        }
                        else
                        {// 绑定附件
                            FileXBibBll.AddFileXBib(bib.BibliographyId, bib.LocalFulltext);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write("FullTextProcess同步出错:" + ex.Message + "," + ex.StackTrace);
            }
        }


        /// <summary>
        /// Builds the storage key from the 32-digit N form of the id, whose first three digit pairs
        /// become directories. Example: an id whose N form starts with 0a1b2c gives
        /// FullText/0a/1b/2c/ followed by all 32 digits.
        /// </summary>
        private static string GetKey(Guid fileId)
        {
         
            var alikey = "FullText/" + fileId.ToString("N").Substring(0, 2) + "/" + fileId.ToString("N").Substring(2, 2) + "/" + fileId.ToString("N").Substring(4, 2);
            return alikey + "/" + fileId.ToString("N");
        }


    }
}
