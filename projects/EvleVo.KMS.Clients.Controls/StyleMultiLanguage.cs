/*
 * Shows one tab for each available language system of the current style language, and puts in each
 * tab a per-language style editor picked by the className given to the constructor. The
 * constructor builds the tabs, keeps the LanguageSystem in each tab's Tag, and only then stores
 * className in formName. When the selected tab changes, the handler clears that tab and builds a
 * fresh editor of the same kind from the Tag. For "authorformat" the editor depends on the tab's
 * ISO language name, and only "en" and "zh-chs" get one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    public partial class StyleMultiLanguage : UserControl
    {
        /// <summary>
        /// Holds the className passed to the constructor, and the tab-change handler uses it to
        /// choose which editor to rebuild; with the parameterless constructor it stays empty, so no
        /// case matches and nothing is added.
        /// </summary>
        private string formName = string.Empty; //缺失条目中文文献作者各个语言.

        /// <summary>
        /// This tells which author editor was shown last, matching the selected tab's language.
        /// </summary>
        private AuthorType authorType;

        /// <summary>
        /// Builds only the designer layout, so the control has no language tabs.
        /// </summary>
        public StyleMultiLanguage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化缺失条目-中文作者设置
        /// </summary>
        /// <param name="className"></param>
        public StyleMultiLanguage(string className) 
        {
            InitializeComponent();

            #region 缺失条目和英文文献.
            List<LanguageSystem> languageList = new List<LanguageSystem>();
            // The key is the general style language's name; if it has no entry, the loop is
            // skipped and the control shows no tabs.
            if (StyleGeneral.Journal.MutilLanguageSystem.TryGetValue(StyleGeneral.Journal.General.StyleLanguage.LanguageName, out languageList))
            {
                //由多语言中动态创建.
                foreach (LanguageSystem languageSystem in languageList)
                {
                    // Unavailable languages get no tab, so a tab's index need not match its
                    // position in languageList.
                    if (languageSystem.IsAvailible)
                    {
                        TabPage tabTemp = new TabPage();
                        tabTemp.Text = languageSystem.LanguageName.ToString();
                        // The handler reads the LanguageSystem back from Tag to rebuild this tab's
                        // editor, so each tab stays bound to its own language.
                        tabTemp.Tag = languageSystem;
                        // Keys match exactly and are case-sensitive; an unknown className leaves
                        // every tab empty but still adds it.
                        switch (className)
                        {
                            case "missingcodeorder":
                                StyleMissingItemsSettingCodedOrder missingStyle = new StyleMissingItemsSettingCodedOrder(tabTemp.Tag as LanguageSystem);
                                tabTemp.Controls.Add(missingStyle);
                                break;

                            case "missingintextauthoryear":
                                StyleMissingItemsSettingAuthorYear missingauthorStyle = new StyleMissingItemsSettingAuthorYear(tabTemp.Tag as LanguageSystem);
                                tabTemp.Controls.Add(missingauthorStyle);
                                break;

                            case "intextauthoryear":
                                StyleInTextAuthorYear intextauthoryear = new StyleInTextAuthorYear(tabTemp.Tag as LanguageSystem);
                                tabTemp.Controls.Add(intextauthoryear);
                                break;

                            case "datetimeformat":
                                StyleReferenceDateFormat styleReferenceDateFormat = new StyleReferenceDateFormat(tabTemp.Tag as LanguageSystem);
                                tabTemp.Controls.Add(styleReferenceDateFormat);
                                break;

                            case "authorformat":
                                // The ISO name is lowercased first, so "ZH-CHS" and "zh-chs" both
                                // match; a language other than these two gets an empty tab here.
                                if (languageSystem.ISOLanguageName.ToLower() == "zh-chs")
                                {
                                    StyleReferenceAuthorFormat_CN styleReferenceAuthorFormatCN = new StyleReferenceAuthorFormat_CN(tabTemp.Tag as LanguageSystem);
                                    tabTemp.Controls.Add(styleReferenceAuthorFormatCN);
                                }
                                if (languageSystem.ISOLanguageName.ToLower() == "en")
                                {
                                    StyleReferenceAuthorFormat_EN styleReferenceAuthorFormatEN = new StyleReferenceAuthorFormat_EN(tabTemp.Tag as LanguageSystem);
                                    tabTemp.Controls.Add(styleReferenceAuthorFormatEN);
                                }
                                break;

                            case "template":
                                StyleReferenceTemplate styleReferenceTemplate = new StyleReferenceTemplate(tabTemp.Tag as LanguageSystem);
                                tabTemp.Controls.Add(styleReferenceTemplate);
                                break;

                            case "styleedition":             //以后英文另外一个版本.
                                StyleReferenceEdition styleReferenceEdition = new StyleReferenceEdition(tabTemp.Tag as LanguageSystem);
                                tabTemp.Controls.Add(styleReferenceEdition);
                                break;
                        }
                        // The tab is added even when no editor was placed in it.
                        this.tctlMultiLanguage.TabPages.Add(tabTemp);
                    }
                }
            }
            #endregion

            // This is assigned only after all tabs exist, so until this point the handler's switch
            // sees an empty name.
            this.formName = className;
           
            // Selects the first tab, if there is one.
            this.tctlMultiLanguage.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the editor in the newly selected tab, so a tab shows an editor newly built from
        /// its LanguageSystem each time it is selected.
        /// </summary>
        private void tctlMultiLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage tabPage = tctlMultiLanguage.SelectedTab;
            // Removes the previous editor so the tab never holds two editors at once.
            tabPage.Controls.Clear();
           
            switch (this.formName)
            {
                //缺失条目的编码设置.
                case "missingcodeorder":
                    // Same editor as the constructor builds for this key, here for the selected
                    // tab's language only.
                    StyleMissingItemsSettingCodedOrder missingStyle = new StyleMissingItemsSettingCodedOrder(tabPage.Tag as LanguageSystem);
                    tabPage.Controls.Add(missingStyle);
                    break;

                //缺失条目的作者年份设置.
                case "missingintextauthoryear":
                    StyleMissingItemsSettingAuthorYear missingauthorStyle = new StyleMissingItemsSettingAuthorYear(tabPage.Tag as LanguageSystem);
                    tabPage.Controls.Add(missingauthorStyle);
                    break;

                //作者年份设置.
                case "intextauthoryear":
                    StyleInTextAuthorYear intextauthoryear = new StyleInTextAuthorYear(tabPage.Tag as LanguageSystem);
                    tabPage.Controls.Add(intextauthoryear);
                    break;

                //正文中日期格式设置.
                case "datetimeformat":
                    StyleReferenceDateFormat styleReferenceDateFormat = new StyleReferenceDateFormat(tabPage.Tag as LanguageSystem);
                    tabPage.Controls.Add(styleReferenceDateFormat);
                    break;

                case "authorformat":
                    // The author editor kind follows the selected tab's language, as in the
                    // constructor. authorType records which kind was built last and starts at
                    // the enum's default value.
                    switch((tabPage.Tag as LanguageSystem).ISOLanguageName.ToLower())
                    {
                        //当前是英文.
                        case "en":
                            // For example, selecting an "EN" tab lowercases to "en", sets English
                            // and shows the English author editor.
                            this.authorType = AuthorType.English;
                            StyleReferenceAuthorFormat_EN styleReferenceAuthorFormatEN = new StyleReferenceAuthorFormat_EN(tabPage.Tag as LanguageSystem);
                            tabPage.Controls.Add(styleReferenceAuthorFormatEN);
                            break;

                        //当前是中文.
                        case "zh-chs":
                            // A "zh-chs" tab sets this value and shows the Chinese author editor;
                            // any other language leaves authorType unchanged and the tab empty.
                            this.authorType = AuthorType.Chinaese;
                            StyleReferenceAuthorFormat_CN styleReferenceAuthorFormatCN = new StyleReferenceAuthorFormat_CN(tabPage.Tag as LanguageSystem);
                            tabPage.Controls.Add(styleReferenceAuthorFormatCN);
                            break;
                    }
                    break;

                case "template":
                    StyleReferenceTemplate styleReferenceTemplate = new StyleReferenceTemplate(tabPage.Tag as LanguageSystem);
                    tabPage.Controls.Add(styleReferenceTemplate);
                    break;

                // As in the constructor, every language tab gets the same edition editor, bound to
                // its own LanguageSystem.
                case "styleedition":             //以后英文另外一个版本.
                    StyleReferenceEdition styleReferenceEdition = new StyleReferenceEdition(tabPage.Tag as LanguageSystem);
                    tabPage.Controls.Add(styleReferenceEdition);
                    break;
            }
        }
    }
}
