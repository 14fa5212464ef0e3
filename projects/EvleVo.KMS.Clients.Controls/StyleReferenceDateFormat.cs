using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the date format of one language's reference list (StyleMultiLanguage "datetimeformat").
    public class StyleReferenceDateFormat : StyleLanguageEditor
    {
        public StyleReferenceDateFormat(LanguageSystem lan)
            : base(lan)
        {
            ReferenceList refList = GetReferenceList();
            AddChoices("日期格式",
                new string[] { "年-月-日", "月 日 年", "年-长月-长日" },
                new DateFormat[] { DateFormat.YearSignMonthSignDay, DateFormat.MonthSpaceDaySpaceYear, DateFormat.YearSignLongMonthSignLongDay },
                refList.DateFormatHandle, value => refList.DateFormatHandle = value);
        }
    }
}
