/*
 * Maps a country display name to its two-letter code, using a lookup table built lazily from one
 * embedded string. GetCountryNameByDisplayName fills the shared static dictionary through LoadData
 * on its first call, or whenever the dictionary is empty, and then looks the name up.
 */
using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients
{
    public class CountryTool
    {
        /// <summary>
        /// 获取国家名称
        /// </summary>
        /// <returns></returns>
        public static string GetCountryNameByDisplayName(string displayName)
        {
            // Null or empty input returns an empty string before the table is touched.
            if (string.IsNullOrEmpty(displayName))
            {
                return string.Empty;
            }

            // Once the dictionary has entries, LoadData is not run again.
            if (CountryDicSouce == null || CountryDicSouce.Count == 0)
            {
                LoadData();
            }

            if (CountryDicSouce.ContainsKey(displayName))
            {
                return CountryDicSouce[displayName];
            }
            // An unknown name comes back unchanged, so callers get their own input rather than an
            // empty result.
            return displayName;
        }

        /// <summary>
        /// 载入数据
        /// </summary>
        static void LoadData()
        {
            CountryDicSouce = new Dictionary<string, string>();
            string[] countryCodes = CountrySouce.Split(new char[]{'&'}, StringSplitOptions.RemoveEmptyEntries);
            foreach (var code in countryCodes)
            {
                // Entries are separated by '&' and each has the form code;name. For "CN;中国", kv[0]
                // is "CN" and kv[1] is "中国", and the name becomes the key.
                string[] kv = code.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                // When two entries share a name, the first one in the string wins.
                if (!CountryDicSouce.ContainsKey(kv[1]))
                {
                    CountryDicSouce.Add(kv[1], kv[0]);
                }
            }
        }

        private static string CountrySouce = "AE;阿拉伯联合酋长国&AL;阿尔巴尼亚&AM;亚美尼亚&AR;阿根廷&AT;奥地利&AU;澳大利亚&AZ;阿塞拜疆&BE;比利时&BG;保加利亚&BH;巴林&BN;文莱&BO;玻利维亚&BR;巴西&BY;白俄罗斯&BZ;伯利兹&CA;加拿大&CB;加勒比海&CH;瑞士&CL;智利&CN;中国&CO;哥伦比亚&CR;哥斯达黎加&CZ;捷克共和国&DE;德国&DK;丹麦&DO;多米尼加共和国&DZ;阿尔及利亚&EC;厄瓜多尔&EE;爱沙尼亚&EG;埃及&ES;西班牙&FI;芬兰&FO;法罗群岛&FR;法国&GB;英国&GE;Georgia&GR;希腊&GT;危地马拉&HK;中国香港特别行政区&HN;洪都拉斯&HR;克罗地亚&HU;匈牙利&ID;印度尼西亚&IE;爱尔兰&IL;以色列&IN;印度&IQ;伊拉克&IR;伊朗&IS;冰岛&IT;意大利&JM;牙买加&JO;约旦&JP;日本&KE;肯尼亚&KG;吉尔吉斯坦&KR;韩国&KW;科威特&KZ;哈萨克斯坦&LB;黎巴嫩&LI;列支敦士登&LT;立陶宛&LU;卢森堡&LV;拉脱维亚&LY;利比亚&MA;摩洛哥&MC;摩纳哥&MK;FYROM&MN;蒙古&MO;中国澳门特别行政区&MV;马尔代夫&MX;墨西哥&MY;马来西亚&ME;黑山&NI;尼加拉瓜&NL;荷兰&NO;挪威&NZ;新西兰&OM;阿曼&PA;巴拿马&PE;秘鲁&PH;菲律宾&PK;巴基斯坦&PL;波兰&PR;波多黎各&PT;萄葡牙&PY;巴拉圭&QA;卡塔尔&RO;罗马尼亚&RS;塞尔维亚&RU;俄罗斯&SA;沙特阿拉伯&SE;瑞典&SG;新加坡&SI;斯洛文尼亚&SK;斯洛伐克&SV;萨尔瓦多&SY;叙利亚&TH;泰国&TN;突尼斯&TR;土耳其&TT;特立尼达和多巴哥&TW;台湾&UA;乌克兰&US;美国&UY;乌拉圭&UZ;乌兹别克斯坦&VE;委内瑞拉&VN;越南&YE;也门&ZA;南非&ZW;津巴布韦";

        private static Dictionary<string, string> CountryDicSouce = null;
    }
}
