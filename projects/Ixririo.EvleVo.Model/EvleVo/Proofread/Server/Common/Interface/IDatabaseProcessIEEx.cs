/*
 * Declares export formats with fixed integer codes, and an interface that takes cookies, a URI and
 * page HTML and returns a string plus its ExportFileType.
 */
using System;
using System.Net;

namespace EvleVo.Proofread.Server.Common.Interface
{
    /// <summary>
    /// 导出文件格式
    /// </summary>
    public enum ExportFileType
    {
        BibTex=0,
        RIS=1,
        Evlevo=2,
        EndNote=3,
        XML=4,
        Pubmed=5,
        GetFilePath=6,
        NotePress=7,
        Text=0x8,
      
    }
    public interface IDatabaseProcessIEEx
    {
        string GetExportFile(CookieCollection cookies, Uri path, string html, out ExportFileType type);
    }
}
