/*
 * Reads and updates the citation style settings of a WPS document. A StyleInfo's StyleList holds
 * style names with the current style first, and the parsed value is cached in ActiveDocStyleInfo.
 * Reads use that cache first and otherwise call GetStyleInfo, which parses the field or falls back
 * to Check. Check deletes and recreates the field and writes a fresh StyleInfo with the server's
 * default style and the version and rights text. ChangeStyle and the UsingStyle setter serialize
 * through Formatter into CurrentField and then also into a freshly looked-up field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;

using BubblePrompt = System.Windows.Forms.NotifyIcon;
using EvleVo.KMS.Clients;
using System.Threading;
using System.Diagnostics;
using Word = Microsoft.Office.Interop.Word;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Keeps the document's citation style as a serialized StyleInfo in the hidden field "ADDIN
    /// EvleVo.PublicStore".
    /// </summary>
    public class WpsStyle
    {
        /// <summary>
        /// 当前文档引文样式
        /// </summary>
        public string UsingStyleName
        {
            // Any exception while loading, including one from GetStyleInfo, is traced and yields
            // an empty name; an empty style list also yields an empty name.
            get 
            {
                try
                {
                    StyleInfo localStyle = null;
                    if (this.ActiveDocStyleInfo == null)
                    {
                        localStyle = this.GetStyleInfo();
                    }
                    else
                    {
                        localStyle = this.ActiveDocStyleInfo;
                    }
                    List<string> lst = localStyle.StyleList;
                    return lst.Count > 0 ? lst[0] : string.Empty;
                }
                catch(Exception ex)
                {
                    Trace.TraceError("获取样式: {0}", ex.Message);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike UsingStyleName, this getter has no catch, so load errors reach the caller. The
        /// list returned is the cached object itself, so changing it changes the cache.
        /// </summary>
        public List<string> UsedStyles
        {
            get
            {
                List<string> list = new List<string>();
                if (this.ActiveDocStyleInfo == null)
                { list = this.GetStyleInfo().StyleList; }
                else
                {
                    list = this.ActiveDocStyleInfo.StyleList;
                }
                return list;
            }
        }

        public StyleInfo UsingStyle
        {
            get
            {
                StyleInfo localStyle = null;
                if (this.ActiveDocStyleInfo == null)
                { localStyle = this.GetStyleInfo(); }
                else
                {
                    localStyle = this.ActiveDocStyleInfo;
                }
                return localStyle;
            }
            // Null is ignored. The value is written to CurrentField, which is found first if it is
            // not yet known, and then copied to a fresh lookup of the same field code. Any
            // exception makes Check rebuild the field with the default style, and the given value
            // is then not stored.
            set
            {
                if (value != null)
                {
                    try
                    {
                        if (CurrentField == null)
                        {
                            ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                        }
                        CurrentField.Data = Formatter<StyleInfo>.GetString(value);

                        Word.Field fld = null;
                        ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref fld);

                        fld.Data = CurrentField.Data;
                        this.ActiveDocStyleInfo = value;
                    }
                    catch
                    {
                        this.Check();
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty style list with the other members left at StyleInfo's defaults; nothing
        /// is written to the document.
        /// </summary>
        public static StyleInfo CreateDefaultStyle()
        {
            StyleInfo style = new StyleInfo();
            style.StyleList = new List<string>();
            return style;
        }

        /// <summary>
        /// 对引文样式域的基本检查
        /// </summary>
        private StyleInfo Check()
        {
            // The lock is on an interned string literal, so rebuilds by different instances run
            // one at a time.
            lock ("__templock")
            {
                #region 检查样式域是否存在，如不存在，则创建
                // An existing field is deleted and a new one created, so any earlier StyleInfo in
                // the document is discarded rather than merged.
                this.CurrentField = null;
                bool exist = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                if (exist)
                {
                    ProcessField.Delete("ADDIN EvleVo.PublicStore");
                    CurrentField = null;
                }

                if (!ProcessField.CreateField("ADDIN EvleVo.PublicStore", ref CurrentField))
                {
                    MessageBox.Show(WpsGlobals.ActiveWindow, "创建域失败，请关闭当前文档和EvleVo客户端后重试。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                #endregion

                StyleInfo styleInfo = new StyleInfo();
                styleInfo.IsUseMissingWarn = true;
                styleInfo.IsUseSynClient = true;

                Ixririo.EvleVo.Model.RefStyle.Journal journal = Connection.GetStyle(GetStyleMode.Default);
                if (journal == null)
                {
                    MessageBox.Show(WpsGlobals.ActiveWindow, "无法获取系统默认引文样式，请关闭当前文档和EvleVo客户端后重试。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                List<string> styleList = new List<string>();
                // If the default style is null, the message box has been shown and the list is
                // left empty.
                if (journal != null)
                    styleList.Add(journal.General.StyleName);
                styleInfo.StyleList = styleList;
                try
                {
                    List<KeyValuePair<string, string>> version = new List<KeyValuePair<string, string>>();
                    int prCount = Connection.ProofReadNumber();
                    int refCount = Connection.AddInNumber();
                    string ver = Connection.GetVersion();
                    // A count of -1 is shown as unlimited and any other number as it is; e.g. 50
                    // and -1 give 50 insertable records and unlimited proofreading prompts.
                    string rightString = string.Format("允许插入题录数量：{0}；校对报告提示数量：{1}。", refCount == -1 ? "无限" : refCount.ToString(), prCount == -1 ? "无限" : prCount.ToString());
                    version.Add(new KeyValuePair<string, string>("version", ver));
                    version.Add(new KeyValuePair<string, string>("right", rightString));
                    styleInfo.VersionAndRight = version;
                }
                catch
                {
                    // If any of the three calls fails, VersionAndRight stays unset and the style
                    // info is still written.
                    MessageBox.Show(WpsGlobals.ActiveWindow, "无法获取当前软件版本和权限，请关闭当前文档和EvleVo客户端后重试。 ", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                CurrentField.Data = string.Empty;

                CurrentField.Data = Formatter<StyleInfo>.GetString(styleInfo);
                this.ActiveDocStyleInfo = styleInfo;
                return styleInfo;
            }
        }

        /// <summary>
        /// Asks for a 5000 ms tray balloon but hides the icon after 1.5 s, blocking the calling
        /// thread for that time.
        /// </summary>
        private static void BubblePrompt(string message)
        {
            BubblePrompt bp = new BubblePrompt();
            bp.Icon = Resources.Resources.EvleVo;
            bp.Visible = true;
            bp.ShowBalloonTip(5000, "引文样式", message, ToolTipIcon.Info);
            Thread.Sleep(1500);
            bp.Visible = false;
        }

        private WpsFieldProcessor ProcessField = new WpsFieldProcessor();
        /// <summary>
        /// Field last found or created for the style store; GetStyleInfo and Check reset it, and
        /// ChangeStyle reads through it.
        /// </summary>
        private Field CurrentField = null;
        private RemotingClient Connection = new RemotingClient();
        /// <summary>
        /// Document key set by GetInstance, used to tell apart instances for different documents.
        /// </summary>
        private string DocumentName = string.Empty;
        /// <summary>
        /// Once set, the getters return this cached value and stop reading the field.
        /// </summary>
        private StyleInfo ActiveDocStyleInfo = null;

        /// <summary>
        /// Parses the style field, and a missing field or data that fails to parse is rebuilt by
        /// Check. When the first listed style is not found on the server, or the list is empty, the
        /// user is asked to pick a replacement. OK rebuilds the field, shows the formatting dialog
        /// and parses the field again, ignoring errors; Cancel keeps the parsed value. The result
        /// is cached in ActiveDocStyleInfo.
        /// </summary>
        private StyleInfo GetStyleInfo()
        {
            StyleInfo retValue = new StyleInfo();
            CurrentField = null;
            bool exist = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
            if (!exist)
            {
                BubblePrompt("当前文档之前没有设定过引文样式，系统将使用默认引文样式。");
                retValue = this.Check();
            }
            else
            {
                try
                {
                    retValue = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                }
                catch
                {
                    return retValue = this.Check();
                }

                Ixririo.EvleVo.Model.RefStyle.Journal style = null;
                if (retValue.StyleList.Count > 0)
                {
                    style = Connection.GetStyleByName(retValue.StyleList[0]);
                }
                if (style == null)
                {
                    if (MessageBox.Show(WpsGlobals.ActiveWindow, "没有找到本文档采用的引文格式，请选择替换样式。", "EvleVo", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    {
                        this.Check();
                        FormatBibilography formatEndNoteForm = new FormatBibilography();
                        try
                        {
                            ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                            formatEndNoteForm.ShowDialog();
                            retValue = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                        }
                        catch
                        {

                        }
                    }
                }
            }

            this.ActiveDocStyleInfo = retValue;
            return retValue;
        }

        /// <summary>
        /// 变更引文样式
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool ChangeStyle(string newName)
        {
            List<string> styles = new List<string>();
            StyleInfo styleInfo = new StyleInfo();
            try
            {
                // A null CurrentField also throws here and is handled by the catch, since Check
                // assigns CurrentField.
                styleInfo = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                styles = styleInfo.StyleList;
            }
            catch
            {
                // If deserializing fails, the field is rebuilt and the name is inserted into the
                // rebuilt style list.
                styleInfo = Check();
                styles = styleInfo.StyleList;
            }
            if (styles.Contains(newName))
            {
                styles.Remove(newName);
            }
            styles.Insert(0, newName);
            if (styles.Count > 9)
            {
                styles.RemoveAt(9);
            }

            this.ActiveDocStyleInfo = styleInfo;

            CurrentField.Data = string.Empty;

            CurrentField.Data = Formatter<StyleInfo>.GetString(styleInfo);


            Word.Field fld = null;
            ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref fld);

            fld.Data = CurrentField.Data;

            return true;
        }

        /// <summary>
        /// Creates a new instance whenever the cached one belongs to a different document. The
        /// check compares against WpsGlobals.MemoryDataKey, which the new instance stores.
        /// </summary>
        public static void GetInstance()
        {
            if (WpsGlobals.Style == null || WpsGlobals.Style.DocumentName != WpsGlobals.MemoryDataKey)
            {
                WpsGlobals.Style = new WpsStyle();
                WpsGlobals.Style.DocumentName = WpsGlobals.MemoryDataKey;
            }
        }
        /// <summary>
        /// Reads the field directly, without the cache and without any rebuild; a missing field, an
        /// empty list or data that fails to parse all give an empty string.
        /// </summary>
        public string GetDocStyle()
        {
            string style = string.Empty;
            Word.Field StyleInfoField = null;
            bool exist = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref StyleInfoField);
            if (exist)
            {
                StyleInfo styleInfo = new StyleInfo();
                try
                {
                    styleInfo = Formatter<StyleInfo>.Deserializer(StyleInfoField.Data);
                    if (styleInfo.StyleList.Count > 0)
                    {
                        style = styleInfo.StyleList[0];
                    }
                }
                catch
                {
                }
            }
            return style;
        }
    }
}
