using System;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// a server to support operate word field 
    /// remark: the server is relationed with word2003
    /// </summary>
    internal class CommonUtil<T> where T : class
    {
        /// <summary>
        /// analysis and unlink all ndfirst fields of current document
        /// </summary>
        public static void AnalysisAllNFFieldAndUnLink()
        {
            int Index = 1;
            if (Globals.ActiveDocument.Fields.Count > 0)
            {
                do
                {
                    bool blnFlag = false;
                    Word.Field FieldTemp;
                    //analysis field
                    FieldTemp = Globals.ActiveDocument.Fields.Item(Index++);
                    blnFlag = FieldProcess.IsEvleVoField(ref FieldTemp);
                    if (!blnFlag && FieldTemp.Type == Word.WdFieldType.wdFieldAddin)
                    {
                        blnFlag = FieldTemp.Code.Text.Contains("ADDIN EvleVo.Bib");
                    }
                    //unlink field
                    if (blnFlag) { FieldTemp.Unlink(); Index--; }

                } while (Index > 0 && Index <= Globals.ActiveDocument.Fields.Count);
            }
        }

        /// <param name="fdList">the field collection to process</param>
        public static void AnalysisAllNFFieldAndDeleteDispText(ref Word.Fields fdList)
        {
            Word.Field fieldTemp = null;
            int Index = 1;

            while (Index <= fdList.Count)
            {
                fieldTemp = fdList.Item(Index++);
                if (
                    FieldProcess.IsEvleVoField(ref fieldTemp)
                    || FieldProcess.IsEvleVoBibField(ref fieldTemp)
                    || FieldProcess.IsEvleVoProoreadField(ref fieldTemp)
                    )
                {
                    fieldTemp.Result.Text = string.Empty;
                }
            }
        }



        /// <summary>
        /// seek specific direction 's field (to EvleVo's field)
        /// </summary>
        public static int LocationField(bool Direction, ref Word.Field fd_Location)
        {
            //search forward
            if (Direction)
            {
                //get Range
                object startLocation = Globals.WordApplication.Selection.End;
                object endLocation = Globals.ActiveDocument.Content.End;
                Word.Range wordRange = Globals.ActiveDocument.Range(ref startLocation, ref endLocation);
                //aim(watch out for null ref, or null value)
                if (wordRange == null) return 2;
                Word.Fields fields = wordRange.Fields;
                if ((fields == null) || (fields.Count == 0) )
                    return 2;
                for (int i = 1; i <= fields.Count; i++)
                {
                    fd_Location = fields.Item(i);
                    //if is nf's field, select and exit
                    if (FieldProcess.IsEvleVoField(ref fd_Location))
                    {
                        fd_Location.Select();
                        return 0;
                    }
                }
            }
            else//search backward
            {
                //get range
                object startLocation = Globals.ActiveDocument.Content.Start;
                object endLocation = Globals.WordApplication.Selection.Start;
                Word.Range wordRange = Globals.ActiveDocument.Range(ref startLocation, ref endLocation);
                //aim(watch out for null ref, or null value)
                if (wordRange == null) return 2;
                Word.Fields fields = wordRange.Fields;
                if ((fields == null) || (fields.Count == 0) )
                    return 2;
                for (int i = fields.Count; i >= 1; i--)
                {
                    fd_Location = fields.Item(i);
                    //if is nf's field, select and exit
                    if (FieldProcess.IsEvleVoField(ref fd_Location))
                    {
                        fd_Location.Select();
                        return 0;
                    }
                }
            }
            return 2;
        }

        /// <summary>
        /// judge cursor whether is in domain of nf's field,
        /// if yes, also return the field code if jugde value is true; or call in FALSE
        /// </summary>
        /// <returns>ture or false</returns>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode)
        {
            Word.Range _range = null;
            Word.Field _field = null;
            object startLocation = start;
            object endLocation = Globals.ActiveDocument.Content.End;
            int preFieldCount = 0;
            int postFieldCount = 0;


            //get front fields
            _range = Globals.ActiveDocument.Range(ref startLocation, ref endLocation);
            //exist field in front range
            if (_range.Fields.Count > 0)
            {
                preFieldCount = _range.Fields.Count;
                _field = _range.Fields.Item(1);
                //the field is NF's field ?
                if (FieldProcess.IsEvleVoField(ref _field))
                {
                    //if cursor is in domain of NF's field? 2 code point + 2 result point
                    if (
                         (_field.Code.Start - 1) == end
                         || _field.Code.End + 1 == end
                         || ((_field.Code.End + 1 > end)
                         && ((_field.Code.Start - 1 < end)))
                         || (_field.Result.Start - 1 == end)
                         || _field.Result.End + 1 == end
                         || ((_field.Result.End + 1 > end)
                         && (_field.Result.Start - 1) < end)
                        )
                    {
                        //get the field code
                        fieldCode = _field.Code.Text;
                        return true;
                    }
                }
            }

            //get behind fields
            startLocation = 0;
            endLocation = end;
            _range = Globals.ActiveDocument.Range(ref startLocation, ref endLocation);
            if (_range.Fields.Count > 0)
            {
                postFieldCount = _range.Fields.Count;
                _field = _range.Fields.Item(_range.Fields.Count);

                if (FieldProcess.IsEvleVoField(ref _field))
                {
                    //if cursor is in domain of NF's field? 2 code point + 2 result point
                    if (
                       _field.Code.End + 1 == end ||
                       _field.Result.End + 1 == end)
                    {
                        //get the field code
                        fieldCode = _field.Code.Text;
                        return true;
                    }
                }
            }

            //special judge 
            if (Globals.ActiveDocument.Fields.Count > (preFieldCount + postFieldCount))
            {
                fieldCode = Globals.ActiveDocument.Fields.Item(postFieldCount + 1).Code.Text;
                return true;
            }

            return false;
        }

        /// <summary>
        /// get specify type field's data
        /// </summary>
        /// <param name="fdField"></param>
        /// <returns></returns>
        public static T GetSpecFieldData(Word.Field fdField)
        {
            return Formatter<T>.Deserializer(Convert.FromBase64String(fdField.Data));
        }

        /// <summary>
        /// get specific field from collection
        /// </summary>
        /// <param name="fieldCode"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public static bool FindField(string fieldCode, ref Word.Field field)
        {
            //find marker field
            object objWdGoToItem = Word.WdGoToItem.wdGoToField;
            object objWdGoToDirection = Word.WdGoToDirection.wdGoToFirst;
            object objFieldCode = fieldCode;
            object objMissing = System.Reflection.Missing.Value;

            Word.Range rangeCursor = null;
            //find the field
            rangeCursor = Globals.WordApplication.ActiveDocument.GoTo(
                    ref objWdGoToItem, ref objWdGoToDirection, ref objMissing,
                    ref objFieldCode);

            ////is find the range for current NF's bookmark 
            if (rangeCursor == null)
                return false;

            //set range to end of document
            rangeCursor.SetRange(rangeCursor.Start, Globals.WordApplication.ActiveDocument.Content.End);

            //1.1 analysis field if total count greater than null 
            if (rangeCursor.Fields.Count == 0)
                return false;
            //1.2 field is greater than null
            if (rangeCursor.Fields.Item(1).Code.Text.Contains(fieldCode))
                field = rangeCursor.Fields.Item(1);

            ////not found NF's field, exit
            if (field == null)
                return false;


            return true;
        }

        /// <summary>
        /// get nf's field from current document by bookmark
        /// </summary>
        /// <returns>the nf's field</returns>
        public static Word.Field GetFieldFromBookmark(string bmarkFieldName)
        {
            //NF's bookmark
            object objBMKName = bmarkFieldName;

            //get NF's bookmark
            Word.Bookmark bmarkField = Globals.ActiveDocument.Bookmarks.Item(ref objBMKName);
            //get NF's field from bookmark
            return bmarkField.Range.Fields.Item(1);
        }

    }
}
