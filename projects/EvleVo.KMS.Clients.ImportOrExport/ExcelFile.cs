/*
 * Writes a list of bibliography records to a new Excel workbook by driving Excel through COM
 * interop. The constructor first makes sure the interop assembly is in the install folder, writing
 * it out from embedded resources when it is missing. Export then starts an Excel instance and
 * writes one header row from a fixed list of column titles. It adds one row per record, choosing
 * each cell's value by matching the column title in a switch. The workbook is saved as a copy to
 * the target path before Excel is shut down.
 */
using System;
using System.IO;
using System.Collections.Generic;

using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;

using SfExcel2 = Microsoft.Office.Interop.Excel;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// 类实现将数据导出为excel
    /// </summary>
    public class ExcelFile : IExport
    {
        public ExcelFile()
        {
            // The assembly is written only when no file exists at that path, so a file already
            // there is never overwritten and is used as is.
            string filePath = Path.Combine(global::EvleVo.KMS.Clients.Configuration.Configuration.InstallPath, "Microsoft.Office.Interop.dll");
            if (!File.Exists(filePath))
            {
                File.WriteAllBytes(filePath, global::EvleVo.KMS.Clients.Resources.Resources.Microsoft_Office_Interop_Excel);
            }
        }

        #region IExport 成员
        /// <summary>
        /// 导出为Excel(excel库方式)
        /// </summary>
        /// <param name="data">被导出的对象</param>
        /// <param name="filePath">导出的文件路径</param>
        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            // The order of this array is the column order of the sheet. Each title must match a
            // case label below exactly, and a title with no matching case produces empty cells in
            // its column.
            string[] headers = new string[] { 
                "题录类型",
                "标题",
                "外文标题",
                "作者",
                "备注",
                "星标",
                "媒体",
                "ISSN/ISBN",
                "出版年度",
                "卷",
                "期",
                "页码范围",
                "DOI",
                "第二责任人",
                "关键词",
                "外文关键词",
                "摘要",
                "外文摘要",
                "国家",
                "中图分类号",
                "版本",
                "出版社",
                "出版地",
                "印次",
                "出版日期",
                "网络发布日期",
                "网络修改日期",
                "网络访问日期",
                "参考文献个数",
                "参考文献",
                "载体类型",
                "语言",
                "Url",
                "总页数",
                "字数",
                "插图数",
                "表格数",
                "被引频次",
                "本地引用次数",
                "来源类型",
                "完整度",
                "创建日期" };

            //如果路径中已存在文件，则删除此文件
            if (File.Exists(filePath))
            {
                // The deletion happens before Excel is started, so when Excel cannot be created
                // the method returns false and the previous file is already gone.
                File.Delete(filePath);
            }

            // The class id is resolved to a COM type and instantiated. The object is then cast to
            // the Excel Application interface that the rest of the method drives.
            Type excelType = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
            SfExcel2.Application excelApp = (SfExcel2.Application)Activator.CreateInstance(excelType);

            // A null here means no Excel object was obtained, so nothing has been written and
            // false is returned.
            if (excelApp == null)
            {
                return false;
            }

            //获取工作簿集合
            SfExcel2.Workbooks workbooks = excelApp.Workbooks;
            // The workbook is created from the macro-sheet template value. One more worksheet is
            // added with a count argument of 1 and the other arguments left as Type.Missing, and
            // all writing below goes to that added sheet.
            SfExcel2.Workbook workBook = workbooks.Add(SfExcel2.XlWBATemplate.xlWBATExcel4MacroSheet);

            SfExcel2.Worksheet workSheet = (SfExcel2.Worksheet)(workBook.Worksheets.Add(Type.Missing, Type.Missing, 1, Type.Missing));

            SfExcel2.Range rng = null;  //Range类型变量

            workSheet.Name = "NoteFist题录导出";

            // Excel cells are 1-based, so header i goes to row 1, column i + 1. Each header cell
            // gets palette colour index 15 and centred text.
            for (int i = 0; i < headers.Length; i++)
            {
                //对竖行进行赋值
                workSheet.Cells[1, (i + 1)] = headers[i];
                rng = (SfExcel2.Range)workSheet.Cells[1, (i + 1)];
                rng.Interior.ColorIndex = 15; //颜色代码     
                rng.HorizontalAlignment = SfExcel2.XlHAlign.xlHAlignCenter;
            }

            // Record i goes to row i + 2, below the header row, so data[0] lands in row 2 and
            // data[3] in row 5. An empty list leaves only the header row.
            for (int i = 0; i < data.Count; i++)
            {
                Bibliography item = data[i];
                for (int j = 0; j < headers.Length; j++)
                {
                    // The author text is rebuilt for every column of the row. Non-empty FullName
                    // values are joined with ";" and the trailing separator is trimmed, so names
                    // A, empty, B give "A;B". With no authors the string stays empty.
                    string authors = string.Empty;
                    if (item.Authors != null && item.Authors.Length > 0)
                    {
                        for (int k = 0; k < item.Authors.Length; k++)
                        {
                            if (!string.IsNullOrEmpty(item.Authors[k].FullName))
                            {
                                authors += item.Authors[k].FullName + ";";
                            }
                        }
                        if (authors.EndsWith(";"))
                        {
                            authors = authors.TrimEnd(';');
                        }
                    }
                    switch (headers[j])
                    {
                        case "题录类型":
                            Type enumType = typeof(Ixririo.EvleVo.Model.BibliographyType);
                            // The type cell shows a localized name looked up under the key "<enum
                            // full name>.<value>", for example
                            // "Ixririo.EvleVo.Model.BibliographyType.Journal". If the resource has
                            // no such key, GetString returns null and the cell is given null.
                            string enumStr = Ixririo.EvleVo.Resources.Enumeration.ResourceManager.GetString(enumType.FullName + "." + item.Type.ToString());
                            workSheet.Cells[i + 2, j + 1] = enumStr;
                            break;
                        case "标题":
                            workSheet.Cells[i + 2, j + 1] = item.Title;
                            break;
                        case "外文标题":
                            workSheet.Cells[i + 2, j + 1] = item.ForeignTitle;
                            break;
                        case "作者":
                            workSheet.Cells[i + 2, j + 1] = authors;
                            break;
                        case "是否自有版权":
                            workSheet.Cells[i + 2, j + 1] = item.IsAuthor.ToString();
                            break;
                        case "备注":
                            workSheet.Cells[i + 2, j + 1] = item.Comments;
                            break;
                        case "星标":
                            workSheet.Cells[i + 2, j + 1] = item.Star;
                            break;
                        case "媒体":
                            workSheet.Cells[i + 2, j + 1] = item.Media;
                            break;
                        case "ISSN/ISBN":
                            workSheet.Cells[i + 2, j + 1] = item.ISSN;
                            break;
                        case "出版年度":
                            workSheet.Cells[i + 2, j + 1] = item.Year;
                            break;
                        case "卷":
                            workSheet.Cells[i + 2, j + 1] = item.Volume;
                            break;
                        case "期":
                            workSheet.Cells[i + 2, j + 1] = item.Issue;
                            break;
                        case "页码范围":
                            workSheet.Cells[i + 2, j + 1] = item.PageScope;
                            break;
                        case "DOI":
                            workSheet.Cells[i + 2, j + 1] = item.DOI;
                            break;
                        case "第二责任人":
                            workSheet.Cells[i + 2, j + 1] = item.DutyPerson;
                            break;
                        case "关键词":
                            workSheet.Cells[i + 2, j + 1] = item.Keywords;
                            break;
                        case "外文关键词":
                            workSheet.Cells[i + 2, j + 1] = item.ForeignKeywords;
                            break;
                        case "摘要":
                            workSheet.Cells[i + 2, j + 1] = item.Abstract;
                            break;
                        case "外文摘要":
                            workSheet.Cells[i + 2, j + 1] = item.ForeignAbstract;
                            break;
                        case "国家":
                            workSheet.Cells[i + 2, j + 1] = item.Country;
                            break;
                        case "中图分类号":
                            workSheet.Cells[i + 2, j + 1] = item.CLC;
                            break;
                        case "版本":
                            workSheet.Cells[i + 2, j + 1] = item.Version;
                            break;
                        case "出版社":
                            workSheet.Cells[i + 2, j + 1] = item.Press;
                            break;
                        case "出版地":
                            workSheet.Cells[i + 2, j + 1] = item.Place;
                            break;
                        case "印次":
                            workSheet.Cells[i + 2, j + 1] = item.Prints;
                            break;
                        case "出版日期":
                            workSheet.Cells[i + 2, j + 1] = item.PrintDate;
                            break;
                        case "网络发布日期":
                            workSheet.Cells[i + 2, j + 1] = item.PublishDate;
                            break;
                        case "网络修改日期":
                            // Modified and accessed dates are written as their ToString text,
                            // while the other date columns pass the property values directly.
                            workSheet.Cells[i + 2, j + 1] = item.ModifiedDate.ToString();
                            break;
                        case "网络访问日期":
                            workSheet.Cells[i + 2, j + 1] = item.AccessedDate.ToString();
                            break;
                        case "参考文献个数":
                            workSheet.Cells[i + 2, j + 1] = item.ReferenceCount;
                            break;
                        case "参考文献":
                            workSheet.Cells[i + 2, j + 1] = item.References;
                            break;
                        case "载体类型":
                            workSheet.Cells[i + 2, j + 1] = item.MediaType;
                            break;
                        case "语言":
                            workSheet.Cells[i + 2, j + 1] = item.Language;
                            break;
                        case "Url":
                            workSheet.Cells[i + 2, j + 1] = item.Url;
                            break;
                        case "本地全文文件":
                            workSheet.Cells[i + 2, j + 1] = item.LocalFulltext;
                            break;
                        case "总页数":
                            workSheet.Cells[i + 2, j + 1] = item.PageCount;
                            break;
                        case "字数":
                            workSheet.Cells[i + 2, j + 1] = item.Words;
                            break;
                        case "插图数":
                            workSheet.Cells[i + 2, j + 1] = item.Pictures;
                            break;
                        case "表格数":
                            workSheet.Cells[i + 2, j + 1] = item.Tables;
                            break;
                        case "被引频次":
                            workSheet.Cells[i + 2, j + 1] = item.Citations;
                            break;
                        case "本地引用次数":
                            workSheet.Cells[i + 2, j + 1] = item.LocalReferenceCount;
                            break;
                        case "共享":
                            workSheet.Cells[i + 2, j + 1] = item.Shared.ToString();
                            break;
                        case "自动更新":
                            workSheet.Cells[i + 2, j + 1] = item.AutoUpdate;
                            break;
                        case "全文自动下载":
                            workSheet.Cells[i + 2, j + 1] = item.AutoDownload;
                            break;
                        case "来源类型":
                            workSheet.Cells[i + 2, j + 1] = item.Source;
                            break;
                        case "完整度":
                            workSheet.Cells[i + 2, j + 1] = item.Integerity;
                            break;
                        case "创建日期":
                            workSheet.Cells[i + 2, j + 1] = item.DateCreated;
                            break;
                        case "最后更新日期":
                            workSheet.Cells[i + 2, j + 1] = item.LastUpdate;
                            break;
                        case "自定义整型1":
                            workSheet.Cells[i + 2, j + 1] = item.Custom1;
                            break;
                        case "自定义整型2":
                            workSheet.Cells[i + 2, j + 1] = item.Custom2;
                            break;
                        case "自定义整型3":
                            workSheet.Cells[i + 2, j + 1] = item.Custom3;
                            break;
                        case "自定义整型4":
                            workSheet.Cells[i + 2, j + 1] = item.Custom4;
                            break;
                        case "自定义整型5":
                            workSheet.Cells[i + 2, j + 1] = item.Custom5;
                            break;
                        case "自定义字符串1":
                            workSheet.Cells[i + 2, j + 1] = item.CustomString1;
                            break;
                        case "自定义字符串2":
                            workSheet.Cells[i + 2, j + 1] = item.CustomString2;
                            break;
                        case "自定义字符串3":
                            workSheet.Cells[i + 2, j + 1] = item.CustomString3;
                            break;
                        case "自定义字符串4":
                            workSheet.Cells[i + 2, j + 1] = item.CustomString4;
                            break;
                        // A title with no case label writes an empty string, so the row keeps the
                        // same width as the header.
                        default:
                            workSheet.Cells[i + 2, j + 1] = "";
                            break;
                    }
                    // After the inner loop, rng holds the row's last cell (column headers.Length),
                    // and BorderAround below outlines that single cell.
                    rng = (SfExcel2.Range)workSheet.Cells[i + 2, j + 1];
                }

                rng.BorderAround(SfExcel2.XlLineStyle.xlContinuous, SfExcel2.XlBorderWeight.xlThin, SfExcel2.XlColorIndex.xlColorIndexAutomatic, null);
            }

            // SaveCopyAs writes the workbook to filePath while the open workbook stays unsaved,
            // which is what allows the Close(false) that follows.
            workBook.SaveCopyAs(filePath);
            // The workbook is closed unsaved and Excel quits, so no hidden Excel stays behind.
            workBook.Close(false, Type.Missing, Type.Missing);
            excelApp.Quit();

            // True means the copy was written. A failing COM call earlier in the method surfaces
            // as an exception rather than a false result, since nothing here catches it.
            return true;
        }

        #endregion
    }
}
