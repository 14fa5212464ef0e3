using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: one language's in-text author-year citation (StyleMultiLanguage "intextauthoryear").
    public class StyleInTextAuthorYear : StyleLanguageEditor
    {
        public StyleInTextAuthorYear(LanguageSystem lan)
            : base(lan)
        {
            // Each setter lambda captures inText, so every edit goes straight into this one object
            // as the user changes a field.
            InTextAuthorYear inText = GetInTextAuthorYear();
            AddText("作者与年份分隔符:", inText.AuthorYearSeparater, value => inText.AuthorYearSeparater = value);
            AddText("多条文献分隔符:", inText.MutilRefSeparater, value => inText.MutilRefSeparater = value);
            AddNumber("作者超过此数时省略:", inText.AuthorFormat.OutNumber, 0, 10, value => inText.AuthorFormat.OutNumber = value);
            AddNumber("省略时列出的作者数:", inText.AuthorFormat.OnlyShowNumber, 0, 10, value => inText.AuthorFormat.OnlyShowNumber = value);
            AddText("省略的作者用:", inText.AuthorFormat.OmitWord, value => inText.AuthorFormat.OmitWord = value);
            // The label array and the value array are paired by position, so both must keep the
            // same length and order.
            AddChoices("相同作者相同年份的文献",
                new string[] { "追加大写字母", "追加小写字母" },
                new SameAuthorYearAppedSuffix[] { SameAuthorYearAppedSuffix.AppedUper, SameAuthorYearAppedSuffix.AppedLower },
                inText.SameAuthorYearAppendSuffix, value => inText.SameAuthorYearAppendSuffix = value);
        }
    }
}
