using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: a missing author in one language's in-text author-year citation
    // (StyleMultiLanguage "missingintextauthoryear"), the author part of StyleMissingItemsSettingCodedOrder.
    public class StyleMissingItemsSettingAuthorYear : StyleLanguageEditor
    {
        public StyleMissingItemsSettingAuthorYear(LanguageSystem lan)
            : base(lan)
        {
            MissingItem missing = GetInTextAuthorYear().InTextMissingAuthor;
            AddChoices("缺少作者时",
                new string[] { "省略", "用文字代替", "用题名代替", "用缩写题名代替" },
                new MissingItem.MissingItemEnum[] { MissingItem.MissingItemEnum.Omit, MissingItem.MissingItemEnum.ReplaceText, MissingItem.MissingItemEnum.FullTitleReplace, MissingItem.MissingItemEnum.AbbrTitleReplace },
                missing.MissingItemE, value => missing.MissingItemE = value);
            AddText("代替的文字:", missing.ReplaceText, value => missing.ReplaceText = value);
        }
    }
}
