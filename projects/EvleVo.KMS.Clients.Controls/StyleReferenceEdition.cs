using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: how one language's reference list shows the edition (StyleMultiLanguage "styleedition").
    public class StyleReferenceEdition : StyleLanguageEditor
    {
        public StyleReferenceEdition(LanguageSystem lan)
            : base(lan)
        {
            ReferenceList refList = GetReferenceList();
            AddChoices("版本显示",
                new string[] { "中文版本", "全部中文版本", "英文版本", "全部英文版本" },
                new EditionDisplay[] { EditionDisplay.ChineseEdition, EditionDisplay.ChineseFullEdtion, EditionDisplay.EnglishEdition, EditionDisplay.EnglishFullEdition },
                refList.EditionFormat, value => refList.EditionFormat = value);
        }
    }
}
