/*
 * Fetches styles changed on the server since a stored timestamp and inserts the new ones into the
 * local store on a background thread. DownLoadStyleStart creates an instance and runs GetStyle on
 * its own thread. GetStyle asks the server for styles using the session id and
 * Setting.StyleLastUpdate, then maps each entry to a local Model.Style and inserts it when no
 * local style has the same name. It then advances Setting.StyleLastUpdate so the next run asks
 * only for later changes, all inside one TransactionScope.
 */
using EvleVo.KMS.Clients.Business;
using System;
using System.Threading;
using System.Transactions;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.ClientMessage;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;

namespace EvleVo.KMS.Clients.Business
{
    public class DownLoadStyle
    {
        private ApplicationConfiguration temp_ApplicationConfiguration;
        private SynchronizeProcess temp_SynchronizeProcess;
        private StyleBLL temp_StyleBLL;
        /// <summary>
        /// Server result of the latest GetStyle run; it is kept in a field but read only inside
        /// that method.
        /// </summary>
        Ixririo.EvleVo.Model.Style[] styleArray_Server;
        public DownLoadStyle()
        {
            temp_ApplicationConfiguration = new ApplicationConfiguration();
            temp_SynchronizeProcess=new SynchronizeProcess();
            temp_StyleBLL=new StyleBLL();
        }

        private void GetStyle()
        {
            // Every insert in the loop joins this scope. If any step throws, Complete is skipped
            // and disposing the scope rolls the inserts back, while the empty catch keeps the
            // thread from ending with an unhandled exception.
            using (TransactionScope ts = new TransactionScope())
            {
                try
                {
                    styleArray_Server = temp_SynchronizeProcess.GetStyleListByLastUpdateDate(UserContext.SessionId, Setting.StyleLastUpdate);
                    if (styleArray_Server.Length > 0)
                    {
                        for (int i = 0; i < styleArray_Server.Length; i++)
                        {
                            Model.Style style_new = new Model.Style();
                            style_new.NFStyleId = styleArray_Server[i].StyleId;
                            style_new.JournalId = styleArray_Server[i].JournalId;
                            style_new.Type = styleArray_Server[i].Type.ToString();
                            style_new.Name = styleArray_Server[i].Name;
                            style_new.TemplateFilename = styleArray_Server[i].TemplateFileName;
                            style_new.DateCreated = styleArray_Server[i].DateCreated;
                            style_new.LastUpdate = styleArray_Server[i].LastUpdate;
                            style_new.IsFavorite = false;
                            style_new.IsSystem = false;
                            // Styles are matched by name only, so a server style whose name
                            // already exists locally is skipped and later server edits to it are
                            // not applied here. Each new row gets a fresh Guid.
                            if (temp_StyleBLL.GetStyleByName(style_new.Name).Count == 0)
                            {
                                temp_StyleBLL.InsertSyle(style_new, System.Guid.NewGuid());
                            }
                            // The watermark takes the LastUpdate of the final array element, not
                            // the largest value in the array.
                            if (i == styleArray_Server.Length - 1)
                            {
                                Setting.StyleLastUpdate = style_new.LastUpdate;
                            }
                        }
                    }
                    ts.Complete();
                }
                catch
                {
                }
            }
        }

        public static void DownLoadStyleStart()
        {
           
            DownLoadStyle temp_DownLoadStyle = new DownLoadStyle();
            Thread thread = new Thread(temp_DownLoadStyle.GetStyle);
            thread.Name = "DownLoadStyle";
            // As a background thread it does not keep the process alive, and the caller gets no
            // result or completion signal.
            thread.IsBackground = true;
            thread.Start();
        }

      

    }
}
