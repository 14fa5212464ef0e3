using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Style = EvleVo.KMS.Clients.Model.Style;
using File = System.IO.File;
using Application = EvleVo.KMS.Clients.Configuration.Application;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;


namespace EvleVo.KMS.Clients.Business
{
    public class StyleBLL
    {
        /// <summary>
        /// Static initializers run once, the first time StyleBLL is used, so these data objects are
        /// bound to the UserId current at that moment; a later change of UserContext.Current does
        /// not rebind them.
        /// </summary>
        private static PhysicalData<Style> StyleDAL = PhysicalData<Style>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
        private static RelationshipData<CitationDatabaseXStyle> citationDatabaseXStyleDAL = RelationshipData<CitationDatabaseXStyle>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
        private static RelationshipData<FieldXStyle> fieldXStyleDAL = RelationshipData<FieldXStyle>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
        /// <summary>
        /// GetStyleByCitationDatabaseAndName and GetStyleByCitationData declare a local
        /// CitationDatabaseBLL with the same name, which hides this field inside those methods.
        /// </summary>
        private static CitationDatabaseBLL citationBll = new CitationDatabaseBLL();
        private static FieldBLL fieldBll = new FieldBLL();

        /// <summary>
        /// 返回所有样式
        /// </summary>
        /// <returns></returns>
        public List<Style> GetStyles()
        {
            // An empty QueryTerms and SortOrder apply no filter and no explicit sort, so the order
            // is whatever the data layer returns, apart from the default style being swapped to
            // the front.
            return CitationDatabaseNameFormat( StyleDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder()));
        }

        /// <summary>
        /// 返回选中的样式
        /// </summary>
        /// <param name="styleId"></param>
        /// <returns></returns>
        public Style GetStyle(Guid styleId)
        {
            // Returns the single row as stored, without the default-style reordering applied by
            // the list methods.
            return StyleDAL.SelectItemByItemId(styleId);
        }

        /// <summary>
        /// 根据样式名称查询样式，返回样式列表
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public List<Style> GetStylesByName(string styleName)
        {
            //创建查询主语句
            QueryTerms queryMain = new QueryTerms(new Term(typeof(Style), "Name", styleName, MatchMode.Contains));
            // Contains matches any name that includes the given text, so "GB" finds every style
            // whose name has GB anywhere in it.
            return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, new SortOrder()));
        }
        public List<Style> GetStyleByName(string styleName)
        {
            //创建查询主语句
            QueryTerms queryMain = new QueryTerms(new Term(typeof(Style), "Name", styleName, MatchMode.Equals));
            // Equals requires the whole name to match, yet a list is still returned because
            // nothing here keeps style names unique.
            return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, new SortOrder()));
        }

        public List<Style> GetStyleByType(string type)
        {
            //创建查询主语句
            QueryTerms queryMain = new QueryTerms(new Term(typeof(Style), Style.FieldsName.Type, type, MatchMode.Equals));
            // The type is matched exactly against the stored label, such as the labels
            // CopyStyleToData writes from the journal's StyleType.
            return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, new SortOrder()));
        }

        /// <summary>
        /// 根据学科编号查询与学科关联的样式
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public List<Style> GetStyleByFieldId(Guid fieldId)
        {
            // Child fields are loaded first so styles linked to any child of the field can be
            // included alongside styles linked to the field itself.
            List<Field> fields = fieldBll.GetChildrenFields(fieldId);
            QueryTerms queryMain = new QueryTerms();
            // An In term whose value is a FieldXStyle term selects styles whose StyleId appears
            // among link rows with that FieldId.
            Term term1 = new Term(typeof(Style), Style.FieldsName.StyleId,
                                 new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, fieldId, MatchMode.Equals),
                                 MatchMode.In);
            queryMain.Add(term1);
            // With no child fields, the query holds only the parent field's term.
            if (fields.Count > 0)
            {
                Term term;
                foreach (Field field in fields)
                {
                    term = new Term(typeof(Style), Style.FieldsName.StyleId,
                    new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, field.FieldId, MatchMode.Equals),
                    MatchMode.In);
                    // Each child term is added with the flag set to true, unlike the parent term
                    // above, which is added without it; how the terms combine is decided by
                    // QueryTerms.
                    queryMain.Add(term, true);
                }
            }
            return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, new SortOrder()));
        }

        public List<Style> GetStyleByFieldAndName(string styleName)
        {
            QueryTerms queryMain = new QueryTerms();
            //根据学科ID获取学科并添加学科参数
            List<Field> fields = fieldBll.GetFields();
            // If there are no fields at all, no field group is added and only the name filter
            // below applies.
            if (fields.Count > 0)
            {
                QueryTerms queryTerms2 = new QueryTerms();
                Term term;
                foreach (Field field in fields)
                {
                    term = new Term(typeof(Style), Style.FieldsName.StyleId,
                    new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, field.FieldId, MatchMode.Equals),
                    MatchMode.In);
                    queryTerms2.Add(term, true);
                }
                // The field terms are collected in their own QueryTerms and added as one nested
                // group, so the name term added next stands beside the group rather than among its
                // flagged terms.
                queryMain.Add(queryTerms2);
            }
            queryMain.Add(new Term(typeof(Style), Style.FieldsName.Name, styleName, MatchMode.Contains));
            return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, new SortOrder()));
        }

        public List<Style> GetStyleByField()
        {
            List<Field> fields = fieldBll.GetFields();
            QueryTerms queryMain = new QueryTerms();
            if (fields.Count > 0)
            {
                Term term;
                foreach (Field field in fields)
                {
                    term = new Term(typeof(Style), Style.FieldsName.StyleId,
                    new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, field.FieldId, MatchMode.Equals),
                    MatchMode.In);
                    queryMain.Add(term, true);
                }
                // The query is run only when at least one field exists.
                return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, new SortOrder()));
            }
            // Returns null rather than an empty list when there are no fields, so callers need a
            // null check.
            return null;
        }

        public List<Style> GetStyleByStow()
        {
            QueryTerms qt = new QueryTerms();
            // IsFavorite is compared with the number 1.
            qt.Add(new Term(typeof(Style), Style.FieldsName.IsFavorite, 1, MatchMode.Equals));
            SortOrder so = new SortOrder();
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        public List<Style> GetStyleByIsSelf()
        {
            QueryTerms qt = new QueryTerms();
            qt.Add(new Term(typeof(Style), Style.FieldsName.IsSelf, 1, MatchMode.Equals));
            SortOrder so = new SortOrder();
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        public List<Style> GetStyleByCitationDatabase(Guid citationDatabaseId)
        {
            // Selects styles whose StyleId appears among CitationDatabaseXStyle link rows for the
            // given citation database.
            QueryTerms qt = new QueryTerms(new Term(typeof(Style), Style.FieldsName.StyleId,
                            new Term(typeof(CitationDatabaseXStyle), CitationDatabaseXStyle.FieldsName.CitationDatabaseId, citationDatabaseId, MatchMode.Equals)
                            , MatchMode.In));
            SortOrder so = new SortOrder();
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        /// <summary>
        /// 添加新的样式
        /// </summary>
        /// <param name="style"></param>
        /// <param name="styleId"></param>
        public void InsertSyle(Style style, Guid styleId)
        {
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            if (styleId == Guid.Empty)
            {
                // An empty GUID is rejected with ArgumentNullException, the same exception used
                // for a null style.
                throw new ArgumentNullException("styleId");
            }
            style.StyleId = styleId;
            StyleDAL.Insert(style);
        }

        /// <summary>
        /// 更新样式
        /// </summary>
        /// <param name="style"></param>
        public void UpdateStyle(Style style)
        {
            if (style == null)
            {
                throw new ArgumentNullException("style");
            }
            StyleDAL.Update(style);
        }

        /// <summary>
        /// 删除样式
        /// </summary>
        /// <param name="styleId"></param>
        public void DelStyle(Guid styleId)
        {
            // An empty GUID is rejected with ArgumentNullException before any delete is attempted.
            if (styleId == Guid.Empty)
            {
                throw new ArgumentNullException("styleId");
            }
            StyleDAL.Delete(styleId);
        }

        /// <summary>
        /// 根据名称查询样式
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public List<Style> GetStyleByNameAndStow(string styleName)
        {
            QueryTerms qt = new QueryTerms();
            qt.Add(new Term(typeof(Style), Style.FieldsName.IsFavorite, 1, MatchMode.Equals));
            qt.Add(new Term(typeof(Style), Style.FieldsName.Name, styleName, MatchMode.Contains));
            SortOrder so = new SortOrder();
            // Results are sorted by name ascending, but CitationDatabaseNameFormat then swaps the
            // default style to the front, which moves the first sorted style into the default
            // style's old slot.
            so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        /// <summary>
        /// 根据名称查询自定义样式
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public List<Style> GetStyleByNameAndIsSelf(string styleName)
        {
            QueryTerms qt = new QueryTerms();
            // IsSelf is compared with the boolean true here, while GetStyleByIsSelf compares it
            // with 1.
            qt.Add(new Term(typeof(Style), Style.FieldsName.IsSelf, true, MatchMode.Equals));
            qt.Add(new Term(typeof(Style), Style.FieldsName.Name, styleName, MatchMode.Contains));
            SortOrder so = new SortOrder();
            so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        /// <summary>
        /// 根据样式名称和样式类型查询样式
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<Style> GetStyleByNameAndType(string name, string type)
        {
            QueryTerms qt = new QueryTerms();
            qt.Add(new Term(typeof(Style), Style.FieldsName.Type, type, MatchMode.Equals));
            qt.Add(new Term(typeof(Style), Style.FieldsName.Name, name, MatchMode.Contains));
            SortOrder so = new SortOrder();
            so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        /// <summary>
        /// 根据数据库编号及样式名称查询样式
        /// </summary>
        /// <param name="citationDatabaseId"></param>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public List<Style> GetStyleByCitationDatabaseIdAndName(Guid citationDatabaseId, string styleName)
        {
            // Combines the citation-database link filter with a partial name match and sorts by
            // name.
            QueryTerms qt = new QueryTerms(new Term(typeof(Style), Style.FieldsName.StyleId,
                            new Term(typeof(CitationDatabaseXStyle), CitationDatabaseXStyle.FieldsName.CitationDatabaseId, citationDatabaseId, MatchMode.Equals)
                            , MatchMode.In));
            qt.Add(new Term(typeof(Model.Style), Model.Style.FieldsName.Name, styleName, MatchMode.Contains));
            SortOrder so = new SortOrder();
            so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(qt, so);
            return CitationDatabaseNameFormat(list);
        }

        /// <summary>
        /// 根据学科编号及样式名称查询样式
        /// </summary>
        /// <param name="fieldId"></param>
        /// <param name="styleName"></param>
        /// <returns></returns>
      public List<Style> GetStyleByFieldIdAndName(Guid fieldId, string styleName)
        {
            List<Field> fields = fieldBll.GetChildrenFields(fieldId);
            QueryTerms queryMain = new QueryTerms();
            // When the field has children, the parent term and every child term go into one nested
            // group, each added with the flag set to true, and that group sits beside the name
            // filter.
            if (fields.Count > 0)
            {
                Term term1 = new Term(typeof(Style), Style.FieldsName.StyleId,
                    new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, fieldId, MatchMode.Equals),
                    MatchMode.In);
                QueryTerms queryTerms2 = new QueryTerms();
                queryTerms2.Add(term1, true);

                Term term;
                foreach (Field field in fields)
                {
                    term = new Term(typeof(Style), Style.FieldsName.StyleId,
                    new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, field.FieldId, MatchMode.Equals),
                    MatchMode.In);
                    queryTerms2.Add(term, true);

                }
                queryMain.Add(queryTerms2);
            }
            else
            {
                // Without children, the parent field's term is added directly to the main query.
                Term term1 = new Term(typeof(Style), Style.FieldsName.StyleId,
                   new Term(typeof(FieldXStyle), Model.FieldXStyle.FieldsName.FieldId, fieldId, MatchMode.Equals),
                   MatchMode.In);
                queryMain.Add(term1);
            }
            queryMain.Add(new Term(typeof(Style), Style.FieldsName.Name, styleName, MatchMode.Contains));
            SortOrder so = new SortOrder();
            so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
            List<Style> list = StyleDAL.SelectItemSetByQueryTerms(queryMain, so);
            return CitationDatabaseNameFormat(list);
        }

        /// <summary>
        /// 根据引文数据库及样式名称查询样式
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public List<Style> GetStyleByCitationDatabaseAndName(string styleName)
        {
            CitationDatabaseBLL citationBll = new CitationDatabaseBLL();
            List<Model.CitationDatabase> citations = citationBll.GetCitationDatabases();
            QueryTerms qt = new QueryTerms();
            Term term;
            foreach (Model.CitationDatabase cita in citations)
            {
                term = new Term(typeof(Style), Style.FieldsName.StyleId,
                    new Term(typeof(CitationDatabaseXStyle), Model.CitationDatabaseXStyle.FieldsName.CitationDatabaseId,
                             cita.CitationDatabaseId, MatchMode.Equals), MatchMode.In);
                // Each citation database contributes one In term over its link rows, added with
                // the flag set to true.
                qt.Add(term, true);
            }
            QueryTerms queryMain = new QueryTerms();
            // If no citation databases exist, only the name filter applies, so styles not linked
            // to any database are returned as well.
            if (qt.Count > 0)
            {
                queryMain.Add(qt);
            }
            queryMain.Add(new Term(typeof(Model.Style), Model.Style.FieldsName.Name, styleName, MatchMode.Contains));
            SortOrder so = new SortOrder();
            so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
            return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(queryMain, so));
        }
        public List<Style> GetStyleByCitationData()
        {
            CitationDatabaseBLL citationBll = new CitationDatabaseBLL();
            List<Model.CitationDatabase> citations = citationBll.GetCitationDatabases();
            // The query runs only when at least one citation database exists.
            if (citations.Count > 0)
            {
                QueryTerms query = new QueryTerms();
                Term term;
                foreach (Model.CitationDatabase cita in citations)
                {
                    term = new Term(typeof(Style), Style.FieldsName.StyleId,
                        new Term(typeof(CitationDatabaseXStyle), Model.CitationDatabaseXStyle.FieldsName.CitationDatabaseId,
                                 cita.CitationDatabaseId, MatchMode.Equals), MatchMode.In);
                    query.Add(term, true);
                }
                SortOrder so = new SortOrder();
                so.Add(new SortField(typeof(Style), Style.FieldsName.Name, SortDirection.Ascending));
                return CitationDatabaseNameFormat(StyleDAL.SelectItemSetByQueryTerms(query, so));
            }
            // Returns null rather than an empty list when there are no citation databases.
            return null;
        }

        /// <summary>
        /// 检查样式名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public List<Style> CheckStyleName(string name)
        {
            // Exact name match with no reordering; CopyStyleToData uses it to choose between
            // updating an existing row and inserting a new one.
            QueryTerms qt = new QueryTerms();
            qt.Add(new Term(typeof(Style), Style.FieldsName.Name, name, MatchMode.Equals));
            SortOrder so = new SortOrder();
            Style style = new Style();
            return StyleDAL.SelectItemSetByQueryTerms(qt, so);
        }

        /// <summary>
        /// Seeds styles from the bundled .nfs files. A file with no same-named copy in the user's
        /// Styles folder is deserialized, registered in the database (updated if the name exists,
        /// inserted if not) and written to the user folder. A file that already has a user copy
        /// only gets a database row if none exists by that name. Every failure is caught per file,
        /// so one bad file never stops the rest.
        /// </summary>
        public static void CopyStyleToData()
        {
            string root = string.Format(@"{0}\Data", System.Windows.Forms.Application.StartupPath);
            string[] files = Directory.GetFiles(root, "*.nfs");
            string styleFile = UserContext.Current.Directory + @"\Styles";
            if (!Directory.Exists(styleFile))
            {
                // The Styles folder is created up front so the File.Create call below does not
                // fail on a missing directory.
                Directory.CreateDirectory(styleFile);
            }
            foreach (string f in files)
            {
                try
                {
                    // The leading backslash lets name be appended straight to styleFile to form
                    // the target path.
                    string name = @"\" + Path.GetFileName(f);
                    if (!File.Exists(styleFile + name))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Journal));
                        using (XmlTextReader r = new XmlTextReader(f))
                        {
                            // Setting XmlResolver to null stops the reader from resolving external
                            // resources referenced by the style file.
                            r.XmlResolver = null;
                            Journal journal = serializer.Deserialize(r) as Journal;
                            if (journal != null)
                            {
                                Style style = new Style();
                                Guid tempStyleId = Guid.NewGuid();
                                style.DateCreated = DateTime.Now;
                                style.LastUpdate = DateTime.Now;
                                style.StyleId = tempStyleId;
                                // Strips the backslash and the extension: for "\GB.nfs"
                                // LastIndexOf(".") is 3, so Substring(1, 2) yields "GB".
                                style.Name = name.Substring(1, name.LastIndexOf(".") - 1);
                                // Type stays unset for any StyleType other than the four mapped
                                // here.
                                switch (journal.General.Type)
                                {
                                    case StyleType.Journal:
                                        style.Type = "期刊";
                                        break;
                                    case StyleType.Degree:
                                        style.Type = "学位论文";
                                        break;
                                    case StyleType.Conference:
                                        style.Type = "会议";
                                        break;
                                    case StyleType.Institute:
                                        style.Type = "学会/机构";
                                        break;
                                }

                                // The journal's StyleName is set to the file's base name, so the
                                // copy written below has the same file name as the source and
                                // takes the else branch on later runs.
                                journal.General.StyleName = style.Name;
                                StyleBLL sBll = new StyleBLL();
                                style.IsSelf = false;
                                style.IsSystem = true;
                                List<Style> list = sBll.CheckStyleName(style.Name);
                                if (list != null && list.Count > 0)
                                {
                                    // The existing row's Guid is copied onto the new object so the
                                    // update targets that row; the first match is used if several
                                    // share the name.
                                    style.Guid = list[0].Guid;
                                    StyleDAL.Update(style);     //如果样式名存在则更新
                                }
                                else
                                {
                                    StyleDAL.Insert(style);     //添加新样式
                                }

                                try
                                {
                                    // Both timestamps are reset so the user copy records when it
                                    // was seeded.
                                    journal.General.CreateDateTime = DateTime.Now;
                                    journal.General.UpdatedDateTime = DateTime.Now;
                                    XmlSerializer serializer_ = new XmlSerializer(journal.GetType());
                                    string target = UserContext.Current.Directory + @"\Styles\" + journal.General.StyleName + ".nfs";
                                    using (FileStream stream = File.Create(target))
                                    {
                                        serializer_.Serialize(stream, journal);
                                    }
                                }
                                catch (Exception)
                                {
                                    // A failure writing the user copy skips to the next file, but
                                    // the database row saved above is kept.
                                    continue;
                                }
                            }
                        }
                    }
                    else
                    {
                        StyleBLL sBll = new StyleBLL();

                        Style style = new Style();
                        Guid tempStyleId = Guid.NewGuid();
                        style.DateCreated = DateTime.Now;
                        style.LastUpdate = DateTime.Now;
                        style.StyleId = tempStyleId;
                        style.IsSelf = false;
                        style.IsSystem = true;
                        style.Name = name.Substring(1, name.LastIndexOf(".") - 1);
                        // An existing row with this name means the file was already registered,
                        // and nothing more is done for it.
                        List<Style> list = sBll.CheckStyleName(style.Name);
                        if (list == null || list.Count == 0)
                        {
                            StyleSerializationBLL SS = new StyleSerializationBLL();
                            // The type is read from the user's copy through StyleSerializationBLL;
                            // if that returns null, the row is still inserted without a type.
                            Journal JOURNAL = SS.StyleDeserialization(style.Name);
                            if (JOURNAL != null)
                            {
                                switch (JOURNAL.General.Type)
                                {
                                    case StyleType.Journal:
                                        style.Type = "期刊";
                                        break;
                                    case StyleType.Degree:
                                        style.Type = "学位论文";
                                        break;
                                    case StyleType.Conference:
                                        style.Type = "会议";
                                        break;
                                    case StyleType.Institute:
                                        style.Type = "学会/机构";
                                        break;
                                }
                            }
                            StyleDAL.Insert(style);//添加新样式
                        }
                    }

                }
                catch
                {
                    // Any exception for this file, including a deserialization failure, is
                    // swallowed so the loop moves on to the next file.
                    continue;
                }
            }
        }

        /// <summary>
        /// 样式查询结果按首选项进行排序
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private List<Style> CitationDatabaseNameFormat(List<Style> list)
        {
            // Swaps every style whose name equals Setting.DefaultStyle into index 0 and returns
            // the same list. For [A, B, C] with default C, i = 2 swaps to give [C, B, A]. A match
            // at index 0 swaps with itself. With two matches, as in [A, D1, D2], the first swap
            // gives [D1, A, D2] and the second gives [D2, A, D1]. The list must not be null, since
            // list.Count is read directly.
            Style style = new Style();
            string styleName = Setting.DefaultStyle;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Name == styleName)
                {
                    style = list[0];
                    list[0] = list[i];
                    list[i] = style;
                }
            }
            return list;
        }

        /// <summary>
        /// 读取记住的跨学科检索样式名称
        /// </summary>
        /// <returns></returns>
        public List<string> GetChoiceStyleName()
        {
            string path = UserContext.Current.Directory + "\\ChoiceStyle.xml";
            if (!File.Exists(path))
            {
                // When no file has been saved yet, these two style names are returned as the
                // default choice.
                return new List<string> { "国标7714-2005顺序编码制", "国标7714-2005作者出版年制" };
            }
            XmlSerializer xs = new XmlSerializer(typeof(List<string>));
            using (XmlTextReader reader = new XmlTextReader(path))
            {
                // No external resources are resolved while the saved name list is read.
                reader.XmlResolver = null;
                // The as cast yields null if the file does not deserialize to a List<string>, and
                // a malformed file throws from Deserialize.
                return xs.Deserialize(reader) as List<string>;
            }
        }

        /// <summary>
        /// Writes to the same path with the same List&lt;string&gt; serialization that
        /// GetChoiceStyleName reads, so a saved list is returned by the next read.
        /// </summary>
        public void SaveChoiceStyleName(List<string> styleNameSection)
        {
            try
            {
                string path = UserContext.Current.Directory + "\\ChoiceStyle.xml";
                XmlSerializer xs = new XmlSerializer(styleNameSection.GetType());
                // FileMode.Create replaces any earlier file completely rather than appending.
                using (FileStream fs = new FileStream(path, FileMode.Create))
                    xs.Serialize(fs, styleNameSection);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, including the NullReferenceException raised when
                // styleNameSection is null, so the caller is never told that saving failed.
                EventLogProcess.Write(ex);
            }
        }
    }
}
