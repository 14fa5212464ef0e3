/*
 * Formats single bibliography fields for a reference list: the responsible-person suffix, the
 * edition text, the foreign title and the journal name. versionTreat checks the version and hands
 * it to versionDataChange, which picks digits, English ordinals or English words. englishTitle
 * delegates to FieldProcesser, and englishJournalName asks the local service for the requested
 * name form. The proxy property connects to that service over .NET Remoting on the loopback
 * address each time it is read.
 */
using System;
using System.Linq;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.OfficeAddin;
using System.Net;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// 概述：定义一些可以表达格式信息的方法
    /// </summary>
    public class ReferenceListParam
    {
        /// <summary>
        /// 对服务的引用
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // Same lookup as in ProofreadSetting, creating a new proxy on every access.
                return Activator.GetObject(typeof(IEvleVoService), String.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort)) as IEvleVoService;
            }
        }

        /// <summary>
        /// 责任人处理,例如“编” append 到name,第几版
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="bianOrYi">是否有编,译</param>
        /// <returns> </returns>
        public string dutyPersonTreat(Bibliography bibliography, string bianOrYi)
        {
            string name = bibliography.DutyPerson;
            // For the Other type with an editor marker, Media is used in place of the person's
            // name.
            if(bibliography.Type==(Ixririo.EvleVo.Model.BibliographyType)BibliographyType.Other
                &&bianOrYi.Contains("编")
                )
            {
                name=bibliography.Media;
            }
        
            // Empty names, and names that PublicMethod.IsEnglish accepts, get no suffix at all.
            if (String.IsNullOrEmpty(name))
            {
                return String.Empty;
            }
            else if (PublicMethod.IsEnglish(name))
            {
                return String.Empty;
            }

            //目前有很多都无法来解决正常的，还是考虑一个个解决吧，先解决常用到的这方面的东西
            //将文献对象中有分号的，用逗号取代
            String temp = "";
            temp = temp.Trim();
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i].ToString().Equals(","))
                {
                    temp = temp.Replace(temp[i], char.Parse("，"));
                }
                if (temp[i].ToString().Equals(",")||temp[i].ToString().Equals("，"))
                {
                    temp = temp.Replace(temp[i], char.Parse("，"));
                }
                if (temp[i].ToString().Equals(";")||temp[i].ToString().Equals("；"))
                {
                    temp = temp.Replace(temp[i], char.Parse("，"));
                }
                 
            }

                        
                // The suffix depends on the last character of name. Without a trailing 等, a
                // Chinese comma comes before 编 and 译; after 等, they follow directly. Both are
                // added when bianOrYi contains both, e.g. "，编，译".
                if (!name[name.Length - 1].ToString().Equals("等"))//量大要做出处理等于3，需要借助之前的参考文献格式数据
            {
                if (bianOrYi.Contains("编"))  
                    temp += "，编";
                if (bianOrYi.Contains("译"))
                    temp += "，译";
            }
            else
            {
                if (bianOrYi.Contains("编"))
                    temp += "编";
                if (bianOrYi.Contains("译"))
                    temp += "译";
            }
            return temp;
        }

        /// <summary>
        /// 版本转换处理
        /// </summary>
        /// <param name="editionDisplay"></param>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public string versionTreat(EditionDisplay editionDisplay, Bibliography bibliography)
        {
            int version;
            // Version is read through ToString and parsed with int.Parse, which throws on
            // non-numeric text; nothing here catches that.
            if (String.IsNullOrEmpty(bibliography.Version.ToString()))
            {
                return String.Empty;
            }
            else
            {
                version = int.Parse(bibliography.Version.ToString());
            }

            // Editions 1 and below print nothing, so only later editions get a label.
            if (version <= 1)
            {
                return string.Empty;
            }


            string result = string.Empty;
            // For version 2, ChineseArabic gives 第2版, ChineseArabicNoDi gives 2版, EnglishAbbrevAll
            // gives 2nd ed and EnglishAbbrevSpace gives second edition. Any other EditionDisplay
            // value gives an empty string.
            switch (editionDisplay)
            {
                case EditionDisplay.ChineseArabic://"第几版"
                    result = "第" + versionDataChange(version, false, false) + "版";
                    break;
                case EditionDisplay.ChineseArabicNoDi://“几版” 
                    result = versionDataChange(version, false, false) + "版";
                    break;
                case EditionDisplay.EnglishAbbrevAll://"1st ed.","2nd ed.","3rd ed.","4th ed.","5th ed."
                    result = versionDataChange(version, true, true) + " ed";
                    break;
                case EditionDisplay.EnglishAbbrevSpace://"1st ed.","2nd ed.","3rd ed.","4th ed.","5th ed."
                     result = versionDataChange(version, true, false) + " edition";
                    break;  
            }

            return result;

        }

        /// <summary>
        /// 对数据进行转换
        /// </summary>
        /// <param name="version"></param>
        /// <param name="isEnglishAbbre"></param>
        /// <param name="isAbbre"></param>
        /// <returns></returns>
        private string versionDataChange(int version, bool isEnglishAbbre, bool isAbbre)
        {
            // Digits are the fallback. The Chinese forms never set isEnglishAbbre, and numbers the
            // switches below do not list also keep their digits.
            string chineseResult = version.ToString();
            if (isEnglishAbbre)
            {
                if (isAbbre)
                {
                    // Any version other than 0 to 3 takes th, e.g. 4 gives 4th.
                    switch (version)
                    {
                        case 0:
                        case 1:
                            return string.Empty;
                        case 2:
                            chineseResult = version.ToString() + "nd";
                            break;
                        case 3:
                            chineseResult = version.ToString() + "rd";
                            break;
                        default:
                            chineseResult = version.ToString() + "th";
                            break;
                    }
                }
                else
                {
                    // Only 1 to 10 have words. 11 stays "11", so EnglishAbbrevSpace shows "11
                    // edition".
                    switch (version)
                    {
                        case 1:
                            chineseResult = "first";
                            break;
                        case 2:
                            chineseResult = "second";
                            break;
                        case 3:
                            chineseResult = "third";
                            break;
                        case 4:
                            chineseResult = "forth";
                            break;
                        case 5:
                            chineseResult = "fifth";
                            break;
                        case 6:
                            chineseResult = "sixth";
                            break;
                        case 7:
                            chineseResult = "seventh";
                            break;
                        case 8:
                            chineseResult = "eighth";
                            break;
                        case 9:
                            chineseResult = "ninth";
                            break;
                        case 10:
                            chineseResult = "tenth";
                            break;
                    }
                }
            }
            return chineseResult;
        }

        /// <summary>
        /// 题名的处理
        /// </summary>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public string englishTitle(Model.Bibliography bibliography, TitleCapitalType titleCapTitle)
        {
            // ForeignTitle is capitalised according to titleCapTitle, as applied by
            // FieldProcesser.BibTitleFormat.
            FieldProcesser fp = new FieldProcesser();
            return fp.BibTitleFormat(bibliography.ForeignTitle,titleCapTitle);
        }

        /// <summary>
        /// 英文刊名缩写
        /// 2位
        ///要根据刊名缩写的方式来获取对应的缩写
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="journalNameType"></param>
        /// <returns></returns>
        public string englishJournalName(Bibliography bibliography, JournalNameType journalNameType)
        {
            try
            {
                // Nothing is treated as Full.
                if (journalNameType == JournalNameType.Nothing)
                {
                    journalNameType = JournalNameType.Full;
                }

                //如果从客户端取回的数据不为空，且有此格式，就显示缩写.
                string abbreName = bibliography.Media;
                // An enum's ToString is never empty, so the service lookup below always runs.
                if (string.IsNullOrEmpty(journalNameType.ToString()))
                {
                    abbreName = bibliography.Media;
                }
                else
                {
                    // An empty answer clears the name rather than falling back to Media.
                    string res = proxy.GetJournalName(bibliography.Media, journalNameType);//如果是在期刊名为空的情况下调用这个方法不会出问题
                    if (string.IsNullOrEmpty(res))
                    {
                        abbreName = "";//不再显示原名
                    }
                    else
                    {
                        abbreName = res;
                    }
                }
                return abbreName;
            }
            catch
            {
                // Any exception, including a failed service call, yields an empty name.
                return string.Empty;
            }
        }
    }
}
