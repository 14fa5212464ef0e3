// Written for the add-in (no file held it): treats the text of a reference's fields (the model's fields, beside FieldProcessor for Word's fields).
using System.Globalization;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 题录字段处理
    /// </summary>
    public class FieldProcesser
    {
        /// <summary>
        /// 按样式的题名大小写方式处理西文题名：保持原样、句首字母大写、实词首字母大写
        /// </summary>
        public string BibTitleFormat(string title, TitleCapitalType titleCapitalType)
        {
            if (string.IsNullOrEmpty(title) || !PublicMethod.IsEnglish(title))
            {
                return title;
            }
            switch (titleCapitalType)
            {
                case TitleCapitalType.SentenceFirstLetterCap:
                    string lower = title.ToLower();
                    return char.ToUpper(lower[0]) + lower.Substring(1);
                case TitleCapitalType.TermFirstLetterCap:
                    return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(title.ToLower());
                default:
                    return title;
            }
        }

        /// <summary>
        /// 按样式的页码格式处理引文页码：只显示起始页或显示全部页码
        /// </summary>
        public void PageProcess(PageFormat pageFormat, ref string pageScope)
        {
            if (pageScope != null && pageFormat == PageFormat.ShowStartPage)
            {
                pageScope = pageScope.Split('-', '\u2013', '~')[0].Trim();
            }
        }
    }
}
