using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the author format of a Chinese reference list (StyleMultiLanguage "authorformat"),
    // the fields of StyleReferenceAuthorFormat_EN that Chinese names have.
    public class StyleReferenceAuthorFormat_CN : StyleLanguageEditor
    {
        public StyleReferenceAuthorFormat_CN(LanguageSystem lan)
            : base(lan)
        {
            AuthorFormat format = GetReferenceList().AuthorFormat;
            AddChoices("作者格式",
                new string[] { "只列出前几位作者", "列出所有作者" },
                new AuthorFormat.AuthorShowWay[] { AuthorFormat.AuthorShowWay.OnlyPart, AuthorFormat.AuthorShowWay.ListAll },
                format.AuthorShowWayE, value => format.AuthorShowWayE = value);
            AddNumber("列出的作者数:", format.OnlyShowNumber, 1, 10, value => format.OnlyShowNumber = value);
            AddText("省略的作者用:", format.OmitWord, value => format.OmitWord = value);
            AddText("作者之间分隔符:", format.Separater, value => format.Separater = value);
            AddText("末位作者前分隔符:", format.LastSeparater, value => format.LastSeparater = value);
        }
    }
}
