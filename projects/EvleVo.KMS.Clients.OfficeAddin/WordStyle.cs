/*
 * Keeps the citation style state of the active document in a Word field coded "ADDIN
 * EvleVo.PublicStore", whose Data holds a serialized StyleInfo. Reads go through GetStyleInfo,
 * which deserializes that field. If the field is missing or unreadable, Check recreates it with
 * the server's default style and the version and rights text. The result is cached in
 * ActiveDocStyleInfo, and ChangeStyle and the UsingStyle setter write a new StyleInfo back to both
 * the field and the cache. GetInstance keeps one instance in Globals.Style per document key, so
 * the cache is dropped when the key changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Trace = System.Diagnostics.Trace;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 保存每个文档当前使用的样式，存储在创建的域中，每次文档更新后将新名称写入域中。
    /// </summary>
    public class WordStyle
    {
        /// <summary>
        /// Store field last found or created; GetStyleInfo and Check reset and refill it, and
        /// ChangeStyle writes through it.
        /// </summary>
        private Word.Field CurrentField;
        /// <summary>
        /// Cached StyleInfo; while it is null, each property getter reads the field again through
        /// GetStyleInfo.
        /// </summary>
        private StyleInfo ActiveDocStyleInfo;

        public string UsingStyleName
        {
            get
            {
                // The first name in StyleList is the current style, because ChangeStyle inserts
                // the chosen name at index 0; an empty list or any exception gives an empty
                // string.
                try
                {
                    StyleInfo styleInfo = null;
                    if (ActiveDocStyleInfo == null)
                    {
                        styleInfo = GetStyleInfo();
                    }
                    else
                    {
                        styleInfo = ActiveDocStyleInfo;
                    }
                    var list = styleInfo.StyleList;
                    return list.Count > 0 ? list[0] : string.Empty;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("获取样式: {0}", ex.Message);
                }
                return string.Empty;
            }
        }
        public List<string> UsedStyles
        {
            get
            {
                List<string> usedStyle = new List<string>();
                // Unlike UsingStyleName, this getter does not catch exceptions from GetStyleInfo,
                // so they reach the caller.
                if (ActiveDocStyleInfo == null)
                {
                    usedStyle = GetStyleInfo().StyleList;
                }
                else
                {
                    usedStyle = ActiveDocStyleInfo.StyleList;
                }
                return usedStyle;
            }
        }
        public StyleInfo UsingStyle
        {
            get
            {
                StyleInfo styleInfo = null;
                if (ActiveDocStyleInfo == null)
                {
                    styleInfo = GetStyleInfo();
                }
                else
                {
                    styleInfo = ActiveDocStyleInfo;
                }
                return styleInfo;
            }
            set
            {
                // A null value is ignored. The value is serialized into CurrentField, the store
                // field is looked up again and given the same data, and only then is the cache
                // updated. If any step throws, Check rebuilds the field with the default style
                // instead of the value.
                if (value != null)
                {
                    try
                    {
                        CurrentField.Data = Formatter<StyleInfo>.GetString(value);
                        Word.Field oField = null;
                        ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref oField);
                        oField.Data = CurrentField.Data;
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
            return new StyleInfo { StyleList = new List<string>() };
        }

        private FieldProcessor ProcessField = new FieldProcessor();
        private RemotingClient Connection = new RemotingClient();
        private string DocumentName = string.Empty;
        /// <summary>
        /// Rebuilds the store field from scratch: any existing one is deleted and a new one is
        /// created, and a failure to create it is reported in a message box. The new StyleInfo
        /// turns on the missing-file warning and client-sync flags, names the server's default
        /// style when it can be fetched, and adds version and rights text. It is then written to
        /// the field and cached.
        /// </summary>
        private StyleInfo Check()
        {
            lock ("__templock")
            {
                CurrentField = null;
                bool bExists = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                if (bExists)
                {
                    ProcessField.Delete("ADDIN EvleVo.PublicStore");
                    CurrentField = null;
                }
                if (!ProcessField.CreateField("ADDIN EvleVo.PublicStore", ref CurrentField))
                {
                    MessageBox.Show(Globals.ActiveWindow, "创建域失败，请关闭当前文档和EvleVo客户端后重试。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                StyleInfo styleInfo = new StyleInfo();

                //是否用到未找到引文中的文件警告
                styleInfo.IsUseMissingWarn = true;
                //是否用到连接客户端标识
                styleInfo.IsUseSynClient = true;
                //当前样式模本名称
                var style = Connection.GetStyle(GetStyleMode.Default);
                if (style == null)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法获取系统默认引文样式，请关闭当前文档和EvleVo客户端后重试。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                List<string> styleNames = new List<string>();
                // If GetStyle returned null the message is shown and the list is left empty.
                if (style != null)
                {
                    styleNames.Add(style.General.StyleName);
                }
                styleInfo.StyleList = styleNames;

                try
                {
                    List<KeyValuePair<string, string>> versionAndRight = new List<KeyValuePair<string, string>>();

                    // A count of -1 means no limit and is shown as 无限; an insert count of 50 with
                    // a proof-read count of -1 gives "允许插入题录数量：50；校对报告提示数量：无限。".
                    int proofreadCount = Connection.ProofReadNumber();//获取允许校对的题录数量
                    int addInCount = Connection.AddInNumber();//获取允许插入的题录数量
                    string version = Connection.GetVersion();//获取版本类型
                    string right = string.Format("允许插入题录数量：{0}；校对报告提示数量：{1}。",
                                                 addInCount == -1 ? "无限" : addInCount.ToString(),
                                                 proofreadCount == -1 ? "无限" : proofreadCount.ToString());

                    versionAndRight.Add(new KeyValuePair<string, string>(@"version", version));
                    versionAndRight.Add(new KeyValuePair<string, string>(@"right", right));
                    styleInfo.VersionAndRight = versionAndRight;

                }
                catch
                {
                    // If any of the three calls throws, VersionAndRight is left unset and only a
                    // message is shown; the rest of the StyleInfo is still written to the field.
                    MessageBox.Show(Globals.ActiveWindow, "无法获取当前软件版本和权限，请关闭当前文档和EvleVo客户端后重试。 ", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                CurrentField.Data = string.Empty;
                CurrentField.Data = Formatter<StyleInfo>.GetString(styleInfo);
                ActiveDocStyleInfo = styleInfo;
                return styleInfo;
            }
        }

        /// <summary>
        /// Shows a tray balloon titled 引文样式; the calling thread then sleeps 1.5 seconds before the
        /// icon is hidden, so the call blocks for that time.
        /// </summary>
        private static void BubblePrompt(string message)
        {
            NotifyIcon notifyIcon = new NotifyIcon();
            notifyIcon.Icon = Resources.Resources.EvleVo;
            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(5000, "引文样式", message, ToolTipIcon.Info);
            Thread.Sleep(1500);
            notifyIcon.Visible = false;
        }

        /// <summary>
        /// 首先看当前文档是否存入样式的域，如果存在，则读取确认当前正在使用的样式，一旦插入引文、校对引文或者单击单独选择样式，则可以更新样式
        /// </summary>
        /// <returns></returns>
        private StyleInfo GetStyleInfo()
        {
            StyleInfo styleInfo = new StyleInfo();
            CurrentField = null;

            // A document without the store field gets a tray notice and a freshly built default
            // from Check.
            bool bExists = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
            if (!bExists)
            {
                BubblePrompt("当前文档之前没有设定过引文样式，系统将使用默认引文样式。");
                styleInfo = Check();
            }
            else
            {
                // If the stored data cannot be deserialized, Check rebuilds the field and its
                // result is returned at once, skipping the server check below.
                try
                {
                    styleInfo = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                }
                catch
                {
                    return styleInfo = Check();
                }
                Journal style = null;
                // The stored style is confirmed with the server by name; an empty StyleList leaves
                // style null and is handled like a name the server does not know.
                if (styleInfo.StyleList.Count > 0)
                {
                    style = Connection.GetStyleByName(styleInfo.StyleList[0]);
                }
                if (style == null)
                {
                    DialogResult dialogResult = MessageBox.Show(Globals.ActiveWindow, "没有找到本文档采用的引文格式，请选择替换样式。", "EvleVo", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    // On OK, Check resets the field to the default, the style dialog is shown and
                    // the field is read again, so styleInfo holds whatever the dialog stored. On
                    // Cancel, or if that block throws, styleInfo stays as read from the field.
                    if (dialogResult == DialogResult.OK)
                    {
                        Check();
                        FormatBibilography formatBibilography = new FormatBibilography();
                        try
                        {
                            ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref CurrentField);
                            formatBibilography.ShowDialog();
                            styleInfo = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // Every path that reaches this point caches the result, including a default built by
            // Check.
            ActiveDocStyleInfo = styleInfo;
            return styleInfo;

        }

        /// <summary>
        /// 改变当前使用的样式的名称
        /// </summary>
        /// <returns>是否成功</returns>
        public bool ChangeStyle(string newName)
        {
            List<string> styleNames = new List<string>();
            StyleInfo styleInfo = new StyleInfo();
            try
            {
                // If CurrentField cannot be read, Check rebuilds it and its style info is used.
                styleInfo = Formatter<StyleInfo>.Deserializer(CurrentField.Data);
                styleNames = styleInfo.StyleList;
            }
            catch
            {
                styleInfo = Check();
                styleNames = styleInfo.StyleList;
            }

            // styleNames is the same list object as styleInfo.StyleList, so these edits change
            // styleInfo too. The chosen name moves to the front without duplicates: [A, B, C] with
            // B gives [B, A, C].
            if (styleNames.Contains(newName))
            {
                styleNames.Remove(newName);
            }
            styleNames.Insert(0, newName);
            // A tenth name appears only after the insert above, and removing index 9 keeps the
            // first nine.
            if (styleNames.Count > 9)
            {
                styleNames.RemoveAt(9);
            }

            ActiveDocStyleInfo = styleInfo;


            CurrentField.Data = string.Empty;
            CurrentField.Data = Formatter<StyleInfo>.GetString(styleInfo);

            Word.Field oField = null;
            // The store field is looked up again by its code and given the same data as
            // CurrentField.
            ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref oField);
            oField.Data = CurrentField.Data;
            return true;
        }

        /// <summary>
        /// 光标进入到当前文档时候，获取该文档的样式信息
        /// </summary>
        public static void GetInstance()
        {
            // A new instance with an empty cache is made when none exists or the current one
            // belongs to another document key.
            if (Globals.Style == null || Globals.Style.DocumentName != Globals.MemoryDataKey)
            {
                Globals.Style = new WordStyle();
                Globals.Style.DocumentName = Globals.MemoryDataKey;
            }
        }

        /// <summary>
        /// Reads the store field directly, without touching CurrentField or the cache; a missing
        /// field, unreadable data or an empty style list gives an empty string.
        /// </summary>
        public string GetDocStyle()
        {
            string docStyle = string.Empty;
            Word.Field field = null;
            bool bExists = ProcessField.GetFieldByCode("ADDIN EvleVo.PublicStore", ref field);
            if (bExists)
            {
                StyleInfo styleInfo = new StyleInfo();
                try
                {
                    styleInfo = Formatter<StyleInfo>.Deserializer(field.Data);
                    if (styleInfo.StyleList.Count > 0)
                    {
                        docStyle = styleInfo.StyleList[0];
                    }
                }
                catch
                {
                }
            }
            return docStyle;
        }
    }
}
