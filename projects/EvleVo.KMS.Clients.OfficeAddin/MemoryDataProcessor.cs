/*
 * Keeps the per-document lists of MemoryData records held in Globals.DictMemoryData in order,
 * finds records in them by field, bibliography or author and year, and works out the numbers for a
 * newly inserted field or citation. Several lookups pass their search value through private
 * properties that the predicate methods read, so each such search sets a property, runs List.Find
 * or FindAll with the method as predicate, and then resets it. The SetInsert* methods work out a
 * field number or citation number, and the Updata* methods raise every existing number at or above
 * a given value by one. GenerateAuthorYearDispText gives works with the same author and year a
 * letter suffix and writes it back into the shared records. ReadFieldsInDoc and ReadDocument walk
 * the active Word document's add-in fields, give a fresh GUID to a reference field whose code
 * repeats one already collected, rewrite its code and JSON data, and collect the fields into
 * Globals.Fields under MemoryDataKey.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using _Ixririo_ = Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class MemoryDataProcessor
    {
        /// <summary>
        /// Converts a field's Data string to FieldData and back; ReadFieldsInDoc and ReadDocument
        /// use it to rewrite a repeated field's identity.
        /// </summary>
        private JsonParser _jsonParser = new JsonParser();
        /// <summary>
        /// ButtonEventController.Connection is read when this initializer runs, so the handler is
        /// bound to whichever connection exists when the processor is created.
        /// </summary>
        private ReferenceListGenerator referenceListGenerator = new ReferenceListGenerator(
            new GetJournalNameHandler(ButtonEventController.Connection.GetJournalName));

        /// <summary>
        /// 对某文档的内存数据按备注编号排序
        /// </summary>
        /// <param name="docName"></param>
        public void Sort(string docName)
        {
            // A document with no list is left as it is; no error is raised.
            if (!Globals.DictMemoryData.ContainsKey(docName))
            {
                return;
            }
            // The list is sorted in place, so the shared list in Globals is reordered for every
            // other caller that reads it.
            List<MemoryData> listMemData = Globals.DictMemoryData[docName];
            // List<T>.Sort is not stable, so this second sort decides the final order by comparing
            // FieldLogicID first and BOrderInField second.
            listMemData.Sort(new MemoryDataFieldLogicSorter());
            listMemData.Sort(new MemoryDataBibLogicSorter());
        }

        /// <summary>
        /// 按域编号排序内存数据器
        /// </summary>
        public class MemoryDataFieldLogicSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// Ascending by field number only; records inside one field keep no defined order.
            /// </summary>
            public int Compare(MemoryData x, MemoryData y)
            {
                return x.FieldLogicID.CompareTo(y.FieldLogicID);
            }
        }

     
        /// <summary>
        /// 先按FieldLogicID、再按BOrderInField排序内存数据器
        /// </summary>
        public class MemoryDataBibLogicSorter : IComparer<MemoryData>
        {
            public int Compare(MemoryData x, MemoryData y)
            {
                // Example: records (FieldLogicID 2, BOrderInField 3) and (2, 1) tie on the first
                // key, so 3 is compared with 1, the result is positive, and (2, 1) sorts first.
                int result = x.FieldLogicID.CompareTo(y.FieldLogicID);
                return result != 0 ? result : x.BOrderInField.CompareTo(y.BOrderInField);
            }
        }

        /// <summary>
        /// Orders by BLogicID, ascending when constructed with true and descending when constructed
        /// with false.
        /// </summary>
        public class MemoryDataBLogicIDSorter : IComparer<MemoryData>
        {
            bool _direct;
            public MemoryDataBLogicIDSorter(bool direct)
            {
                _direct = direct;
            }
            public int Compare(MemoryData x, MemoryData y)
            {
                if (_direct)
                {
                    return x.BLogicID.CompareTo(y.BLogicID);
                }
                else
                {
                    // The descending order comes from swapping the operands, not from negating:
                    // for BLogicID 1 and 5 this returns 5.CompareTo(1), which is positive, so 5
                    // sorts first.
                    return y.BLogicID.CompareTo(x.BLogicID);
                }
            }
        }

        /// <summary>
        /// 按一个域中逻辑备注号排序内存数据器
        /// </summary>
        public class MemoryDataBOrderInFieldIDSorter : IComparer<MemoryData>
        {
            public int Compare(MemoryData x, MemoryData y)
            {
                return x.BOrderInField.CompareTo(y.BOrderInField);
            }
        }

        /// <summary>
        /// 按一个域中物理备注号排序内存数据器
        /// </summary>
        public class MemoryDataBPhysicsIDInFieldIDSorter : IComparer<MemoryData>
        {
            /// <summary>
            /// GenerateAuthorYearDispText uses this order, so the suffix letters follow the
            /// citation numbers.
            /// </summary>
            public int Compare(MemoryData x, MemoryData y)
            {
                return x.BPhysicsID.CompareTo(y.BPhysicsID);
            }
        }

        /// <summary>
        /// 按作者名和出版年排序内存数据器
        /// </summary>
        public class MemoryDataAuthorYearSorter : IComparer<MemoryData>
        {
            public int Compare(MemoryData x, MemoryData y)
            {
                // Author and year are joined into one string before a culture-sensitive compare,
                // and a null part joins as empty. Example: "Li" + "2019" gives "Li2019" and "Lin"
                // + "2018" gives "Lin2018"; the compare is decided at the third character, '2'
                // against 'n'.
                return (x.AuthorDisplayText + x.PublishYear).CompareTo(y.AuthorDisplayText + y.PublishYear);
            }
        }

        /// <summary>
        /// 查找指定字段，按自然顺序返回
        /// </summary>
        /// <param name="docName">被查找的文档</param>
        /// <param name="fieldId">被查找的字段</param>
        /// <returns>按照fieldId查找的MemoryData类的列表</returns>
        public List<MemoryData> GetMemoryDataReocrd(string docName, Guid fieldId)
        {
            // This empty list is replaced by the result of FindAll below.
            List<MemoryData> listMemoryData = new List<MemoryData>();
            // Unlike Sort, a document with no list is an error here.
            if (!Globals.DictMemoryData.ContainsKey(docName))
            {
                throw new ArgumentException("未能为该Word文档提供格式化要求,原因：没有找到该文档路径对应的Word文件");
            }

            List<MemoryData> listDatas = Globals.DictMemoryData[docName];
            // A method-group predicate takes no extra argument, so the field id is handed to
            // FindBibliographyByFieldId through this property and cleared once FindAll has run.
            FindFieldIdParameter = fieldId;
            listMemoryData = listDatas.FindAll(FindBibliographyByFieldId);
            FindFieldIdParameter = Guid.Empty;
            // FindAll keeps the stored order, so the matches are sorted again by their order
            // inside the field.
            listMemoryData.Sort(new MemoryDataBOrderInFieldIDSorter());
            return listMemoryData;

        }

        /// <summary>
        /// 用于按作者名和出版年查单个匹配的文献时的Param
        /// </summary>
        public bool FindBibliographyByAuthorAndYear(MemoryData biblioraphy)
        {
            // Both strings must match exactly, using ordinal string equality, and a null equals
            // only null.
            if (biblioraphy.AuthorDisplayText == FindNameParameter && biblioraphy.PublishYear == FindYearParameter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 用于按文献id查单个匹配的文献时的Param
        /// </summary>
        public bool FindBibliographyById(MemoryData biblioraphy)
        {
            // Reads FindBibliographyIdParameter, which GetSameAuthorAndYearRecord sets right
            // before calling Find.
            if (biblioraphy.BibliographyID == FindBibliographyIdParameter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Predicate for GetMemoryDataReocrd; it compares against FindFieldIdParameter, which that
        /// method sets before FindAll and resets to Guid.Empty afterwards.
        /// </summary>
        public bool FindBibliographyByFieldId(MemoryData region)
        {
            if (region.FieldID == FindFieldIdParameter)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// These four private properties carry search values from the calling method to the
        /// predicate methods above. They are only meaningful between their assignment and the Find
        /// or FindAll that follows.
        /// </summary>
        Guid FindBibliographyIdParameter { get; set; }
        string FindNameParameter { get; set; }
        string FindYearParameter { get; set; }
        Guid FindFieldIdParameter { get; set; }

        /// <summary>
        /// 查询和指定文献的作者名和出版年相同的所有文献
        /// </summary>
        /// <param name="bibliographyId">指定文献的ID</param>
        /// <returns>返回一个列表</returns>
        public List<MemoryData> GetSameAuthorAndYearRecord(String documentName, Guid bibliographyId)
        {
            // The key is the folder path joined directly to documentName, so the caller passes the
            // name with a leading backslash, as GenerateAuthorYearDispText does. A key with no
            // list throws KeyNotFoundException.
            List<MemoryData> listDatas = Globals.DictMemoryData[Globals.ActiveDocument.Path + documentName];
            List<MemoryData> listBibMessage = new List<MemoryData>();
            FindBibliographyIdParameter = bibliographyId;
            // Find returns the first record with this bibliography id, or null when there is none.
            MemoryData spcificBib = listDatas.Find(FindBibliographyById);
            FindBibliographyIdParameter = Guid.Empty;
            // When the id is not in the list, an empty list is returned.
            if (spcificBib != null)
            {
                FindNameParameter = spcificBib.AuthorDisplayText;
                FindYearParameter = spcificBib.PublishYear;
                // The record found above meets its own author and year test, so in this branch the
                // result always contains at least that record.
                listBibMessage = listDatas.FindAll(FindBibliographyByAuthorAndYear);
            }

            return listBibMessage;
        }

        /// <summary>
        /// 得到作者出版年的显示内容
        /// </summary>
        /// <param name="bibId"></param>
        /// <param name="yearText"></param>
        /// <param name="syas"></param>
        /// <param name="ls_MemoryData"></param>
        /// <returns></returns>
        public string GenerateAuthorYearDispText(Guid bibId, string yearText, _Ixririo_.RefStyle.SameAuthorYearAppedSuffix syas, ref List<MemoryData> ls_MemoryData)
        {
            // The list is passed by ref and only appended to, so the caller keeps the same list,
            // now holding the matched records with their display text set.
            if (ls_MemoryData == null)
            {
                ls_MemoryData = new List<MemoryData>();
            }
            try
            {
                // The lookup goes through the shared processor in Globals, and the leading
                // backslash completes the Path + name key used there.
                List<MemoryData> ls_Temp = Globals.MemoryDataProcessor.GetSameAuthorAndYearRecord(@"\" + Globals.ActiveDocument.Name, bibId);
                if (ls_Temp.Count > 0)
                {
                    ls_MemoryData.AddRange(ls_Temp);
                }
                // Sorting by citation number decides which record gets the first letter.
                ls_MemoryData.Sort(new MemoryDataBPhysicsIDInFieldIDSorter());
                // With a single record, no suffix is added, and the record's own PublishYear is
                // used rather than yearText.
                if (ls_MemoryData.Count == 1)
                {
                    ls_MemoryData[0].PublishYearDisplayText = ls_MemoryData[0].PublishYear;
                    return ls_MemoryData[0].PublishYearDisplayText;
                }

                // This starts empty and is only replaced inside the switch, so it is also what is
                // returned if the loop never runs.
                string newYearText = string.Empty;
                if (ls_MemoryData.Count > 0)
                {
                    // Position i gives the suffix: i = 0 gives "a" or "A", i = 1 gives "b", and so
                    // on. Example: yearText "2019" and three records with BPhysicsID 4, 1 and 7
                    // are sorted to 1, 4, 7 and get 2019a, 2019b and 2019c.
                    for (int i = 0; i < ls_MemoryData.Count; i++)
                    {
                        // Any other value of syas matches neither case, so newYearText keeps its
                        // earlier value, which starts as the empty string.
                        switch (syas)
                        {
                            case _Ixririo_.RefStyle.SameAuthorYearAppedSuffix.AppedUper:
                                {
                                    switch (i + 1)
                                    {
                                        case 0:
                                            newYearText = string.Empty;
                                            break;
                                        case 1:
                                            newYearText = yearText + "A";
                                            break;
                                        case 2:
                                            newYearText = yearText + "B";
                                            break;
                                        case 3:
                                            newYearText = yearText + "C";
                                            break;
                                        case 4:
                                            newYearText = yearText + "D";
                                            break;
                                        case 5:
                                            newYearText = yearText + "E";
                                            break;
                                        case 6:
                                            newYearText = yearText + "F";
                                            break;
                                        case 7:
                                            newYearText = yearText + "G";
                                            break;
                                        case 8:
                                            newYearText = yearText + "H";
                                            break;
                                        case 9:
                                            newYearText = yearText + "I";
                                            break;
                                        case 10:
                                            newYearText = yearText + "J";
                                            break;
                                        case 11:
                                            newYearText = yearText + "K";
                                            break;
                                        case 12:
                                            newYearText = yearText + "L";
                                            break;
                                        case 13:
                                            newYearText = yearText + "M";
                                            break;
                                        case 14:
                                            newYearText = yearText + "N";
                                            break;
                                        case 15:
                                            newYearText = yearText + "O";
                                            break;
                                        case 16:
                                            newYearText = yearText + "P";
                                            break;
                                        case 17:
                                            newYearText = yearText + "Q";
                                            break;
                                        case 18:
                                            newYearText = yearText + "R";
                                            break;
                                        case 19:
                                            newYearText = yearText + "S";
                                            break;
                                        case 20:
                                            newYearText = yearText + "T";
                                            break;
                                        case 21:
                                            newYearText = yearText + "U";
                                            break;
                                        case 22:
                                            newYearText = yearText + "V";
                                            break;
                                        case 23:
                                            newYearText = yearText + "W";
                                            break;
                                        case 24:
                                            newYearText = yearText + "X";
                                            break;
                                        case 25:
                                            newYearText = yearText + "Y";
                                            break;
                                        case 26:
                                            newYearText = yearText + "Z";
                                            break;
                                        // Positions past the 26th get the bare year; the 27th
                                        // record under "2019" is shown as 2019.
                                        default:
                                            newYearText = yearText.ToString();
                                            break;
                                    }
                                }
                                break;
                            case _Ixririo_.RefStyle.SameAuthorYearAppedSuffix.AppedLower:
                                {
                                    switch (i + 1)
                                    {
                                        case 0:
                                            newYearText = string.Empty;
                                            break;
                                        case 1:
                                            newYearText = yearText + "a";
                                            break;
                                        case 2:
                                            newYearText = yearText + "b";
                                            break;
                                        case 3:
                                            newYearText = yearText + "c";
                                            break;
                                        case 4:
                                            newYearText = yearText + "d";
                                            break;
                                        case 5:
                                            newYearText = yearText + "e";
                                            break;
                                        case 6:
                                            newYearText = yearText + "f";
                                            break;
                                        case 7:
                                            newYearText = yearText + "g";
                                            break;
                                        case 8:
                                            newYearText = yearText + "h";
                                            break;
                                        case 9:
                                            newYearText = yearText + "i";
                                            break;
                                        case 10:
                                            newYearText = yearText + "j";
                                            break;
                                        case 11:
                                            newYearText = yearText + "k";
                                            break;
                                        case 12:
                                            newYearText = yearText + "l";
                                            break;
                                        case 13:
                                            newYearText = yearText + "m";
                                            break;
                                        case 14:
                                            newYearText = yearText + "n";
                                            break;
                                        case 15:
                                            newYearText = yearText + "o";
                                            break;
                                        case 16:
                                            newYearText = yearText + "p";
                                            break;
                                        case 17:
                                            newYearText = yearText + "q";
                                            break;
                                        case 18:
                                            newYearText = yearText + "r";
                                            break;
                                        case 19:
                                            newYearText = yearText + "s";
                                            break;
                                        case 20:
                                            newYearText = yearText + "t";
                                            break;
                                        case 21:
                                            newYearText = yearText + "u";
                                            break;
                                        case 22:
                                            newYearText = yearText + "v";
                                            break;
                                        case 23:
                                            newYearText = yearText + "w";
                                            break;
                                        case 24:
                                            newYearText = yearText + "x";
                                            break;
                                        case 25:
                                            newYearText = yearText + "y";
                                            break;
                                        case 26:
                                            newYearText = yearText + "z";
                                            break;
                                        default:
                                            newYearText = yearText.ToString();
                                            break;
                                    }
                                }
                                break;
                        }

                        // The suffix is written to the record in the caller's list and also to the
                        // first record with the same bibliography id in the active document's
                        // shared list.
                        ls_MemoryData[i].PublishYearDisplayText = newYearText;
                        Guid guid_BibId = ls_MemoryData[i].BibliographyID;
                        // The key is the active document's path, a backslash and its name, which
                        // is the same form GetSameAuthorAndYearRecord is given above.
                        MemoryData md = Globals.DictMemoryData[Globals.ActiveDocument.Path + @"\" + Globals.ActiveDocument.Name].Find(memData => memData.BibliographyID.Equals(guid_BibId));
                        if (md != null)
                        {
                            md.PublishYearDisplayText = newYearText;
                        }
                    }
                }


                // Returns the text assigned to the record for bibId, or the last one assigned
                // when bibId is not in the list.
                MemoryData md_Bib = ls_MemoryData.Find(memData => memData.BibliographyID.Equals(bibId));
                return md_Bib != null ? md_Bib.PublishYearDisplayText : newYearText;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns -1 when the document or the field is unknown. The SetInsert* methods add 1 to
        /// this, so an unknown anchor field gives 0.
        /// </summary>
        public int GetFieldLogicIdByFieldId(string docName, Guid fieldId)
        {
            if (!Globals.DictMemoryData.ContainsKey(docName))
            {
                return -1;
            }
            List<MemoryData> datas = Globals.DictMemoryData[docName];
            // Only the first record carrying this FieldID is read.
            MemoryData m = datas.Find(mData => mData.FieldID.Equals(fieldId));
            if (m == null)
            {
                return -1;
            }
            else
            {
                return m.FieldLogicID;
            }
        }

        /// <summary>
        /// 针对插入域的一系列操作设置插入域的域编号
        /// 针对Custom格式
        /// </summary>
        /// <param name="fieldCode"></param>
        /// <returns></returns>
        public int SetInsertFieldLogicId(string fieldCode)
        {
            // This stays 1 when no earlier field can be used as an anchor.
            int curFieldLogicId = 1;	//1是一条新记录的开始
            Field currentField = null;
            // The search runs over Word's own field collection for the active document, not over
            // the records in memory.
            Fields fields = Globals.WordApplication.ActiveDocument.Fields;
            for (int i = 1; i <= fields.Count; i++)
            {
                // Only add-in fields are checked.
                if (fields[i].Type == WdFieldType.wdFieldAddin)
                {
                    // Fields are indexed from 1, and the field before the matching one is the
                    // anchor for numbering. When the match is the very first field, there is no
                    // anchor and the number stays 1.
                    if (fields[i].Code.Text.Contains("ADDIN EvleVo.Ref.") && fields[i].Code.Text.Equals(fieldCode) && i > 1)
                    {
                        currentField = fields[i - 1];
                        break;
                    }
                }
            }
            if (currentField != null)
            {
                FieldProcessor fieldProcessor = new FieldProcessor();
                FieldData dataTemp = null;
                // GetFieldDataByCode fills dataTemp through the ref argument; if it stays null,
                // the number stays 1.
                fieldProcessor.GetFieldDataByCode(currentField.Code.Text, ref dataTemp);
                if (dataTemp != null)
                {
                    // Example: if the anchor field has FieldLogicID 3, the new field gets 4.
                    // UpdataMemoryFieldLogicId(4) can then move the existing 4 and above up by one
                    // to make room.
                    curFieldLogicId = GetFieldLogicIdByFieldId(Globals.MemoryDataKey, dataTemp.FieldID) + 1;
                }
            }
            return curFieldLogicId;
        }

        /// <summary>
        /// 针对插入域的一系列操作设置插入域的域编号
        /// 针对跨页域中带跨页备注的设置编辑定制窗口中插入域时的域序号
        /// </summary>
        /// <param name="fieldCode"></param>
        /// <returns></returns>
        public int SetInsertFieldLogicIdOnePage(string fieldCode, int pageNo)
        {
            // This works as SetInsertFieldLogicId does, except that the field before the match
            // only serves as the anchor when its memory record is on page pageNo.
            int curFieldLogicId = 1;	//1是一条新记录的开始
            Field currentField = null;
            Fields fields = Globals.WordApplication.ActiveDocument.Fields;
            // This is set inside the loop and only checked there.
            MemoryData memoryData;

            for (int i = 1; i <= fields.Count; i++)
            {
                if (fields[i].Type == WdFieldType.wdFieldAddin)
                {
                    // If the page test below fails, the loop goes on, so a later field with the
                    // same code can still find an anchor on the right page.
                    if (fields[i].Code.Text.Contains("ADDIN EvleVo.Ref.") && fields[i].Code.Text.Equals(fieldCode) && i > 1)
                    {
                        // The lookup happens inside the loop, so it only runs when a matching
                        // field is found; a MemoryDataKey with no list throws here.
                        List<MemoryData> datas = Globals.DictMemoryData[Globals.MemoryDataKey];
                        // The record for the preceding field is found by comparing field codes,
                        // and the first match is used. The lambda captures i, but Find runs it at
                        // once, so the current index is used.
                        memoryData = datas.Find(c => c.FieldCode == fields[i - 1].Code.Text);
                        if (memoryData != null)
                        {
                            if (memoryData.PageNo == pageNo)
                            {
                                currentField = fields[i - 1];
                                break;
                            }
                        }
                    }
                }
            }
            //确定插入跨页域中的备注序号时的原则--以是否本页域中已有此备注为依据				       
            if (currentField != null)
            {
                FieldProcessor fieldProcessor = new FieldProcessor();
                FieldData dataTemp = null;
                fieldProcessor.GetFieldDataByCode(currentField.Code.Text, ref dataTemp);
                if (dataTemp != null)
                {
                    curFieldLogicId = GetFieldLogicIdByFieldId(Globals.MemoryDataKey, dataTemp.FieldID) + 1;
                }
            }
            return curFieldLogicId;
        }

        /// <summary>
        /// 针对插入域一页的一系列操作设置插入域的域中备注编号
        /// </summary>
        /// <returns>返回插入域的域中备注编号，数据为空时返回0</returns>
        public int SetInsertFieldPhysicsIdOnePage(List<MemoryData> datas, Guid bibId, int pageNo, String fieldCode)
        {
            // An empty or null list gives 0, not 1.
            if (datas == null || datas.Count == 0)
            {
                return 0;
            }
            int BPhysicsId = 0;
            //检查域中有没有此备注，有则返回
            MemoryData temp = datas.Find(m => m.BibliographyID == bibId);
            if (temp != null)
            {
                BPhysicsId = temp.BPhysicsID;
            }
            else
            {
                // Otherwise the number is one past the highest on the same page and in the same
                // field. Example: existing numbers 1, 2 and 4 give 5, and no existing numbers give
                // 1.
                List<MemoryData> list_Memory = datas.FindAll(d => d.PageNo == pageNo && d.FieldCode == fieldCode);
                if (list_Memory == null || list_Memory.Count == 0)
                {
                    BPhysicsId = 1;
                }
                else
                {
                    // Max is safe here because the empty case was handled above.
                    BPhysicsId = list_Memory.Max(m => m.BPhysicsID) + 1;
                }
            }
            return BPhysicsId;
        }

        /// <summary>
        /// 针对插入域的一系列操作设置插入域的域中备注编号
        /// </summary>
        /// <returns>返回插入域的域中备注编号，数据为空时返回0</returns>
        public int SetInsertFieldPhysicsId(List<MemoryData> datas, Guid bibId)
        {
            if (datas == null || datas.Count == 0)
            {
                return 0;
            }
            int BPhysicsId = 0;
            //检查域中有没有此备注，有则返回
            MemoryData temp = datas.Find(example => example.BibliographyID.Equals(bibId));
            if (temp != null)
            {
                BPhysicsId = temp.BPhysicsID;
            }
            else
            {
                // This is one past the number of the last element, so datas must be ordered with
                // the highest number last. Example: a list ending in BPhysicsID 3 gives 4.
                BPhysicsId = datas[datas.Count - 1].BPhysicsID + 1;
            }
            return BPhysicsId;
        }

        /// <summary>
        /// 判断对备注能否重复插入
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="m_d"></param>
        /// <returns></returns>
        public bool IsRepeat(List<MemoryData> datas, MemoryData m_d)
        {
            if (datas == null || datas.Count == 0 || m_d == null)
            {
                return false;
            }
            // A repeat needs the same bibliography in the same field; the same work cited in
            // another field is not a repeat.
            MemoryData temp = datas.Find(example => example.BibliographyID.Equals(m_d.BibliographyID) && example.FieldID.Equals(m_d.FieldID));
            if (temp != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新内存数据某一页域中的某个引用的备注编号
        /// </summary>
        /// <param name="newBPhysicsID"></param>
        /// <param name="pageNo"></param>
        /// <param name="fieldCode"></param>
        public void UpdataMemoryBibPhysicsId(int newBPhysicsID, int pageNo, string fieldCode)
        {
            // The dictionary indexer is used directly, so the key must already exist; only a null
            // list stops the update.
            if (Globals.DictMemoryData[Globals.MemoryDataKey] == null)
            {
                return;
            }
            List<MemoryData> datas = Globals.DictMemoryData[Globals.MemoryDataKey];
            // Only records on the given page and with the given field code are renumbered.
            List<MemoryData> list_Memory = datas.FindAll(d => d.PageNo == pageNo && d.FieldCode == fieldCode);
            if (list_Memory == null || list_Memory.Count == 0)
            {
                return;
            }
            // Example: with newBPhysicsID 2, existing numbers 1, 2 and 3 become 1, 3 and 4, which
            // leaves 2 free for the new citation.
            foreach (MemoryData mem in list_Memory)
            {
                if (mem.BPhysicsID >= newBPhysicsID)
                {
                    mem.BPhysicsID += 1;
                }
            }
        }

        /// <summary>
        /// 更新内存数据域编号
        /// </summary>
        /// <param name="newFieldLogicId"></param>
        public void UpdataMemoryFieldLogicId(int newFieldLogicId)
        {
            // As in UpdataMemoryBibPhysicsId, the key must exist, and only a null list is guarded.
            if (Globals.DictMemoryData[Globals.MemoryDataKey] == null)
            {
                return;
            }
            // Every record in the document is shifted. Example: with newFieldLogicId 3, field
            // numbers 1, 2, 3 and 4 become 1, 2, 4 and 5.
            foreach (MemoryData dt in Globals.DictMemoryData[Globals.MemoryDataKey])
            {
                if (dt.FieldLogicID >= newFieldLogicId)
                {
                    dt.FieldLogicID += 1;
                }
            }
        }

        /// <summary>
        /// 根据纪录的和已知的文献
        /// 查询内存中的数据
        /// 并且刷新显示的内容
        /// </summary>
        /// <param name="docName">当前活动文档名称</param>
        /// <param name="guid_BibId">所要查询的文献Id</param>
        /// <param name="str_PublishYearText">所要查找的出版年的显示内容</param>
        /// <returns>与当前文献一致的域Id</returns>
        public Dictionary<Guid, int> GetMemoryDataByBibId(string docName, Guid guid_BibId, string str_PublishYearText)
        {
            // The list is always taken from Globals.MemoryDataKey.
            List<MemoryData> ls = Globals.DictMemoryData[Globals.MemoryDataKey];
            Dictionary<Guid, int> dict_FieldData = new Dictionary<Guid, int>();
            // Each record citing the bibliography gets the new display text. The dictionary only
            // gathers the distinct field ids of those records, and every value is 0.
            for (int i = 0; i < ls.Count; i++)
            {
                if (ls[i].BibliographyID.Equals(guid_BibId))
                {
                    if (!dict_FieldData.ContainsKey(ls[i].FieldID))
                    {
                        dict_FieldData.Add(ls[i].FieldID, 0);
                    }
                    ls[i].PublishYearDisplayText = str_PublishYearText;
                }
            }

            return dict_FieldData;
        }

        /// <summary>
        /// 创建所有备注的检索内容信息
        /// </summary>
        /// <returns></returns>
        public bool GenerateTitleAuthorMediaTextInDoc(BibTableAccessor bibTableAccessor)
        {
            // Details are fetched once for each bibliography; later records of the same
            // bibliography copy the cached strings.
            List<MemoryData> documentMemoryDatas = Globals.DictMemoryData[Globals.MemoryDataKey];
            Dictionary<Guid, string> dictTitleAuthorMedia = new Dictionary<Guid, string>();
            Dictionary<Guid, string> dictAuthorDisplayText = new Dictionary<Guid, string>();
            Bibliography fullBib = null;
            for (int i = 0; i < documentMemoryDatas.Count; i++)
            {
                // For a cached bibliography, both the search text and the author text are copied
                // from its first record.
                if (dictTitleAuthorMedia.ContainsKey(documentMemoryDatas[i].BibliographyID))
                {
                    documentMemoryDatas[i].TitleAuthorMedia = dictTitleAuthorMedia[documentMemoryDatas[i].BibliographyID];
                    if (dictAuthorDisplayText.ContainsKey(documentMemoryDatas[i].BibliographyID))
                    {
                        documentMemoryDatas[i].AuthorDisplayText = dictAuthorDisplayText[documentMemoryDatas[i].BibliographyID];
                    }
                }
                else
                {
                    // The record's author text is rebuilt from the fetched details below.
                    fullBib = bibTableAccessor.GetBibById(Globals.MemoryDataKey, documentMemoryDatas[i].BibliographyID);

                    //处理备注作者姓名
                    System.Text.StringBuilder srb_Author = new System.Text.StringBuilder();
                    if (fullBib.Authors != null)
                    {
                        for (int Index = 0; Index < fullBib.Authors.Length; Index++)
                        {
                            if (string.IsNullOrEmpty(fullBib.Authors[Index].FullName))
                            {
                                srb_Author.Append(fullBib.Authors[Index].FirstName);
                                srb_Author.Append(fullBib.Authors[Index].MiddleName);
                                srb_Author.Append(fullBib.Authors[Index].LastName);
                                if (!string.IsNullOrEmpty(fullBib.Authors[Index].FirstName)
                                    || !string.IsNullOrEmpty(fullBib.Authors[Index].MiddleName)
                                    || !string.IsNullOrEmpty(fullBib.Authors[Index].LastName))
                                {
                                    srb_Author.Append(";");
                                }
                            }
                            else if (!string.IsNullOrEmpty(fullBib.Authors[Index].FullName))
                            {
                                srb_Author.Append(fullBib.Authors[Index].FullName);
                                srb_Author.Append(";");
                            }
                        }
                    }
                    // The trailing ';' is removed, so "A;B;" becomes "A;B". With no author text at
                    // all, the record keeps its previous AuthorDisplayText.
                    if (!string.IsNullOrEmpty(srb_Author.ToString()))
                    {
                        documentMemoryDatas[i].AuthorDisplayText = srb_Author.Remove(srb_Author.Length - 1, 1).ToString();
                    }

                    //标题
                    documentMemoryDatas[i].TitleAuthorMedia = string.Format(
                        "{0};{1};{2}",
                        documentMemoryDatas[i].AuthorDisplayText,
                        fullBib.Title,
                        fullBib.Media);
                    // The search text has the form author;title;media. It and the author text are
                    // stored under the bibliography id; the ContainsKey check above keeps Add from
                    // meeting a duplicate key.
                    dictTitleAuthorMedia.Add(documentMemoryDatas[i].BibliographyID, documentMemoryDatas[i].TitleAuthorMedia);
                    dictAuthorDisplayText.Add(documentMemoryDatas[i].BibliographyID, documentMemoryDatas[i].AuthorDisplayText);
                }
            }
            // Always returns true; a failure surfaces only as an exception.
            return true;
        }

        /// <summary>
        /// 遍历当前文档的域集合，存储域。
        /// 如果是拖拽文献进来的文档的话，为域生成给定的域序列号。
        /// 然后将新域重新给Field赋值
        /// </summary>
        public void ReadFieldsInDoc()
        {
            // The list in Globals is not cleared here, so the fields are appended to whatever it
            // already holds.
            List<Field> fieldList = Globals.Fields[Globals.MemoryDataKey];
            foreach (Field fd in Globals.WordApplication.ActiveDocument.Fields)
            {
                if (fd.Type == WdFieldType.wdFieldAddin)
                {
                    // Reference fields are recognised by the prefix of their code.
                    if (fd.Code.Text.StartsWith("ADDIN EvleVo.Ref."))
                    {
                        Field _find = null;
                        foreach (Field temp in fieldList)
                        {
                            // Finding a collected field with the same code means this field
                            // repeats another one, so it is given a new identity below.
                            if (temp.Code.Text.Equals(fd.Code.Text))
                            {
                                _find = temp;
                                break;
                            }
                        }
                        if (_find != null) //拖拽而来的文件或者已经存在于内存中的内容，重新加载到memory中
                        {
                            string data = fd.Data;
                            Guid newFieldGuid = Guid.NewGuid();
                            // The new code is the prefix followed by the GUID as 32 hex digits
                            // ("N" format), and the same value goes into FieldID and FieldCode
                            // inside the data.
                            fd.Code.Text = "ADDIN EvleVo.Ref." + newFieldGuid.ToString("N");
                            FieldData fdData = _jsonParser.ParseToFieldData(data);
                            // If this field's own data cannot be parsed, the data of the field it
                            // repeats is used.
                            if (fdData == null)
                            {
                                data = _find.Data;
                                fdData = _jsonParser.ParseToFieldData(data);
                            }
                            fdData.FieldID = newFieldGuid;
                            fdData.FieldCode = "ADDIN EvleVo.Ref." + newFieldGuid.ToString("N");
                            data = _jsonParser.ParseToString(fdData);
                            fd.Data = data;
                        }
                        // Each reference field is added, renamed or not, so later repeats of its
                        // code are compared against it.
                        fieldList.Add(fd);
                    }

                    //本地项目中读取域中的参考文献等域加入到内存中
                    if (fd.Code.Text.Equals("ADDIN EvleVo.PublicStore") ||
                        fd.Code.Text.Equals("ADDIN EvleVo.Bib") ||
                        fd.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                    {
                        fieldList.Add(fd);
                    }
                }
            }
            // The same list object is stored back under the same key.
            Globals.Fields[Globals.MemoryDataKey] = fieldList;
        }

        /// <summary>
        /// 遍历当前文档的域集合，存储域。
        /// 如果是拖拽文献进来的文档的话，为域生成给定的域序列号。
        /// 然后将新域重新给fd_Field赋值
        /// </summary>
        public void ReadDocument()
        {
            // Unlike ReadFieldsInDoc, this clears the list in Globals and rebuilds it by walking
            // the document range by range.
            List<Field> fieldList = Globals.Fields[Globals.MemoryDataKey];

            fieldList.Clear();
            // These are the GoTo arguments that move to the next field named ADDIN; Missing fills
            // the unused Count argument.
            object what = WdGoToItem.wdGoToField;
            object which = WdGoToDirection.wdGoToNext;
            object name = "ADDIN";
            object missing = System.Reflection.Missing.Value;
            //遍历 WordApplication.ActiveDocument 的 内容范围
            Range rng = Globals.ActiveDocument.Content;
            // -1 can never equal a field count, so the first pass never stops at the progress
            // check.
            int oldFieldCount = -1;

            int i_DoEvents = 0;
            while (true)
            {
                // GoTo moves to the next ADDIN field after the start of rng.
                Range rng_GoTo = rng.GoTo(ref what, ref which, ref missing, ref name);
                // On the first pass, the range is widened back to the start of the document so
                // that fields before the first GoTo target are counted; on later passes, it runs
                // from the found field to the end.
                if (i_DoEvents == 0)
                {
                    rng_GoTo.SetRange(0, rng.End);
                }
                else
                {
                    rng_GoTo.SetRange(rng_GoTo.Start, rng.End);
                }
                // The range is pulled back to rng when GoTo lands before its start.
                if (rng_GoTo.Start < rng.Start)
                {
                    rng_GoTo.SetRange(rng.Start, rng.End);
                }

                // The walk stops when the remaining range holds as many fields as on the last
                // pass, which means no progress was made, or when it holds none.
                if (oldFieldCount == rng_GoTo.Fields.Count)
                {
                    break;
                }
                oldFieldCount = rng_GoTo.Fields.Count;
                if (rng_GoTo.Fields.Count == 0)
                {
                    break;
                }

                int i;
                // Fields are indexed from 1, and the loop runs through the last field in the
                // range.
                for (i = 1; i <= rng_GoTo.Fields.Count; i++)
                {
                    // Only codes containing "EvleVo" are handled; the first other field ends this
                    // pass.
                    if (rng_GoTo.Fields[i].Code.Text.Trim().Contains("EvleVo"))
                    {
                        Field temp = null;
                        // Public store, bibliography and proofread fields are never renamed, but
                        // they are still added below.
                        if (!rng_GoTo.Fields[i].Code.Text.Contains("PublicStore") && !rng_GoTo.Fields[i].Code.Text.Contains("Bib") && !rng_GoTo.Fields[i].Code.Text.Contains("Proofread"))
                        {
                            // temp is assigned for each element Find inspects, and Find stops at
                            // the first match, so when the result is not null, temp is the
                            // collected field with the same code.
                            if (fieldList.Find(fd_Field => (temp = fd_Field).Code.Text.Trim().Equals(rng_GoTo.Fields[i].Code.Text.Trim())) != null)
                            {
                                string data = rng_GoTo.Fields[i].Data;
                                Guid newFieldGuid = Guid.NewGuid();
                                rng_GoTo.Fields[i].Code.Text = "ADDIN EvleVo.Ref." + newFieldGuid.ToString("N");
                                FieldData fdData = _jsonParser.ParseToFieldData(data);
                                // If this field's data cannot be parsed, the data of the field it
                                // repeats is used.
                                if (fdData == null)
                                {
                                    data = temp.Data;
                                    fdData = _jsonParser.ParseToFieldData(data);
                                }
                                fdData.FieldID = newFieldGuid;
                                fdData.FieldCode = "ADDIN EvleVo.Ref." + newFieldGuid.ToString("N");
                                data = _jsonParser.ParseToString(fdData);
                                rng_GoTo.Fields[i].Data = data;
                            }
                        }
                        // Each EvleVo field is added, renamed or not, so later repeats are
                        // compared against it.
                        fieldList.Add(rng_GoTo.Fields[i]);
                    }
                    else
                    {
                        // The increment makes i - 1 point at this non-EvleVo field, so the next
                        // pass starts after it. When the loop ends normally, i - 1 is the last
                        // field in the range.
                        i++;
                        break;
                    }
                }
                // The next range starts one character past the result of the last field handled.
                rng.SetRange(rng_GoTo.Fields[i - 1].Result.End + 1, rng.End);
                // The counter only marks whether the first pass is over.
                i_DoEvents++;
            }
        }
    }
}
