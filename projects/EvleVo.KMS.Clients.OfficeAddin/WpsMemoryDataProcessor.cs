/*
 * Keeps the in-memory citation records of each open document in order, answers lookups on them,
 * and renumbers them when a citation field is inserted into the active Word document. The records
 * live in WpsGlobals.DictMemoryData, keyed either by document path plus backslash plus name or by
 * WpsGlobals.MemoryDataKey. The Find* predicates take their target from private properties that
 * the caller sets just before List.Find or FindAll, so a setting and its search must stay
 * together. An insertion computes a field logic id from the field before it and a physics id from
 * the records on its page. The existing ids at or above those values are then shifted up by one.
 * ReadFieldsInDoc and ReadDocument collect the document's ADDIN fields into WpsGlobals.Fields and
 * give repeated citation field codes a fresh Guid.
 */
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 内存数据处理类
    /// </summary>
    public class WpsMemoryDataProcessor
    {
        /// <summary>
        /// Json解析器
        /// </summary>
        private JsonParser _jsonParser = new JsonParser();
        /// <summary>
        /// 参考文献列表生成器
        /// </summary>
        private ReferenceListGenerator referenceListGenerator = new ReferenceListGenerator(WpsButtonEventController.Connection.GetJournalName);
        /// <summary>
        /// 按FieldLogicId排序的比较器
        /// </summary>
        public class MemoryDataFieldLogicSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// 比较实现
            /// </summary>
            /// <param name="x">参与比较的对象</param>
            /// <param name="y">参与比较的另一个对象</param>
            /// <returns>比较的整数</returns>
            public int Compare(MemoryData x, MemoryData y)
            {
                // Orders records by field logic id in ascending order; a null record throws.
                return x.FieldLogicID.CompareTo(y.FieldLogicID);
            }
        }

        /// <summary>
        /// 先按FieldLogicID、再按BOrderInField排序的比较器
        /// </summary>
        public class MemoryDataBibLogicSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// 比较实现
            /// </summary>
            /// <param name="x">参与比较的对象</param>
            /// <param name="y">参与比较的另一个对象</param>
            /// <returns>比较的整数</returns>
            public int Compare(MemoryData x, MemoryData y)
            {
                // The field logic id decides first; for example, (2,5) comes before (3,1).
                int result = x.FieldLogicID.CompareTo(y.FieldLogicID);
                // On a tie the position inside the field decides, so (2,3) comes before (2,5).
                return result != 0 ? result : x.BOrderInField.CompareTo(y.BOrderInField);
            }
        }
        /// <summary>
        /// 按插入参考文献号码升序或者按插入参考文献号码降序
        /// </summary>
        public class MemoryDataBLogicIDSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// True gives ascending BLogicID order and false gives descending order; the value is
            /// fixed at construction.
            /// </summary>
            private bool _direct;
            /// <summary>
            /// 构造器
            /// </summary>
            /// <param name="direct">真,表示升序,否则反之</param>
            public MemoryDataBLogicIDSorter(bool direct)
            {
                this._direct = direct;
            }

            /// <summary>
            /// 比较实现
            /// </summary>
            /// <param name="x">参与比较的对象</param>
            /// <param name="y">参与比较的另一个对象</param>
            /// <returns>比较的整数</returns>
            public int Compare(MemoryData x, MemoryData y)
            {
                if (_direct)
                    return x.BLogicID.CompareTo(y.BLogicID);
                // Swapping the operands reverses the order, so ids 1 and 4 sort as 4 then 1.
                return y.BLogicID.CompareTo(x.BLogicID);
            }
        }
        /// <summary>
        /// 按BOrderInField排序的比较器
        /// </summary>
        public class MemoryDataBOrderInFieldIDSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// 比较实现
            /// </summary>
            /// <param name="x">参与比较的对象</param>
            /// <param name="y">参与比较的另一个对象</param>
            /// <returns>比较的整数</returns>
            public int Compare(MemoryData x, MemoryData y)
            {
                // Orders the citations of one field by their position in it; GetMemoryDataReocrd
                // applies this to a filtered copy.
                return x.BOrderInField.CompareTo(y.BOrderInField);
            }
        }

        /// <summary>
        /// 比较器,已经field中按BPhysicsID进行升序排序
        /// </summary>
        public class MemoryDataBPhysicsIDInFieldIDSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// 比较实现
            /// </summary>
            /// <param name="x">参与比较的对象</param>
            /// <param name="y">参与比较的另一个对象</param>
            /// <returns>比较的整数</returns>
            public int Compare(MemoryData x, MemoryData y)
            {
                // GenerateAuthorYearDispText uses this order, so the record with the smaller
                // BPhysicsID gets the earlier suffix letter.
                return x.BPhysicsID.CompareTo(y.BPhysicsID);
            }
        }

        /// <summary>
        /// 按作者和年份排序的比较器
        /// </summary>
        public class MemoryDataAuthorYearSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// 比较实现
            /// </summary>
            /// <param name="x">参与比较的对象</param>
            /// <param name="y">参与比较的另一个对象</param>
            /// <returns>比较的整数</returns>
            public int Compare(MemoryData x, MemoryData y)
            {
                // Author text and year are joined with no separator, and a null part formats as
                // empty; for example, "Li" and "2005" become "Li2005".
                string compareObj1 = string.Format("{0}{1}", x.AuthorDisplayText, x.PublishYear);
                string compareObj2 = string.Format("{0}{1}", y.AuthorDisplayText, y.PublishYear);
                // string.CompareTo is culture-sensitive, so "Li2005" sorts before "Li2010" and
                // accented names follow culture rules.
                return compareObj1.CompareTo(compareObj2);
            }
        }


        /// <summary>
        /// 对内存中的数据进行排序
        /// </summary>
        /// <param name="docName">文档名称</param>
        public void Sort(string docName)
        {
            // An unknown document is ignored rather than raising an error, unlike
            // GetMemoryDataReocrd.
            if (!WpsGlobals.DictMemoryData.ContainsKey(docName))
                return;
            // List.Sort is not stable, so this second sort decides the final order by comparing
            // FieldLogicID first and BOrderInField second.
            List<MemoryData> m_listData = WpsGlobals.DictMemoryData[docName];
            m_listData.Sort(new MemoryDataFieldLogicSorter());
            m_listData.Sort(new MemoryDataBibLogicSorter());
        }

        /// <summary>
        /// 获取内存中某个域信息
        /// </summary>
        /// <param name="docName">文档名称</param>
        /// <param name="fieldId">域ID</param>
        /// <returns>返回该域信息列表</returns>
        public List<MemoryData> GetMemoryDataReocrd(string docName, Guid fieldId)
        {
            // This starts empty; a matching document replaces it with the FindAll result.
            List<MemoryData> lstData = new List<MemoryData>();
            if (!WpsGlobals.DictMemoryData.ContainsKey(docName))
            {
                // An unknown document name is an error here, while Sort and
                // GetFieldLogicIdByFieldId return quietly.
                throw new ArgumentException("未能为该Word文档提供格式化要求,原因：没有找到该文档路径对应的Word文件");
            }
            List<MemoryData> lisAll = WpsGlobals.DictMemoryData[docName];

            // FindBibliographyByFieldId reads its target from this property, so it is set right
            // before FindAll and reset to Guid.Empty afterwards.
            FindFieldIdParameter = fieldId;
            lstData = lisAll.FindAll(FindBibliographyByFieldId);
            FindFieldIdParameter = Guid.Empty;
            // FindAll returns a new list, so sorting by BOrderInField leaves the stored list's
            // order unchanged.
            lstData.Sort(new MemoryDataBOrderInFieldIDSorter());
            return lstData;
        }
        /// <summary>
        /// 传递参数将找到的域中,参考文献组合域作者列表和年份字段与指定的参考文献的作者和年份都相同的组合域信息列表
        /// </summary>
        /// <param name="biblioraphy">参考文献域数据</param>
        /// <returns>true表示找到,false表示未找到</returns>
        public bool FindBibliographyByAuthorAndYear(MemoryData biblioraphy)
        {
            // This matches only when both the author text and the year equal the search values
            // under ordinal == comparison; two null years also match.
            if (biblioraphy.AuthorDisplayText == FindNameParameter && biblioraphy.PublishYear == FindYearParameter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 传递参数将找到的参考文献Id,参考文献组合域作者列表和年份字段与指定的参考文献的参考文献ID相同的组合域信息列表
        /// </summary>
        /// <param name="biblioraphy">参考文献域数据</param>
        /// <returns>true表示找到,false表示未找到</returns>
        public bool FindBibliographyById(MemoryData biblioraphy)
        {
            // The Guid is compared with the value that GetSameAuthorAndYearRecord sets just before
            // its Find call.
            if (biblioraphy.BibliographyID == FindBibliographyIdParameter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 传递参数将找到的参考文献组合域信息列表
        /// </summary>
        /// <param name="region">参考文献域数据</param>
        /// <returns>true表示找到,false则相反</returns>
        public bool FindBibliographyByFieldId(MemoryData region)
        {
            // This holds for every citation record of the field whose id GetMemoryDataReocrd
            // stored.
            if (region.FieldID == FindFieldIdParameter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 待查的参考文献的Id,仅是作为传递参数
        /// </summary>
        private Guid FindBibliographyIdParameter { get; set; }
        /// <summary>
        /// 待查的参考文献的作者序列的组合字符串,仅是作为传递参数
        /// </summary>
        private string FindNameParameter { get; set; }
        /// <summary>
        /// 待查的参考文献的年份字段,仅是作为传递参数
        /// </summary>
        private string FindYearParameter { get; set; }
        /// <summary>
        /// 待查的组合域的Id,仅是作为传递参数
        /// </summary>
        private Guid FindFieldIdParameter { get; set; }

        #region 判重

        /// <summary>
        /// 从内存指定的文档指定的参考文献与指定的参考类表域列表进行查重,若已经有该参考文献（最顶级，非子文献）则应该给出提示并退出确认窗口，反之则反之。
        /// </summary>
        /// <param name="documentName">文档名称</param>
        /// <param name="bibliographyId">参考文献的Id</param>
        /// <returns>true-如果发现插入的参考文献已经存在,则提供待插入参考文献的在域中的使用情况,false则反之</returns>
        public List<MemoryData> GetSameAuthorAndYearRecord(string documentName, Guid bibliographyId)
        {
            // The key is the active document's path plus documentName, so callers pass the name
            // with a leading backslash; a key that is not present throws KeyNotFoundException.
            List<MemoryData> topLevelReference = WpsGlobals.DictMemoryData[WpsGlobals.ActiveDocument.Path + documentName];
            List<MemoryData> result = new List<MemoryData>();
            FindBibliographyIdParameter = bibliographyId;
            // The first record of that bibliography supplies the author and year that define the
            // group.
            MemoryData addReference = topLevelReference.Find(FindBibliographyById);
            FindBibliographyIdParameter = Guid.Empty;
            // When the bibliography has no record in this document, an empty list is returned.
            if (addReference != null)
            {
                //找到要插入的参考文献的最顶级参考文献的作者和年份的信息
                FindNameParameter = addReference.AuthorDisplayText;
                FindYearParameter = addReference.PublishYear;
                // The result includes the records of bibId itself and of every other bibliography
                // with the same author text and year, across all fields.
                result = topLevelReference.FindAll(FindBibliographyByAuthorAndYear);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 生成年份显示文本，例如，2005b
        /// </summary>
        /// <param name="bibId">参考文献Id</param>
        /// <param name="yearText">参考文献年份部分文本,例如，2005,2004</param>
        /// <param name="ls_MemoryData">顶级参考文献链表,若为null，则自动分配并返回结果,否则写入该链表本身</param>
        /// <returns>返回年份显示的文本</returns>
        public string GenerateAuthorYearDispText(Guid bibId, string yearText, SameAuthorYearAppedSuffix syas, ref List<MemoryData> ls_MemoryData)
        {
            // A null list is replaced with a new one, and through ref the caller receives that
            // list filled with the results.
            if (ls_MemoryData == null)
            {
                ls_MemoryData = new List<MemoryData>();
            }
            try
            {
                // This goes through the shared WpsGlobals.MemoryDataProcessor instance, so the
                // search parameters set belong to that instance, not to this one.
                List<MemoryData> tempList = WpsGlobals.MemoryDataProcessor.GetSameAuthorAndYearRecord(@"\" + WpsGlobals.ActiveDocument.Name, bibId);
                if (tempList.Count > 0)
                {
                    ls_MemoryData.AddRange(tempList);
                }
                // Sorting by BPhysicsID sets which record receives which letter; for example,
                // records with ids 3 and 7 get 2005a and 2005b.
                ls_MemoryData.Sort(new MemoryDataBPhysicsIDInFieldIDSorter());
                string result = string.Empty;
                // A lone record with no same-author-year partner shows its stored PublishYear
                // unchanged, and yearText is not used.
                if (ls_MemoryData.Count == 1)
                {
                    ls_MemoryData[0].PublishYearDisplayText = ls_MemoryData[0].PublishYear;
                    return ls_MemoryData[0].PublishYearDisplayText;
                }
                if (ls_MemoryData.Count > 0)
                {
                    // The n-th record, counting from one, gets the n-th letter; with three
                    // lowercase records this yields 2005a, 2005b and 2005c.
                    for (int index = 0; index < ls_MemoryData.Count; index++)
                    {
                        // If syas matches neither case, result keeps its earlier value, which is
                        // string.Empty on the first pass, and that value is assigned to the
                        // record.
                        switch (syas)
                        {
                            case SameAuthorYearAppedSuffix.AppedUper://大写字母
                                switch (index + 1)
                                {
                                    case 0:
                                        result = string.Empty;
                                        break;
                                    case 1:
                                        result = yearText + "A";
                                        break;
                                    case 2:
                                        result = yearText + "B";
                                        break;
                                    case 3:
                                        result = yearText + "C";
                                        break;
                                    case 4:
                                        result = yearText + "D";
                                        break;
                                    case 5:
                                        result = yearText + "E";
                                        break;
                                    case 6:
                                        result = yearText + "F";
                                        break;
                                    case 7:
                                        result = yearText + "G";
                                        break;
                                    case 8:
                                        result = yearText + "H";
                                        break;
                                    case 9:
                                        result = yearText + "I";
                                        break;
                                    case 10:
                                        result = yearText + "J";
                                        break;
                                    case 11:
                                        result = yearText + "K";
                                        break;
                                    case 12:
                                        result = yearText + "L";
                                        break;
                                    case 13:
                                        result = yearText + "M";
                                        break;
                                    case 14:
                                        result = yearText + "N";
                                        break;
                                    case 15:
                                        result = yearText + "O";
                                        break;
                                    case 16:
                                        result = yearText + "P";
                                        break;
                                    case 17:
                                        result = yearText + "Q";
                                        break;
                                    case 18:
                                        result = yearText + "R";
                                        break;
                                    case 19:
                                        result = yearText + "S";
                                        break;
                                    case 20:
                                        result = yearText + "T";
                                        break;
                                    case 21:
                                        result = yearText + "U";
                                        break;
                                    case 22:
                                        result = yearText + "V";
                                        break;
                                    case 23:
                                        result = yearText + "W";
                                        break;
                                    case 24:
                                        result = yearText + "X";
                                        break;
                                    case 25:
                                        result = yearText + "Y";
                                        break;
                                    case 26:
                                        result = yearText + "Z";
                                        break;
                                    default:
                                        // From the 27th record on, no letter remains, so the bare
                                        // year text is shown.
                                        result = yearText.ToString();
                                        break;
                                }
                                break;
                            case SameAuthorYearAppedSuffix.AppedLower://小写字母
                                switch (index + 1)
                                {
                                    case 0:
                                        result = string.Empty;
                                        break;
                                    case 1:
                                        result = yearText + "a";
                                        break;
                                    case 2:
                                        result = yearText + "b";
                                        break;
                                    case 3:
                                        result = yearText + "c";
                                        break;
                                    case 4:
                                        result = yearText + "d";
                                        break;
                                    case 5:
                                        result = yearText + "e";
                                        break;
                                    case 6:
                                        result = yearText + "f";
                                        break;
                                    case 7:
                                        result = yearText + "g";
                                        break;
                                    case 8:
                                        result = yearText + "h";
                                        break;
                                    case 9:
                                        result = yearText + "i";
                                        break;
                                    case 10:
                                        result = yearText + "j";
                                        break;
                                    case 11:
                                        result = yearText + "k";
                                        break;
                                    case 12:
                                        result = yearText + "l";
                                        break;
                                    case 13:
                                        result = yearText + "m";
                                        break;
                                    case 14:
                                        result = yearText + "n";
                                        break;
                                    case 15:
                                        result = yearText + "o";
                                        break;
                                    case 16:
                                        result = yearText + "p";
                                        break;
                                    case 17:
                                        result = yearText + "q";
                                        break;
                                    case 18:
                                        result = yearText + "r";
                                        break;
                                    case 19:
                                        result = yearText + "s";
                                        break;
                                    case 20:
                                        result = yearText + "t";
                                        break;
                                    case 21:
                                        result = yearText + "u";
                                        break;
                                    case 22:
                                        result = yearText + "v";
                                        break;
                                    case 23:
                                        result = yearText + "w";
                                        break;
                                    case 24:
                                        result = yearText + "x";
                                        break;
                                    case 25:
                                        result = yearText + "y";
                                        break;
                                    case 26:
                                        result = yearText + "z";
                                        break;
                                    default:
                                        result = yearText.ToString();
                                        break;
                                }
                                break;
                        }
                        // The record in the working list gets the text first, then the matching
                        // record in the stored document list is updated too.
                        ls_MemoryData[index].PublishYearDisplayText = result;
                        Guid guid_BibId = ls_MemoryData[index].BibliographyID;
                        // This key is the document path, a backslash and the document name, as
                        // in GetSameAuthorAndYearRecord.
                        MemoryData mData = WpsGlobals.DictMemoryData[WpsGlobals.ActiveDocument.Path + "\\" + WpsGlobals.ActiveDocument.Name].Find(memData => memData.BibliographyID.Equals(guid_BibId));
                        // A bibliography that has no record in the stored list is skipped, and
                        // only the working list holds its text.
                        if (mData != null)
                        {
                            mData.PublishYearDisplayText = result;
                        }
                    }//for
                }
                // Returns the text assigned to the record for bibId, or the last one assigned
                // when bibId is not in the list.
                MemoryData md_Bib = ls_MemoryData.Find(memData => memData.BibliographyID.Equals(bibId));
                return md_Bib != null ? md_Bib.PublishYearDisplayText : result;
            }
            catch (Exception)
            {
                // Any failure, for example a missing dictionary key, returns empty text; records
                // updated before the failure keep their new text.
                return string.Empty;
            }
        }

        /// <summary>
        /// 根据域ID获取其对应的域的逻辑顺序号
        /// </summary>
        /// <param name="docName">文档名称</param>
        /// <param name="fieldId">域Id</param>
        /// <returns>大于等于0表示域对应的顺序号,-1表示未找到</returns>
        public int GetFieldLogicIdByFieldId(string docName, Guid fieldId)
        {
            // -1 stands both for an unknown document and for an unknown field, so callers cannot
            // tell these cases apart.
            if (!WpsGlobals.DictMemoryData.ContainsKey(docName))
            {
                return -1;
            }
            List<MemoryData> mt = WpsGlobals.DictMemoryData[docName];
            // The first record carrying this field id supplies the logic id.
            MemoryData mdt = mt.Find(m => m.FieldID.Equals(fieldId));
            if (mdt == null)
                return -1;
            return mdt.FieldLogicID;
        }

        /// <summary>
        /// 设置插入参考文献域的顺序号
        /// </summary>
        /// <param name="fieldCode">域代码</param>
        /// <returns>顺序号</returns>
        public int SetInsertFieldLogicId(string fieldCode)
        {
            // 1 is the result when no earlier citation field precedes the given one or its data
            // cannot be read.
            int newFieldLogicId = 1;
            Word.Field region = null;
            Word.Fields fs = WpsGlobals.WordApplication.ActiveDocument.Fields;
            // Word's Fields collection is 1-based, so the loop runs from 1 to Count inclusive.
            for (int i = 1; i <= fs.Count; i++)
            {
                // The i > 1 test makes sure a preceding field exists; the field directly before
                // the match in the collection's order is taken.
                if (fs[i].Type == Word.WdFieldType.wdFieldAddin && fs[i].Code.Text.Contains("ADDIN EvleVo.Ref.") && fs[i].Code.Text.Equals(fieldCode) && i > 1)
                {
                    region = fs[i - 1];
                    break;
                }
            }
            if (region != null)
            {
                WpsFieldProcessor fProcessor = new WpsFieldProcessor();
                FieldData matchedField = null;
                // GetFieldDataByCode fills matchedField through ref; it stays null when the code
                // cannot be resolved.
                fProcessor.GetFieldDataByCode(region.Code.Text, ref matchedField);
                if (matchedField != null)
                {
                    // The new field follows the preceding one; a preceding logic id of 4 gives 5,
                    // and an id that is not found (-1) gives 0.
                    newFieldLogicId = GetFieldLogicIdByFieldId(WpsGlobals.MemoryDataKey, matchedField.FieldID) + 1;
                }
            }
            return newFieldLogicId;
        }

        /// <summary>
        /// 计算插入参考文献应在的域的逻辑顺序
        /// </summary>
        /// <param name="fieldCode">域代码</param>
        /// <param name="pageNo">当前页码</param>
        /// <returns>正整数表示域的逻辑顺序,0则该页还没有配置域</returns>
        public int SetInsertFieldLogicIdOnePage(string fieldCode, int pageNo)
        {
            // 1 is returned when no preceding citation field lies on the given page.
            int newFieldLogicId = 1;
            Word.Field region = null;
            Word.Fields fs = WpsGlobals.WordApplication.ActiveDocument.Fields;
            for (int i = 1; i <= fs.Count; i++)
            {
                if (fs[i].Type == Word.WdFieldType.wdFieldAddin
                && fs[i].Code.Text.Contains("ADDIN EvleVo.Ref.")
                && fs[i].Code.Text.Equals(fieldCode)
                && i > 1)
                {
                    // The lookup by MemoryDataKey throws KeyNotFoundException when no records are
                    // stored under that key.
                    List<MemoryData> datas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                    // The preceding field only counts if its record is on the same page; otherwise
                    // the scan goes on to later fields with the same code.
                    MemoryData m_c = datas.Find(c => c.FieldCode == fs[i - 1].Code.Text);
                    if (m_c != null && m_c.PageNo == pageNo)
                    {
                        region = fs[i - 1];
                        break;
                    }
                }
            }
            if (region != null)
            {
                WpsFieldProcessor fProcessor = new WpsFieldProcessor();
                FieldData matchedField = null;
                fProcessor.GetFieldDataByCode(region.Code.Text, ref matchedField);
                if (matchedField != null)
                {
                    // As in SetInsertFieldLogicId, the preceding field's logic id plus one, or 0
                    // when that id is not found.
                    newFieldLogicId = GetFieldLogicIdByFieldId(WpsGlobals.MemoryDataKey, matchedField.FieldID) + 1;
                }
            }
            return newFieldLogicId;
        }

        /// <summary>
        /// 根据参考文献ID和页码计算插入参考文献应在的域的物理顺序,
        /// </summary>        
        /// <param name="datas">数据集,不能为null</param>
        /// <param name="bibId">参考文献ID</param>
        /// <param name="pageNo">页面号</param>
        /// <param name="fieldCode">域代码</param>
        /// <returns>计算参考文献应在的域的物理顺序，为0则该页还没有配置域</returns>
        public int SetInsertFieldPhysicsIdOnePage(List<MemoryData> datas, Guid bibId, int pageNo, string fieldCode)
        {
            // An empty or null data set returns 0, which callers read as no field on the page yet.
            if (datas == null || datas.Count == 0)
            {
                return 0;
            }
            int nPhysicsId = 0;
            // A bibliography that is already present keeps its existing physics id, so repeated
            // citations share one number.
            MemoryData cachedBib = datas.Find(m => m.BibliographyID == bibId);
            if (cachedBib != null)
            {
                nPhysicsId = cachedBib.BPhysicsID;
            }
            else
            {
                // A new bibliography goes one past the highest id among records with the same page
                // and field code; ids 1, 2 and 5 give 6, and no records give 1.
                List<MemoryData> onePageDatas = datas.FindAll(d => d.PageNo == pageNo && d.FieldCode == fieldCode);
                if (onePageDatas == null || onePageDatas.Count == 0)
                {
                    nPhysicsId = 1;
                }
                else
                {
                    nPhysicsId = onePageDatas.Max(m => m.BPhysicsID) + 1;
                }
            }
            return nPhysicsId;
        }

        /// <summary>
        /// 根据参考文献Id计算插入参考文献应在的域的物理顺序
        /// </summary>
        /// <param name="datas">数据集,不能为null</param>
        /// <param name="bibId">参考文献Id</param>
        /// <returns>计算参考文献应在的域的物理顺序</returns>
        public int SetInsertFieldPhysicsId(List<MemoryData> datas, Guid bibId)
        {
            if (datas == null || datas.Count == 0)
            {
                // 0 marks an empty or null data set.
                return 0;
            }
            int nPhysicsId = 0;
            MemoryData cachedBib = datas.Find(example => example.BibliographyID.Equals(bibId));
            if (cachedBib != null)
            {
                // A bibliography that is already present reuses its physics id.
                nPhysicsId = cachedBib.BPhysicsID;
            }
            else
            {
                // This relies on the list's current order: the last record's id, not the largest
                // id, decides. A last id of 4 gives 5.
                nPhysicsId = datas[datas.Count - 1].BPhysicsID + 1;
            }
            return nPhysicsId;
        }

        /// <summary>
        /// 在数据集中查找参考文献Id和域Id都相同的记录,如果没有和已有记录重复的则返回false,否则返回true
        /// </summary>
        /// <param name="datas">数据集</param>
        /// <param name="m_d">将要插入的参考文献信息</param>
        /// <returns>如果没有和已有记录重复的则返回false,否则返回true</returns>
        public bool IsRepeat(List<MemoryData> datas, MemoryData m_d)
        {
            // A null or empty list, or a null record, is never treated as a repeat.
            if (datas == null || datas.Count == 0 || m_d == null)
            {
                return false;
            }
            // Both ids must match: the same bibliography cited in another field is not a repeat.
            MemoryData cachedBib = datas.Find(example => example.BibliographyID.Equals(m_d.BibliographyID) && example.FieldID.Equals(m_d.FieldID));
            if (cachedBib != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新内存数据Data中的BPhyscisID值
        /// </summary>        
        /// <param name="newBPhysicsID">新的BPhysicsID值</param>        
        /// <param name="pageNo">域页码</param>        
        /// <param name="fieldCode">域代码</param>
        public void UpdataMemoryBibPhysicsId(int newBPhysicsID, int pageNo, string fieldCode)
        {
            // The test covers a stored null list; a key that is not present throws from the
            // indexer instead.
            if (WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] == null)
            {
                return;
            }
            List<MemoryData> datas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // Only records on this page with this field code are renumbered.
            List<MemoryData> onePageDatas = datas.FindAll(d => d.PageNo == pageNo && d.FieldCode == fieldCode);
            if (onePageDatas == null || onePageDatas.Count == 0)
            {
                return;
            }
            foreach (MemoryData d in onePageDatas)
            {
                // Ids at or above the new one move up to make room; with new id 3, ids 1,2,3,4
                // become 1,2,4,5. A new record added before this call would be shifted as well.
                if (d.BPhysicsID >= newBPhysicsID)
                {
                    d.BPhysicsID += 1;
                }
            }
        }

        /// <summary>
        /// 更新内存中新插入的域后面所有域的顺序
        /// </summary>
        /// <param name="newFieldLogicId">插入域的顺序</param>
        public void UpdataMemoryFieldLogicId(int newFieldLogicId)
        {
            // As with the physics ids, a missing key throws from the indexer, and only a stored
            // null returns early.
            if (WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] == null)
            {
                return;
            }
            foreach (MemoryData d in WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey])
            {
                // Logic ids are shifted across the whole document, not per page; with new id 2,
                // ids 1,2,3 become 1,3,4.
                if (d.FieldLogicID >= newFieldLogicId)
                {
                    d.FieldLogicID += 1;
                }
            }
        }

        /// <summary>
        /// 根据参考文献Id获取Memorydata相应的域ID,并且设置显示年份
        /// </summary>
        /// <param name="docName">文档名称</param>        
        /// <param name="guid_BibId">参考文献Id</param>
        /// <param name="str_PublishYearText">参考文献显示年份文本</param>
        /// <returns>相同参考文献Id对应的域列表</returns>
        public Dictionary<Guid, int> GetMemoryDataByBibId(string docName, Guid guid_BibId, string str_PublishYearText)
        {
            // Records are read from MemoryDataKey, not from a key built from docName.
            List<MemoryData> datas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            Dictionary<Guid, int> result = new Dictionary<Guid, int>();
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].BibliographyID.Equals(guid_BibId))
                {
                    // The dictionary serves as a set of distinct field ids; the value 0 carries no
                    // meaning.
                    if (!result.ContainsKey(datas[i].FieldID))
                    {
                        result.Add(datas[i].FieldID, 0);
                    }
                    // Every record of the bibliography gets the same display year, in every field
                    // where it is cited.
                    datas[i].PublishYearDisplayText = str_PublishYearText;
                }
            }
            return result;
        }

        /// <summary>
        /// 将Memory数据每条Memory数据的TitleAuthorMedia属性设为对应参考文献的作者,题名和媒体类型,并将每条MemoryData的作者显示设置为统一
        /// </summary>
        /// <param name="bibTableAccessor">数据源引用</param>
        public bool GenerateTitleAuthorMediaTextInDoc(BibTableAccessor bibTableAccessor)
        {
            List<MemoryData> datas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // These caches hold one entry per bibliography, so GetBibById runs once per distinct
            // id and later records copy the cached text.
            Dictionary<Guid, string> titleAuthorMedias = new Dictionary<Guid, string>();
            Dictionary<Guid, string> authorDisplays = new Dictionary<Guid, string>();
            Bibliography bib = null;
            for (int i = 0; i < datas.Count; i++)
            {
                if (titleAuthorMedias.ContainsKey(datas[i].BibliographyID))
                {
                    datas[i].TitleAuthorMedia = titleAuthorMedias[datas[i].BibliographyID];
                    if (authorDisplays.ContainsKey(datas[i].BibliographyID))
                    {
                        datas[i].AuthorDisplayText = authorDisplays[datas[i].BibliographyID];
                    }
                }
                else
                {
                    // The bibliography is looked up under MemoryDataKey, the same key that the
                    // records come from.
                    bib = bibTableAccessor.GetBibById(WpsGlobals.MemoryDataKey, datas[i].BibliographyID);
                    StringBuilder authorSB = new StringBuilder();
                    if (bib.Authors != null)
                    {
                        for (int j = 0; j < bib.Authors.Length; j++)
                        {
                            // Without a full name, first, middle and last name are joined with no
                            // separator; "San" and "Zhang" give "SanZhang;".
                            if (string.IsNullOrEmpty(bib.Authors[j].FullName))
                            {
                                authorSB.Append(bib.Authors[j].FirstName);
                                authorSB.Append(bib.Authors[j].MiddleName);
                                authorSB.Append(bib.Authors[j].LastName);
                                // A semicolon is added only if at least one name part is not
                                // empty, so an author with no name parts leaves no separator.
                                if (!string.IsNullOrEmpty(bib.Authors[j].FirstName) || !string.IsNullOrEmpty(bib.Authors[j].MiddleName)
                                    || !string.IsNullOrEmpty(bib.Authors[j].LastName))
                                {
                                    authorSB.Append(";");
                                }
                            }
                            else if (!string.IsNullOrEmpty(bib.Authors[j].FullName))
                            {
                                // A full name wins over the separate parts and always ends with a
                                // semicolon.
                                authorSB.Append(bib.Authors[j].FullName);
                                authorSB.Append(";");
                            }
                        }
                    }
                    // When no author text was built, the record keeps its earlier
                    // AuthorDisplayText.
                    if (!string.IsNullOrEmpty(authorSB.ToString()))
                    {
                        // This drops the trailing semicolon, so "A;B;" becomes "A;B".
                        datas[i].AuthorDisplayText = authorSB.Remove(authorSB.Length - 1, 1).ToString();
                    }
                    // The pattern is author;title;media; for example, "A;B", "T" and "M" give
                    // "A;B;T;M".
                    datas[i].TitleAuthorMedia = string.Format("{0};{1};{2}", datas[i].AuthorDisplayText, bib.Title, bib.Media);
                    titleAuthorMedias.Add(datas[i].BibliographyID, datas[i].TitleAuthorMedia);
                    // Cached here so later records of this bibliography get the same author text
                    // without another lookup.
                    authorDisplays.Add(datas[i].BibliographyID, datas[i].AuthorDisplayText);
                }
            }
            // The method reports true on every path that returns; failures surface as exceptions.
            return true;
        }

        /// <summary>
        /// 读取Word活动文档域至内存列表中
        /// </summary>
        public void ReadFieldsInDoc()
        {
            // The stored list is appended to, not cleared, so fields from an earlier read remain
            // and also count as duplicates.
            List<Word.Field> fds = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
            Word.Field temp = null;
            foreach (Word.Field region in WpsGlobals.WordApplication.ActiveDocument.Fields)
            {
                if (region.Type == Word.WdFieldType.wdFieldAddin)
                {
                    // Citation fields are compared with every field already collected; a repeated
                    // code means the field was copied.
                    if (region.Code.Text.StartsWith("ADDIN EvleVo.Ref."))
                    {
                        temp = null;
                        System.Guid nf_td;
                        EvleVo.KMS.Clients.Model.FieldData nf_fd;
                        string str_OldData;
                        foreach (Word.Field f in fds)
                        {
                            // The copy gets a new Guid code, and its Data JSON is rewritten so
                            // that FieldID and FieldCode match that code.
                            if (f.Code.Text.Equals(region.Code.Text))
                            {
                                str_OldData = region.Data;
                                nf_td = System.Guid.NewGuid();
                                region.Code.Text = "ADDIN EvleVo.Ref." + nf_td.ToString("N");
                                nf_fd = _jsonParser.ParseToFieldData(str_OldData);
                                // When the copy's own Data cannot be parsed, the Data of the
                                // earlier field with the same code is used instead.
                                if (nf_fd == null)
                                {
                                    str_OldData = f.Data;
                                    nf_fd = _jsonParser.ParseToFieldData(str_OldData);
                                }
                                nf_fd.FieldID = nf_td;
                                nf_fd.FieldCode = "ADDIN EvleVo.Ref." + nf_td.ToString("N");
                                str_OldData = _jsonParser.ParseToString(nf_fd);
                                region.Data = str_OldData;
                            }
                        }
                        // The field is added after any renaming, so a later copy is compared
                        // against its new code.
                        fds.Add(region);
                    }
                    // PublicStore, Bib and Proofread fields are collected by exact code, with no
                    // duplicate check.
                    if (region.Code.Text.Equals("ADDIN EvleVo.PublicStore")
                        || region.Code.Text.Equals("ADDIN EvleVo.Bib")
                        || region.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                        fds.Add(region);
                }
            }
            // This stores back the same list object that was changed above.
            WpsGlobals.Fields[WpsGlobals.MemoryDataKey] = fds;
        }
        /// <summary>
        /// 读取Word活动文档域至内存列表中
        /// </summary>
        public void ReadDocument()
        {
            List<Word.Field> fds = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
            // Unlike ReadFieldsInDoc, this rebuilds the field list from scratch.
            fds.Clear();
            // GoTo with these arguments moves to the next field named ADDIN from the current
            // range.
            object Which = Word.WdGoToItem.wdGoToField;
            object What = Word.WdGoToDirection.wdGoToNext;
            object Name = "ADDIN";
            object missing = System.Reflection.Missing.Value;
            Word.Range rng = WpsGlobals.ActiveDocument.Content;
            int temp = -1;
            // The loop has no bound; it ends only through the returns below, when no fields remain
            // or no progress is made.
            for (int count = 0; ; count++)
            {
                Word.Range rng1 = rng.GoTo(ref Which, ref What, ref missing, ref Name);
                // The first pass starts at the document start, so fields before the first GoTo
                // target are also seen.
                if (count == 0)
                    rng1.SetRange(0, rng.End);
                else
                    rng1.SetRange(rng1.Start, rng.End);
                if (rng1.Start < rng.Start)
                {
                    //控制在域范围内
                    rng1.SetRange(rng.Start, rng.End);
                }
                // An unchanged field count since the last pass means the window did not move on,
                // so reading stops.
                if (temp == rng1.Fields.Count)
                {
                    return;
                }
                if (rng1.Fields.Count == 0)
                {
                    return;
                }
                int i;
                // The inner loop stops after Fields.Count or at the first field without
                // "EvleVo" in its code. i is raised before break, so i - 1 points at that field.
                for (i = 1; i <= rng1.Fields.Count; i += 1)
                {
                    if (rng1.Fields[i].Code.Text.Trim().Contains("EvleVo"))
                    {
                        Word.Field temp1 = null;
                        // Only reference fields whose trimmed code matches a field already
                        // collected are renamed; temp1 ends on the match, because Find stops at
                        // the first true result.
                        if (!rng1.Fields[i].Code.Text.Contains("PublicStore") && !rng1.Fields[i].Code.Text.Contains("Bib") && !rng1.Fields[i].Code.Text.Contains("Proofread") && fds.Find(fd_Field =>
                        {
                            temp1 = fd_Field;
                            return fd_Field.Code.Text.Trim().Equals(rng1.Fields[i].Code.Text.Trim());
                        }) != null)
                        {
                            System.String str_OldData = rng1.Fields[i].Data;
                            System.Guid nf_td = System.Guid.NewGuid();
                            // A fresh Guid code separates this copied field from the one collected
                            // before it.
                            rng1.Fields[i].Code.Text = "ADDIN EvleVo.Ref." + nf_td.ToString("N");
                            var nf_fd = _jsonParser.ParseToFieldData(str_OldData);

                            if (nf_fd == null)
                            {
                                // When the field's own Data cannot be parsed, the data of the
                                // matched earlier field is used.
                                str_OldData = temp1.Data;
                                nf_fd = _jsonParser.ParseToFieldData(str_OldData);
                            }
                            nf_fd.FieldID = nf_td;
                            nf_fd.FieldCode = "ADDIN EvleVo.Ref." + nf_td.ToString("N");
                            str_OldData = _jsonParser.ParseToString(nf_fd);
                            rng1.Fields[i].Data = str_OldData;
                        }
                        // Every field containing "EvleVo" is added, whether it was renamed or not.
                        fds.Add(rng1.Fields[i]);
                    }
                    else
                    {
                        i += 1;
                        break;
                    }
                }
                // Kept so that the next pass can see whether the window changed.
                temp = rng1.Fields.Count;
                // The next window starts one character past the result of the last field processed
                // in this pass.
                rng.SetRange(rng1.Fields[i - 1].Result.End + 1, rng.End);
            }
        }
    }
}
