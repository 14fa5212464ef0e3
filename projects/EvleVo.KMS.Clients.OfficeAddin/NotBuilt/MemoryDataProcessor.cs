/*
 * Keeps the MemoryData records of each document, held in Globals.DictMemoryData, in order and in
 * step with the EvleVo ADDIN fields of the active Word document. A group of nested comparers
 * orders records by field logic id, order in field, physical id or author and year. Lookups pass
 * their search value through private properties that the predicate methods read. Author-year
 * display text comes from records sharing AuthorDisplayText and PublishYear, ordered by BPhysicsID
 * and given a letter suffix in turn. ReadFieldsInDoc and ReadDocument rebuild Globals.Fields for
 * the current key and give a fresh Guid field code to any Ref field whose code is already in that
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class MemoryDataProcessor
    {
        /// <summary>
        /// Used by ReadFieldsInDoc and ReadDocument to turn a field's Data string into FieldData
        /// and back after its FieldID and FieldCode are replaced.
        /// </summary>
        JsonParser _jsonParser = new JsonParser();
        /// <summary>
        /// The delegate binds to whatever Connection instance ButtonEventController holds at the
        /// moment this processor is constructed.
        /// </summary>
        ReferenceListGenerator referenceListGenerator = new ReferenceListGenerator(new GetJournalNameHandler(ButtonEventController.Connection.GetJournalName));
        /// <summary>
        /// 排序MemoryData
        /// </summary>
        public void Sort(string docName)
        {
            // An unknown docName leaves everything unchanged. A known one is sorted in place, so
            // any caller already holding this list sees the new order.
            if (!Globals.DictMemoryData.ContainsKey(docName))
            {
                return;
            }
            List<MemoryData> updatedDatas = Globals.DictMemoryData[docName];

            // List.Sort is not stable, so the second sort compares FieldLogicID itself before
            // BOrderInField.
            updatedDatas.Sort(new MemoryDataFieldLogicSorter());
            // The final order is by FieldLogicID, then by BOrderInField within each field.
            updatedDatas.Sort(new MemoryDataBibLogicSorter());
        }

        /// <summary>
        /// 先按FieldLogicID、再按BOrderInField排序
        /// </summary>
        public class MemoryDataBibLogicSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// Example: x (FieldLogicID 2, BOrderInField 5) and y (2, 3) tie on the first key, so
            /// the result is 5.CompareTo(3), which is positive and puts y first.
            /// </summary>
            public int Compare(MemoryData x, MemoryData y)
            {
                int result = x.FieldLogicID.CompareTo(y.FieldLogicID);
                result = result != 0 ? result : x.BOrderInField.CompareTo(y.BOrderInField);

                return result;
            }
        }

        /// <summary>
        /// Returns a new list holding the records whose FieldID equals fieldId, ordered by
        /// BOrderInField. A docName with no entry throws ArgumentException instead of returning an
        /// empty list.
        /// </summary>
        public List<MemoryData> GetMemoryDataReocrd(string docName, Guid fieldId)
        {
            List<MemoryData> findResult = new List<MemoryData>();
            if (!Globals.DictMemoryData.ContainsKey(docName))
            {
                throw new ArgumentException("未能为该Word文档提供格式化要求,原因：没有找到该文档路径对应的Word文件");
            }
            List<MemoryData> updatedDatas = Globals.DictMemoryData[docName];
            // FindBibliographyByFieldId reads this property rather than a captured value, so the
            // set, search and reset steps must stay together on this instance.
            FindFieldIdParameter = fieldId;

            findResult = updatedDatas.FindAll(FindBibliographyByFieldId);
            FindFieldIdParameter = Guid.Empty;
            // List.Sort is not stable, so records with equal BOrderInField may come back in any
            // order relative to each other.
            findResult.Sort(new MemoryDataBOrderInFieldIDSorter());
            return findResult;
        }

        /// <summary>
        /// 按FieldLogicID排序
        /// </summary>
        public class MemoryDataFieldLogicSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// Used as the first pass in Sort. Records with equal FieldLogicID keep no guaranteed
            /// relative order.
            /// </summary>
            public int Compare(MemoryData x, MemoryData y)
            {
                return x.FieldLogicID.CompareTo(y.FieldLogicID);
            }
        }
        /// <summary>
        /// With direct true, BLogicID is ascending. With false, the operands are swapped, so the
        /// same comparison gives descending order.
        /// </summary>
        public class MemoryDataBLogicIDSorter : IComparer<MemoryData>
        {
            private bool _direct;
            public MemoryDataBLogicIDSorter(bool direct)
            {
                this._direct = direct;
            }
            public int Compare(MemoryData x, MemoryData y)
            {
                if (this._direct)
                {
                    return x.BLogicID.CompareTo(y.BLogicID);
                }
                else
                {
                    return y.BLogicID.CompareTo(x.BLogicID);
                }
            }
        }

        /// <summary>
        /// 按BOrderInField排序
        /// </summary>
        public class MemoryDataBOrderInFieldIDSorter : IComparer<MemoryData>
        {
            public int Compare(MemoryData x, MemoryData y)
            {
                // Used by GetMemoryDataReocrd to order the records of one field.
                return x.BOrderInField.CompareTo(y.BOrderInField);
            }
        }

        /// <summary>
        /// 按BPhysicsID排序
        /// </summary>
        public class MemoryDataBPhysicsIDInFieldIDSorter : IComparer<MemoryData>
        {
            public int Compare(MemoryData x, MemoryData y)
            {
                // GenerateAuthorYearDispText sorts with this, so the record with the lowest
                // BPhysicsID gets the first suffix letter.
                return x.BPhysicsID.CompareTo(y.BPhysicsID);
            }
        }

        /// <summary>
        /// Predicate for FindAll in GetSameAuthorAndYearRecord. Both comparisons use string ==,
        /// which is ordinal and case-sensitive, so "2001" and " 2001" count as different years.
        /// </summary>
        public bool FindBibliographyByAuthorAndYear(MemoryData biblioraphy)
        {
            if (biblioraphy.AuthorDisplayText == this.FindNameParameter && biblioraphy.PublishYear == FindYearParameter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Predicate for Find. The target Guid comes from FindBibliographyIdParameter, which the
        /// caller sets just before the search.
        /// </summary>
        public bool FindBibliographyById(MemoryData biblioraphy)
        {
            if (biblioraphy.BibliographyID == this.FindBibliographyIdParameter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Predicate for FindAll in GetMemoryDataReocrd. It matches on FieldID against
        /// FindFieldIdParameter.
        /// </summary>
        public bool FindBibliographyByFieldId(MemoryData region)
        {
            if (region.FieldID == this.FindFieldIdParameter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Together with the three properties below, these are the search values for the predicate
        /// methods above. Each is assigned just before the List.Find or FindAll call that reads it.
        /// </summary>
        private Guid FindBibliographyIdParameter { get; set; }

        private string FindNameParameter { get; set; }

        private string FindYearParameter { get; set; }

        private Guid FindFieldIdParameter { get; set; }

        /// <summary>
        /// 获取作者、年数相同的文献记录
        /// </summary>
        /// <returns></returns>
        public List<MemoryData> GetSameAuthorAndYearRecord(string documentName, Guid bibliographyId)
        {
            // The key is the document path followed directly by documentName, so callers pass the
            // name with a leading backslash, as GenerateAuthorYearDispText does.
            List<MemoryData> updatedMemoryDatas = Globals.DictMemoryData[Globals.ActiveDocument.Path + documentName];

            List<MemoryData> findResult = new List<MemoryData>();
            FindBibliographyIdParameter = bibliographyId;
            // The first record with this BibliographyID supplies the author text and year that
            // every other record is compared with.
            MemoryData findMemoryData = updatedMemoryDatas.Find(FindBibliographyById);
            FindBibliographyIdParameter = Guid.Empty;

            // When the bibliography has no record, the empty list is returned. Otherwise the
            // result holds every record, this one included, whose AuthorDisplayText and
            // PublishYear equal the found record's.
            if (findMemoryData != null)
            {
                this.FindNameParameter = findMemoryData.AuthorDisplayText;
                this.FindYearParameter = findMemoryData.PublishYear;
                findResult = updatedMemoryDatas.FindAll(FindBibliographyByAuthorAndYear);
            }
            return findResult;
        }

        /// <summary>
        /// 按照文献ID生成作者年数显示字符串
        /// </summary>
        /// <param name="bibId">文献ID</param>
        /// <param name="yearText">原始年数</param>
        /// <returns>生成的年数结果</returns>
        public string GenerateAuthorYearDispText(Guid bibId, string yearText, SameAuthorYearAppedSuffix syas, ref List<MemoryData> ls_MemoryData)
        {
            // ls_MemoryData is passed by ref: a null argument is replaced with a new list, and the
            // caller gets that list back filled and sorted.
            if (ls_MemoryData == null)
            {
                ls_MemoryData = new List<MemoryData>();
            }
            try
            {
                //不同文献
                List<MemoryData> lsMemoryData = Globals.MemoryDataProcessor.GetSameAuthorAndYearRecord(@"\" + Globals.ActiveDocument.Name, bibId);
                if (lsMemoryData.Count > 0)
                {
                    // Found records are appended to whatever the caller's list already holds.
                    // Passing the same list again therefore adds the same records again, and each
                    // copy takes a suffix position.
                    ls_MemoryData.AddRange(lsMemoryData);
                }
                //按BPhysicsID正序排列
                ls_MemoryData.Sort(new MemoryDataBPhysicsIDInFieldIDSorter());
                string publishYearDisplayText = string.Empty;
                // A single record gets its own PublishYear with no letter, and yearText is not
                // used. Example: one record with year "2010" yields "2010".
                if (ls_MemoryData.Count == 1)
                {
                    ls_MemoryData[0].PublishYearDisplayText = ls_MemoryData[0].PublishYear;
                    return ls_MemoryData[0].PublishYearDisplayText;
                }

                if (ls_MemoryData.Count > 0)
                {
                    // Position i after sorting gets letter i + 1. Example: BPhysicsIDs 4, 1, 9
                    // with yearText "2010" in lower case sort to 1, 4, 9 and become "2010a",
                    // "2010b" and "2010c". A 27th or later record gets plain yearText.
                    for (int i = 0; i < ls_MemoryData.Count; i++)
                    {
                        // For a SameAuthorYearAppedSuffix value other than the two letter styles,
                        // neither inner switch runs. publishYearDisplayText then keeps its value
                        // from the previous iteration, which starts as empty.
                        switch (syas)
                        {
                            case SameAuthorYearAppedSuffix.UpperCaseLetter: //大写字母
                                switch (i + 1)
                                {
                                    case 0: publishYearDisplayText = string.Empty; break;
                                    case 1: publishYearDisplayText = yearText + "A"; break;
                                    case 2: publishYearDisplayText = yearText + "B"; break;
                                    case 3: publishYearDisplayText = yearText + "C"; break;
                                    case 4: publishYearDisplayText = yearText + "D"; break;
                                    case 5: publishYearDisplayText = yearText + "E"; break;
                                    case 6: publishYearDisplayText = yearText + "F"; break;
                                    case 7: publishYearDisplayText = yearText + "G"; break;
                                    case 8: publishYearDisplayText = yearText + "H"; break;
                                    case 9: publishYearDisplayText = yearText + "I"; break;
                                    case 10: publishYearDisplayText = yearText + "J"; break;
                                    case 11: publishYearDisplayText = yearText + "K"; break;
                                    case 12: publishYearDisplayText = yearText + "L"; break;
                                    case 13: publishYearDisplayText = yearText + "M"; break;
                                    case 14: publishYearDisplayText = yearText + "N"; break;
                                    case 15: publishYearDisplayText = yearText + "O"; break;
                                    case 16: publishYearDisplayText = yearText + "P"; break;
                                    case 17: publishYearDisplayText = yearText + "Q"; break;
                                    case 18: publishYearDisplayText = yearText + "R"; break;
                                    case 19: publishYearDisplayText = yearText + "S"; break;
                                    case 20: publishYearDisplayText = yearText + "T"; break;
                                    case 21: publishYearDisplayText = yearText + "U"; break;
                                    case 22: publishYearDisplayText = yearText + "V"; break;
                                    case 23: publishYearDisplayText = yearText + "W"; break;
                                    case 24: publishYearDisplayText = yearText + "X"; break;
                                    case 25: publishYearDisplayText = yearText + "Y"; break;
                                    case 26: publishYearDisplayText = yearText + "Z"; break;
                                    default: publishYearDisplayText = yearText.ToString(); break;
                                }
                                break;
                            case SameAuthorYearAppedSuffix.LowCaseLetter: //小写字母
                                switch (i + 1)
                                {
                                    case 0: publishYearDisplayText = string.Empty; break;
                                    case 1: publishYearDisplayText = yearText + "a"; break;
                                    case 2: publishYearDisplayText = yearText + "b"; break;
                                    case 3: publishYearDisplayText = yearText + "c"; break;
                                    case 4: publishYearDisplayText = yearText + "d"; break;
                                    case 5: publishYearDisplayText = yearText + "e"; break;
                                    case 6: publishYearDisplayText = yearText + "f"; break;
                                    case 7: publishYearDisplayText = yearText + "g"; break;
                                    case 8: publishYearDisplayText = yearText + "h"; break;
                                    case 9: publishYearDisplayText = yearText + "i"; break;
                                    case 10: publishYearDisplayText = yearText + "j"; break;
                                    case 11: publishYearDisplayText = yearText + "k"; break;
                                    case 12: publishYearDisplayText = yearText + "l"; break;
                                    case 13: publishYearDisplayText = yearText + "m"; break;
                                    case 14: publishYearDisplayText = yearText + "n"; break;
                                    case 15: publishYearDisplayText = yearText + "o"; break;
                                    case 16: publishYearDisplayText = yearText + "p"; break;
                                    case 17: publishYearDisplayText = yearText + "q"; break;
                                    case 18: publishYearDisplayText = yearText + "r"; break;
                                    case 19: publishYearDisplayText = yearText + "s"; break;
                                    case 20: publishYearDisplayText = yearText + "t"; break;
                                    case 21: publishYearDisplayText = yearText + "u"; break;
                                    case 22: publishYearDisplayText = yearText + "v"; break;
                                    case 23: publishYearDisplayText = yearText + "w"; break;
                                    case 24: publishYearDisplayText = yearText + "x"; break;
                                    case 25: publishYearDisplayText = yearText + "y"; break;
                                    case 26: publishYearDisplayText = yearText + "z"; break;
                                    default: publishYearDisplayText = yearText.ToString(); break;
                                }
                                break;
                        }
                        // The suffix is written both to the list entry and to the first record of
                        // the active document's list with the same BibliographyID. Records the
                        // caller added from elsewhere therefore also reach the document's list.
                        ls_MemoryData[i].PublishYearDisplayText = publishYearDisplayText;
                        Guid guid_BibId = ls_MemoryData[i].BibliographyID;
                        // This key, path plus backslash plus name, is the same one
                        // GetSameAuthorAndYearRecord builds from its argument.
                        MemoryData memData = Globals.DictMemoryData[Globals.ActiveDocument.Path + "\\" + Globals.ActiveDocument.Name].Find((memoryData =>
                            {
                                return memoryData.BibliographyID.Equals(guid_BibId);
                            }));
                        if (memData != null)
                        {
                            memData.PublishYearDisplayText = publishYearDisplayText;
                        }
                    }
                }
                // The value returned is the suffix of the record for bibId, or the last one
                // generated when bibId is not in the list.
                MemoryData ownData = ls_MemoryData.Find(m => m.BibliographyID.Equals(bibId));
                return ownData != null ? ownData.PublishYearDisplayText : publishYearDisplayText;
            }
            catch (Exception)
            {
                // Any exception yields an empty string. Display texts already written before the
                // exception stay written.
                return string.Empty;
            }
        }

        /// <summary>
        /// 按FieldId查找简单mData
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public int GetFieldLogicIdByFieldId(string docName, Guid fieldId)
        {
            // Returns -1 both for an unknown docName and for a FieldID with no record. Otherwise
            // it returns the FieldLogicID of the first record with that FieldID.
            if (!Globals.DictMemoryData.ContainsKey(docName))
            {
                return -1;
            }

            List<MemoryData> updatedDatas = Globals.DictMemoryData[docName];
            MemoryData getData = updatedDatas.Find((MemoryData mData) =>
            {
                return mData.FieldID.Equals(fieldId);
            });
            if (getData == null)
            {
                return -1;
            }
            else
            {
                return getData.FieldLogicID;
            }
        }

        /// <summary>
        /// 设置插入处的字段简单逻辑Id
        /// </summary>
        /// <returns>FieldLogicId</returns>
        public int SetInsertFieldLogicId(string fieldCode)
        {
            //默认简单逻辑Id为1
            int simpleFieldLogicId = 1;

            //1.找到插入处的Field，取出其前一个Field的FieldId查找到这Id的简单Logic Id，默认简单逻辑Id为该ID加1
            Word.Field insertField = null;
            // Word's Fields collection is 1-based. The loop finds the add-in field whose code
            // equals fieldCode and takes the field just before it. The first field in the document
            // has no predecessor, so i > 1 excludes it.
            Word.Fields fields = Globals.WordApplication.ActiveDocument.Fields;
            for (int i = 1; i <= fields.Count; i++)
            {
                if (fields.Item(i).Type == Word.WdFieldType.wdFieldAddin &&
                    fields.Item(i).Code.Text.Contains("ADDIN EvleVo.Ref.") && fields.Item(i).Code.Text.Equals(fieldCode) && i > 1)
                {
                    // The predecessor can be any type of field. If its code holds no field data,
                    // fieldData stays null and the default of 1 is kept.
                    insertField = fields.Item(i - 1);
                    break;
                }
            }

            if (insertField != null)
            {
                FieldProcessor fp = new FieldProcessor();
                FieldData fieldData = null;

                // fieldData stays null unless GetFieldDataByCode assigns it, and the null check
                // below covers that case.
                fp.GetFieldDataByCode(insertField.Code.Text, ref fieldData);

                if (fieldData != null)
                {
                    // Example: a predecessor with FieldLogicID 4 gives 5. A predecessor whose
                    // FieldID has no record makes GetFieldLogicIdByFieldId return -1, so the
                    // result is 0.
                    simpleFieldLogicId = this.GetFieldLogicIdByFieldId(Globals.MemoryDataKey, fieldData.FieldID) + 1;
                }
            }
            //2.Field是未找到，默认简单逻辑Id为1
            return simpleFieldLogicId;
        }

        /// <summary>
        /// 设置插入处的字段物理Id
        /// </summary>
        /// <returns>FieldLogicId</returns>
        public int SetInsertFieldPhysicsId(List<MemoryData> datas, Guid bibId)
        {
            // A null or empty list gives physical id 0.
            if (datas == null || datas.Count == 0)
            {
                return 0;
            }

            int phyId = 0;

            MemoryData getData = datas.Find((example) =>
            {
                return example.BibliographyID.Equals(bibId);
            });

            if (getData != null)
            {
                // A bibliography that already has a record reuses its BPhysicsID, so repeated
                // citations share one number.
                phyId = getData.BPhysicsID;
            }
            else
            {
                // A new bibliography gets the last entry's BPhysicsID plus 1. This is the next
                // free number only when datas is ordered by BPhysicsID. Example: a list ending
                // with 7 gives 8.
                phyId = datas[datas.Count - 1].BPhysicsID + 1;
            }
            return phyId;
        }

        /// <summary>
        /// True when datas already holds a record with the same BibliographyID and FieldID, that
        /// is, the same bibliography already in the same field. A null or empty list, or a null
        /// m_d, gives false.
        /// </summary>
        public bool IsRepeat(List<MemoryData> datas, MemoryData m_d)
        {
            if (datas == null || datas.Count == 0 || m_d == null)
            {
                return false;
            }

            MemoryData getData = datas.Find((MemoryData example) =>
            {
                Guid bibId = example.BibliographyID;
                return
                    bibId.Equals(m_d.BibliographyID) &&
                    example.FieldID.Equals(m_d.FieldID);
            });

            if (getData != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 更新内存里FieldLogic
        /// <param name="newFieldLogicId"></param>
        public void UpdataMemoryFieldLogicId(int newFieldLogicId)
        {
            if (Globals.DictMemoryData[Globals.MemoryDataKey] == null)
            {
                return;
            }
            List<MemoryData> updata_MemoryData = Globals.DictMemoryData[Globals.MemoryDataKey];
            List<MemoryData> updated_MemoryData = new List<MemoryData>();
            foreach (MemoryData md in updata_MemoryData)
            {
                // Every record at or above the new id moves up one, which opens a free slot.
                // Example: ids 1, 2, 3 with newFieldLogicId 2 become 1, 3, 4, leaving 2 free.
                if (md.FieldLogicID >= newFieldLogicId)
                {
                    md.FieldLogicID = md.FieldLogicID + 1;
                }
                updated_MemoryData.Add(md);
            }
            // The new list holds the same record objects. Clearing the old list empties it for any
            // other code still holding a reference to it.
            Globals.DictMemoryData[Globals.MemoryDataKey].Clear();
            Globals.DictMemoryData[Globals.MemoryDataKey] = updated_MemoryData;
        }

        /// <summary>
        /// 按BibId查找MemoryData
        /// <returns>listFieldIds</returns>
        public Dictionary<Guid, int> GetMemoryDataByBibId(string docName, Guid guid_BibId, string str_PublishYearText)
        {
            // Works on the list for Globals.MemoryDataKey. The dictionary serves as a set of the
            // distinct FieldIDs citing this bibliography, and every value is 0.
            List<MemoryData> lst_MemoryData = Globals.DictMemoryData[Globals.MemoryDataKey];
            Dictionary<Guid, int> listFieldIds = new Dictionary<Guid, int>();
            for (int i = 0; i < lst_MemoryData.Count; i++)
            {
                if (lst_MemoryData[i].BibliographyID.Equals(guid_BibId))
                {
                    if (!listFieldIds.ContainsKey(lst_MemoryData[i].FieldID))
                    {
                        listFieldIds.Add(lst_MemoryData[i].FieldID, 0);
                    }
                    // Every record of the bibliography gets the given display text, not only the
                    // first record per field.
                    lst_MemoryData[i].PublishYearDisplayText = str_PublishYearText;
                }
            }
            return listFieldIds;
        }

        /// <summary>
        /// 文献作者作品
        /// </summary>
        /// <param name="bibTableAccessor"></param>
        /// <returns></returns>
        public bool GenerateTitleAuthorMediaTextInDoc(BibTableAccessor bibTableAccessor)
        {
            // Author and TitleAuthorMedia text is built once per BibliographyID and cached. Later
            // records of the same bibliography copy the cached strings instead of calling
            // GetBibById again.
            List<MemoryData> memoryDataList = Globals.DictMemoryData[Globals.MemoryDataKey];

            Dictionary<Guid, string> dict_title_author_media = new Dictionary<Guid, string>();
            Dictionary<Guid, string> dict_author_diaptext = new Dictionary<Guid, string>();
            Bibliography bibliography = null;
            for (int i = 0; i < memoryDataList.Count; i++)
            {
                if (dict_title_author_media.ContainsKey(memoryDataList[i].BibliographyID))
                {
                    memoryDataList[i].TitleAuthorMedia = dict_title_author_media[memoryDataList[i].BibliographyID];
                    if (dict_author_diaptext.ContainsKey(memoryDataList[i].BibliographyID))
                    {
                        memoryDataList[i].AuthorDisplayText = dict_author_diaptext[memoryDataList[i].BibliographyID];
                    }
                }
                else
                {
                    bibliography = bibTableAccessor.GetBibById(Globals.MemoryDataKey, memoryDataList[i].BibliographyID);
                    var authorData = new StringBuilder();

                    if (bibliography.Authors != null)
                    {
                        for (int j = 0; j < bibliography.Authors.Length; j++)
                        {
                            // An author without FullName contributes FirstName, MiddleName and
                            // LastName joined with no spaces. Example: a FullName "X Y" followed
                            // by an author with FirstName "P" and LastName "Q" gives "X Y;PQ".
                            if (String.IsNullOrEmpty(bibliography.Authors[j].FullName))
                            {
                                authorData.Append(bibliography.Authors[j].FirstName);
                                authorData.Append(bibliography.Authors[j].MiddleName);
                                authorData.Append(bibliography.Authors[j].LastName);
                                // The separator is added only when some name part is non-empty, so
                                // an author with all parts empty adds nothing.
                                if (!String.IsNullOrEmpty(bibliography.Authors[j].FirstName) ||
                                    !String.IsNullOrEmpty(bibliography.Authors[j].MiddleName) ||
                                    !String.IsNullOrEmpty(bibliography.Authors[j].LastName))
                                {
                                    authorData.Append(";");
                                }
                            }
                            else if (!String.IsNullOrEmpty(bibliography.Authors[j].FullName))
                            {
                                authorData.Append(bibliography.Authors[j].FullName);
                                authorData.Append(";");
                            }
                        }
                    }

                    // Whenever the builder is non-empty it ends with ";", so removing its last
                    // character drops only that trailing separator. With no author text, the
                    // record keeps its earlier AuthorDisplayText.
                    if (!string.IsNullOrEmpty(authorData.ToString()))
                    {
                        memoryDataList[i].AuthorDisplayText = authorData.Remove(authorData.Length - 1, 1).ToString();
                    }

                    // The result has the form "author;title;media" and uses the record's
                    // AuthorDisplayText even when it was not set by this pass.
                    memoryDataList[i].TitleAuthorMedia = string.Format("{0};{1};{2}", memoryDataList[i].AuthorDisplayText, bibliography.Title, bibliography.Media);

                    dict_title_author_media.Add(memoryDataList[i].BibliographyID, memoryDataList[i].TitleAuthorMedia);
                    dict_author_diaptext.Add(memoryDataList[i].BibliographyID, memoryDataList[i].AuthorDisplayText);
                }
            }
            // The return value is true for every run that does not throw.
            return true;
        }

        /// <summary>
        /// 取得发布年列排序相关信息
        /// </summary>
        public class MemoryDataAuthorYearSorter : IComparer<MemoryData>
        {
            public int Compare(MemoryData x, MemoryData y)
            {
                // Compares author text and year joined into one string, using the current
                // culture's string comparison. Example: "AB2001" and "AB1999" put the 1999 record
                // first.
                return string.Format("{0}{1}", x.AuthorDisplayText, x.PublishYear).CompareTo(string.Format("{0}{1}", y.AuthorDisplayText, y.PublishYear));
            }
        }

        /// <summary>
        /// 重组adddin占位符所绑定的对象到临时内存中
        /// </summary>
        public void ReadFieldsInDoc()
        {
            // Starts from the current Globals.Fields list without clearing it, so fields from an
            // earlier read stay in it and take part in the code matching.
            List<Word.Field> fds = Globals.Fields[Globals.MemoryDataKey];
            foreach (Word.Field item in Globals.WordApplication.ActiveDocument.Fields)
            {
                if (item.Type == Word.WdFieldType.wdFieldAddin)
                {
                    if (item.Code.Text.StartsWith("ADDIN EvleVo.Ref."))
                    {
                        Word.Field temp = null;
                        foreach (Word.Field field in fds)
                        {
                            // A Ref field whose code equals one already in the list gets a fresh
                            // Guid code, and its data is rewritten to carry that Guid as FieldID
                            // and FieldCode. After that the two fields no longer share a code.
                            if (field.Code.Text.Equals(item.Code.Text))
                            {
                                temp = field;
                                string fdDataStr = item.Data;
                                Guid newFdId = Guid.NewGuid();
                                // The new code uses the "N" format, which is 32 hex digits with no
                                // hyphens, following the ADDIN EvleVo.Ref. prefix.
                                item.Code.Text = "ADDIN EvleVo.Ref." + newFdId.ToString("N");
                                // The field's own Data is tried first. Only if that does not parse
                                // is the matched field's Data used.
                                FieldData fd = _jsonParser.ParseToFieldData(fdDataStr);
                                if (fd == null)
                                {
                                    // The fallback reads temp, the matched field.
                                    fdDataStr = temp.Data;
                                    fd = _jsonParser.ParseToFieldData(fdDataStr);
                                }
                                fd.FieldID = newFdId;
                                fd.FieldCode = "ADDIN EvleVo.Ref." + newFdId.ToString("N");
                                fdDataStr = _jsonParser.ParseToString(fd);
                                item.Data = fdDataStr;
                            }
                        }
                        // Every Ref field is appended after the match check, whether or not it was
                        // given a new code.
                        fds.Add(item);
                    }
                    // These three codes are matched exactly and appended without any change to
                    // code or data.
                    if (item.Code.Text.Equals("ADDIN EvleVo.PublicStore")
                        || item.Code.Text.Equals("ADDIN EvleVo.Bib")
                        || item.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                    {
                        fds.Add(item);
                    }
                }
            }
            Globals.Fields[Globals.MemoryDataKey] = fds;
        }

        public void ReadDocument()
        {
            // Unlike ReadFieldsInDoc, this starts from an empty list, so code matching only sees
            // fields found earlier in this same scan.
            List<Word.Field> fds = Globals.Fields[Globals.MemoryDataKey];
            fds.Clear();
            object What = Word.WdGoToItem.wdGoToField;
            object Which = Word.WdGoToDirection.wdGoToNext;
            object Name = "ADDIN";
            object Count = Type.Missing;
            Word.Range doc = Globals.ActiveDocument.Content;
            // count starts at -1 so the no-progress test can never stop the first pass, and flag 0
            // marks that first pass.
            int count = -1;
            int flag = 0;
            while (true)
            {
                // Jumps from the current start of doc to the next field named ADDIN. The narrowed
                // range then runs from there to the end of the content.
                Word.Range rng = doc.GoTo(ref What, ref Which, ref Count, ref Name);
                if (flag == 0)
                {
                    // The first pass is widened to start at position 0, so fields before the first
                    // GoTo hit are also included.
                    rng.SetRange(0, doc.End);
                }
                else
                {
                    rng.SetRange(rng.Start, doc.End);
                }
                if (rng.Start < doc.Start)
                {
                    rng.SetRange(doc.Start, doc.End);
                }
                // When a pass sees the same field count as the previous one, the scan has made no
                // progress and stops. It also stops when the range holds no fields.
                if (count == rng.Fields.Count)
                {
                    break;
                }
                if (rng.Fields.Count == 0)
                {
                    break;
                }
                int i = 1;
                while (i <= rng.Fields.Count)
                {
                    // A non-EvleVo field ends this pass early. Scanning then resumes just past
                    // the last field handled, so the remaining fields are picked up by the next
                    // GoTo.
                    if (rng.Fields.Item(i).Code.Text.Trim().Contains("EvleVo"))
                    {
                        Word.Field temp = null;
                        // Codes containing any of these substrings are appended as they are and
                        // never get a new Guid.
                        if (!rng.Fields.Item(i).Code.Text.Contains("PublicStore")
                            && !rng.Fields.Item(i).Code.Text.Contains("Bib")
                            && !rng.Fields.Item(i).Code.Text.Contains("Proofread"))
                        {
                            // The lambda sets temp for every element it visits, and Find stops at
                            // the first match, so temp ends as the field whose code matched. Codes
                            // are compared after Trim.
                            if (null != fds.Find((fd_Field) =>
                            {
                                temp = fd_Field;//if find it, change the FieldCode id in its ugly form to a purety guid in string format with no minus char or add FieldCode
                                return fd_Field.Code.Text.Trim().Equals(rng.Fields.Item(i).Code.Text.Trim());//because we might have two document's FieldGuid
                            })) //without Trim, we might falsely shows it contains
                            {
                                string fdDataStr = rng.Fields.Item(i).Data;
                                Guid newFdId = Guid.NewGuid();
                                rng.Fields.Item(i).Code.Text = "ADDIN EvleVo.Ref." + newFdId.ToString("N");
                                FieldData fd = _jsonParser.ParseToFieldData(fdDataStr);
                                // If this field's Data does not parse, the Data of the earlier
                                // field with the same code is used instead.
                                if (fd == null)
                                {
                                    fdDataStr = temp.Data;
                                    fd = _jsonParser.ParseToFieldData(fdDataStr);
                                }
                                fd.FieldID = newFdId;
                                fd.FieldCode = "ADDIN EvleVo.Ref." + newFdId.ToString("N");
                                fdDataStr = _jsonParser.ParseToString(fd);
                                rng.Fields.Item(i).Data = fdDataStr;
                            }
                        }
                        // Every EvleVo field is appended. A later field with the same code as an
                        // earlier one, such as a pasted copy, is therefore caught by the Find
                        // above and renamed.
                        fds.Add(rng.Fields.Item(i));//must treat it as a real and different field to deal with the case where doc was copied and pasted to another wiht same cross-refers
                    }
                    else
                    {
                        i++;
                        break;
                    }
                    i++;
                }
                count = rng.Fields.Count;
                // Example: a range of 3 fields where field 2 is not EvleVo. Field 1 is handled and
                // i becomes 2; field 2 then raises i to 3 and breaks the loop. i - 1 is 2, so the
                // next range starts one past the end of field 2's result.
                doc.SetRange(rng.Fields.Item(i - 1).Result.End + 1, doc.End);
                flag++;
            }
        }
    }
}
