/*
 * Loads name and word lists from files in the install path's Data folder into static caches on
 * first use. GetFamilyNames reads a gzip-compressed UTF-8 surname table and fills both the surname
 * list and the multi-character surname list, which GetMultiFamilyNames reuses. GetCommonWordSource
 * reads a plain UTF-8 word list. A list is reloaded only while it is empty, so a missing or empty
 * file makes later calls try again. Callers receive the cached list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.Security.Principal;
using System.IO;
using File = System.IO.File;
using Ixririo.EvleVo.Tool;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients
{
    public class DataSource
    {
        private static List<FamilyName> FamilySouce = new List<FamilyName>();
        private static List<MultiFamilyName> MultiFamilyNameSouce = new List<MultiFamilyName>();
        private static List<string> CommonWordSource = new List<string>();

        /// <summary>
        /// 获取姓
        /// </summary>
        /// <returns></returns>        
        public static List<FamilyName> GetFamilyNames()
        {
            if (FamilySouce.Count <= 0)
            {
                string installpath = MainProgramManager.GetInstallPath();
                string fileName = string.Format("{0}\\Data\\{1}", installpath, "FamilyName.txt");
                if (File.Exists(fileName))
                {
                    string content = Encoding.UTF8.GetString(DataCompress.GzipDecompress(File.ReadAllBytes(fileName)));
                    if (!string.IsNullOrEmpty(content))
                    {
                        // Lines are separated by CRLF and fields by tabs. Blank lines and empty
                        // fields are dropped before the fields are counted.
                        string[] contents = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string chinaFamilyName in contents)
                        {
                            string[] names = chinaFamilyName.Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
                            // Three fields mark a Chinese surname, with its pinyin in the third
                            // column; the second column is not used here.
                            if (names.Length == 3)
                            {
                                FamilyName model = new FamilyName() { _FamilyName = names[0], IsChina = 1, FamilyNamePinyin = names[2] };
                                // Two-character surnames go to the front, each new one ahead of
                                // the earlier ones. File order A, B yields B, A, followed by all
                                // other names.
                                if (names[0].Length == 2)
                                {
                                    FamilySouce.Insert(0, model);
                                }
                                else
                                {
                                    FamilySouce.Add(model);
                                }
                                // Any surname longer than one character also enters the
                                // multi-character list, in file order.
                                if (model._FamilyName.Length > 1)
                                {
                                    MultiFamilyName mf = new MultiFamilyName() { FamilyName = model._FamilyName, Length = model._FamilyName.Length, FamilyNameSpell = model.FamilyNamePinyin };
                                    MultiFamilyNameSouce.Add(mf);
                                }
                                continue;
                            }
                            else if (names.Length == 2)
                            {
                                // Two fields carry the IsChina flag as a number, and a non-numeric
                                // value makes int.Parse throw. Lines with any other field count
                                // are skipped.
                                FamilyName model = new FamilyName() { _FamilyName = names[0], IsChina = int.Parse(names[1]) };
                                FamilySouce.Add(model);
                            }
                        }
                    }
                }
            }
            return FamilySouce;
        }

        /// <summary>
        /// 获取复姓
        /// </summary>
        /// <returns></returns>        
        public static List<MultiFamilyName> GetMultiFamilyNames()
        {
            // If surnames are already cached, GetFamilyNames returns without reading, so this list
            // is filled only during the first surname load.
            if (MultiFamilyNameSouce.Count == 0)
            {
                GetFamilyNames();
            }
            return MultiFamilyNameSouce;
        }

        /// <summary>
        /// 获取常用词集合
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCommonWordSource()
        {
            if (CommonWordSource.Count <= 0)
            {
                string installpath = MainProgramManager.GetInstallPath();
                installpath = string.Format("{0}\\Data\\CommonWord.txt", installpath);
                if (File.Exists(installpath))
                {
                    using (StreamReader reader = new StreamReader(installpath, Encoding.UTF8))
                    {
                        string content = reader.ReadToEnd();
                        // One word per CRLF line, with empty lines skipped. Unlike FamilyName.txt,
                        // this file is read without decompression.
                        string[] contents = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string com in contents)
                        {
                            CommonWordSource.Add(com);
                        }
                    }
                }
            }
            return CommonWordSource;
        }
    }
}
