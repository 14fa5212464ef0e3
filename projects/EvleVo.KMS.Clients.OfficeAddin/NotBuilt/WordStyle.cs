/*
 * Reads and writes a document's citation-style state through FieldProcessor, stored as
 * Formatter<StyleInfo> text in the field data. Getters use the ActiveDocStyleInfo cache and
 * otherwise fall back to GetStyleInfo. GetStyleInfo parses the field or, when the field is missing
 * or unreadable, calls Check to recreate it with the server's default style plus version and
 * rights text from RemotingClient. ChangeStyle and the UsingStyle setter write through
 * CurrentField, which GetStyleInfo or Check sets; when it is unset or unreadable, they fall back
 * to Check. GetInstance keeps one WordStyle in Globals.Style for each Globals.MemoryDataKey.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using System.Diagnostics;
using System.Threading;
using EvleVo.KMS.Clients;
using Ixririo.EvleVo.Model.RefStyle;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Keeps one document's citation style list in the hidden field "ADDIN EvleVo.PublicStore",
    /// and caches the parsed StyleInfo after the first read.
    /// </summary>
    public class WordStyle
    {
        private FieldProcessor ProcessField = new FieldProcessor();
        private RemotingClient Connection = new RemotingClient();
        /// <summary>
        /// Holds the field located by the last GetStyleInfo or Check; ChangeStyle and the
        /// UsingStyle setter write through it.
        /// </summary>
        Word.Field CurrentField = null;
        /// <summary>
        /// Once set, getters return this parsed copy without reading the document again. Check,
        /// ChangeStyle and the UsingStyle setter replace it.
        /// </summary>
        StyleInfo ActiveDocStyleInfo = null;
        /// <summary>
        /// Compared with Globals.MemoryDataKey in GetInstance to decide whether to replace the
        /// instance.
        /// </summary>
        private string DocumentName = string.Empty;

        public string UsingStyleName
        {
            get
            {
                try
                {
                    StyleInfo usingstyle = null;
                    if (ActiveDocStyleInfo == null)
                    {
                        usingstyle = GetStyleInfo();
                    }
                    else
                    {
                        usingstyle = ActiveDocStyleInfo;
                    }
                    List<string> usedstyles = usingstyle.StyleList;
                    // Index 0 is the style in use, because ChangeStyle inserts the newest choice
                    // there. An empty list gives string.Empty. Any exception is traced and also
                    // gives string.Empty.
                    return (usedstyles.Count > 0) ? usedstyles[0] : string.Empty;
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.TraceError("获取样式: {0}", e.Message);
                }
                return string.Empty;
            }
        }

        public List<string> UsedStyles
        {
            get 
            {
                List<string> usedstyles = new List<string>();
                // Unlike UsingStyleName, exceptions from GetStyleInfo are not caught here. The
                // returned list is the cached StyleInfo's own list, so changing it changes the
                // cache.
                if (ActiveDocStyleInfo == null)
                {
                    usedstyles = GetStyleInfo().StyleList;
                }
                else
                {
                    usedstyles = ActiveDocStyleInfo.StyleList;
                }
                return usedstyles;
            }
        }

        public StyleInfo UsingStyle
        {
            get
            {
                StyleInfo usingstyle = null;
                if (ActiveDocStyleInfo == null)
                {
                    usingstyle = GetStyleInfo();
                }
                else
                {
                    usingstyle = ActiveDocStyleInfo;
                }
                return usingstyle;
            }
            set
            {
                // A null value is ignored. On success, CurrentField and the field found again by
                // code both receive the same text, and the cache is replaced. On any exception,
                // including a null CurrentField, Check rebuilds the default state and value is not
                // kept.
                if (value != null)
                {
                    try
                    {
                        CurrentField.Data = Formatter<StyleInfo>.GetString(value);
                        Word.Field currfield = null;
                        ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref currfield);
                        currfield.Data = CurrentField.Data;
                        ActiveDocStyleInfo = value;
                    }
                    catch
                    {
                        Check();
                    }
                }
            }
        }

        public static StyleInfo CreateDefaultStyle()
        {
            return new StyleInfo()
              {
                  StyleList = new List<string>()
              };
        }

        /// <summary>
        /// Resets the document to the default state. The new StyleInfo has both flags set, and its
        /// list holds only the server's default style name, or nothing when GetStyle returns null.
        /// It makes several remote calls and may show error boxes.
        /// </summary>
        private StyleInfo Check()
        {
            lock ("__templock")
            {
                CurrentField = null;
                bool currentfield = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                if (currentfield == true)
                {
                    // An existing field is deleted rather than reused, so its previous data is
                    // discarded.
                    ProcessField.Delete("ADDIN EvleVo.PublicStore");
                    CurrentField = null;
                }
                if (!ProcessField.CreateField("ADDIN EvleVo.PublicStore", ref CurrentField))
                    MessageBox.Show(Globals.ActiveWindow, "创建域失败，请关闭当前文档和EvleVo客户端后重试。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                StyleInfo Check = new StyleInfo();
                Check.IsUseMissingWarn = true;
                Check.IsUseSynClient = true;
                // A null default is reported to the user, and the style list is left empty.
                Journal defaultstyle = Connection.GetStyle(GetStyleMode.Default);
                if (defaultstyle == null)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法获取系统默认引文样式，请关闭当前文档和EvleVo客户端后重试。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                List<string> styles = new List<string>();
                if (defaultstyle != null)
                    styles.Add(defaultstyle.General.StyleName);
                Check.StyleList = styles;
                try
                {
                    List<KeyValuePair<string, string>> versionandright = new List<KeyValuePair<string, string>>();
                    int appcount = Connection.ProofReadNumber();
                    int addincount = Connection.AddInNumber();
                    string version = Connection.GetVersion();
                    // -1 is shown as 无限. For example, addincount -1 and appcount 20 produce text
                    // naming 无限 for inserts and 20 for reports.
                    string right = String.Format("允许插入题录数量：{0}；校对报告提示数量：{1}。", addincount == -1 ? "无限" : addincount.ToString(), appcount == -1 ? "无限" : appcount.ToString());
                    versionandright.Add(new KeyValuePair<string, string>("version", version));
                    versionandright.Add(new KeyValuePair<string, string>("right", right));
                    Check.VersionAndRight = versionandright;
                }
                catch
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法获取当前软件版本和权限，请关闭当前文档和EvleVo客户端后重试。 ", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                CurrentField.Data = string.Empty;
                CurrentField.Data = Formatter<StyleInfo>.GetString(Check);
                ActiveDocStyleInfo = Check;
                return Check;
            }
        }

        private static void BubblePrompt(string message)
        {
            NotifyIcon notify = new NotifyIcon();
            notify.Icon = global::EvleVo.KMS.Clients.Resources.Resources.EvleVo;
            notify.Visible = true;
            // The calling thread sleeps 1500 ms before the icon is hidden again.
            notify.ShowBalloonTip(5000, "引文样式", message, ToolTipIcon.Info);
            System.Threading.Thread.Sleep(1500);
            notify.Visible = false;
        }

        private StyleInfo GetStyleInfo()
        {
            StyleInfo style = new StyleInfo();
            CurrentField = null;
            bool currentfield = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
            // With no field yet, the user is notified and Check writes the default state.
            if (currentfield == false)
            {
                BubblePrompt("当前文档之前没有设定过引文样式，系统将使用默认引文样式。");
                style = Check();
                return style;
            }
            else
            {
                try
                {
                    // Unreadable field data is handled like a missing field and replaced through
                    // Check.
                    style = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                }
                catch
                {
                    return style = Check();
                }
                Journal journalstyle = null;
                // An empty style list leaves journalstyle null, so it takes the same path as a
                // style name the server cannot find.
                if (style.StyleList.Count > 0)
                {
                    journalstyle = Connection.GetStyleByName(style.StyleList[0]);
                }
                // If the user confirms, Check resets the field, the FormatBibilography dialog is
                // shown, and the field is located and parsed again afterwards. On Cancel, or if
                // the re-read throws, the style first read from the field is kept and cached.
                if (journalstyle == null && MessageBox.Show(Globals.ActiveWindow, "没有找到本文档采用的引文格式，请选择替换样式。", "EvleVo", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    Check();
                    FormatBibilography FormatWindow = new FormatBibilography();
                    try
                    {
                        ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                        FormatWindow.ShowDialog();
                        style = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                    }
                    catch { }
                }
            }
            ActiveDocStyleInfo = style;
            return style;
        }

        public bool ChangeStyle(string newName)
        {
            List<string> styles = new List<string>();
            StyleInfo system = new StyleInfo();
            try
            {
                // CurrentField is null if this instance has not read the field yet. The resulting
                // exception leads to Check, which sets it.
                system = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                styles = system.StyleList;
            }
            catch
            {
                system = Check();
                styles = system.StyleList;
            }
            // Keeps a most-recently-used order. For [A, B, C] and newName B, B is removed and
            // reinserted to give [B, A, C]; a tenth entry is dropped, so at most nine remain.
            if (styles.Contains(newName))
                styles.Remove(newName);
            styles.Insert(0, newName);
            if (styles.Count > 9)
                styles.RemoveAt(9);

            // styles is the same list object as system.StyleList, so the edits above are already
            // in system.
            ActiveDocStyleInfo = system;
            CurrentField.Data = string.Empty;
            CurrentField.Data = Formatter<StyleInfo>.GetString(system);
            Word.Field currfield = null;
            ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref currfield);
            currfield.Data = CurrentField.Data;
            return true;
        }

        public static void GetInstance()
        {
            // Replaces Globals.Style with a new WordStyle, whose cache is empty, when there is
            // none or it belongs to another MemoryDataKey. Otherwise the existing instance and its
            // cache are kept.
            if (Globals.Style == null || Globals.Style.DocumentName != Globals.MemoryDataKey)
            {
                Globals.Style = new WordStyle();
                Globals.Style.DocumentName = Globals.MemoryDataKey;
            }
        }

        /// <summary>
        /// 得到文档样式。
        /// </summary>
        /// <returns></returns>
        public string GetDocStyle()
        {
            string style = string.Empty;
            // This local CurrentField hides the member field, so the method reads the document
            // directly and leaves the instance's field and cache untouched.
            Word.Field CurrentField = null;
            bool currentfield = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
            if (currentfield == true)
            {
                StyleInfo styleinfo = new StyleInfo();
                try
                {
                    styleinfo = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                    // Returns string.Empty when there is no field, the list is empty or parsing
                    // fails.
                    if(styleinfo.StyleList.Count > 0)
                    {
                        style = styleinfo.StyleList[0];
                    }
                }
                catch { }
            }
            return style;
        }
    }
}
