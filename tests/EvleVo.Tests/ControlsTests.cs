/*
 * Drives the style editors, the language manager and the URL template editor through their private
 * controls. Field<T> reads a control by its field name via reflection, and setting a radio
 * button's Checked or calling PerformClick runs the editor's own handlers. The editors read and
 * write the static StyleGeneral.Journal, so each test replaces it first. ChineseStyleListing also
 * returns the very list stored for 中文, so edits show up in place. Confirmation dialogs are
 * answered ahead of the click with OfficeAddinTests.AnswerNextDialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Controls;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Xunit;

namespace EvleVo.Tests
{
    // The style editors and the URL template editor of EvleVo.KMS.Clients.Controls (StyleGeneral is static: these tests stay in one class).
    public class ControlsTests
    {
        /// <summary>
        /// GetField returns null for an unknown name, so a wrong name throws
        /// NullReferenceException; a control of another type throws InvalidCastException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static LanguageSystem English()
        {
            // Available and not default: the manager lists it.
            return new LanguageSystem { LanguageName = "英文", ISOLanguageName = "en", IsAvailible = true };
        }

        /// <summary>A language that is not available: the language manager shows no row for it.</summary>
        static LanguageSystem Japanese()
        {
            return new LanguageSystem { LanguageName = "日文", ISOLanguageName = "ja" };
        }

        static LanguageSystem DefaultChinese()
        {
            // Available and marked default, the only default in any listing here.
            return new LanguageSystem { LanguageName = "中文", ISOLanguageName = "zh-CHS", IsAvailible = true, IsDefaultLanguage = true };
        }

        /// <summary>A new style whose language 中文 lists these languages, the list the language manager edits.</summary>
        static List<LanguageSystem> ChineseStyleListing(params LanguageSystem[] languages)
        {
            // A fresh Journal on each call, so the Add below never meets an existing 中文 key.
            StyleGeneral.Journal = new Journal();
            StyleGeneral.Journal.General.StyleLanguage.LanguageName = "中文";
            List<LanguageSystem> listed = new List<LanguageSystem>(languages);
            StyleGeneral.Journal.MutilLanguageSystem.Add("中文", listed);
            // The same list object the journal holds, letting tests see the manager's removals.
            return listed;
        }

        [Fact]
        public void AuthorFormatCommaOrderForcesSemicolonsAndOtherOrdersRestoreTheLoadedSeparators()
        {
            ReferenceList en = new ReferenceList { AuthorNameShowWay = AuthorNameShowWay.FamilyNameSpaceAndName };
            en.AuthorFormat.Separater = ",";
            en.AuthorFormat.LastSeparater = " and ";
            StyleGeneral.Journal = new Journal();
            StyleGeneral.Journal.ReferenceList.Add("en", en);
            // Cleared after setup so the next assert shows that building the editor marks nothing
            // changed.
            StyleGeneral.IsChanged = false;

            StyleReferenceAuthorFormat_EN editor = new StyleReferenceAuthorFormat_EN(English());
            Assert.False(StyleGeneral.IsChanged);
            // Checking the radio runs the editor's handler, which writes into the journal's en
            // entry.
            Field<RadioButton>(editor, "rdoFamilyNameCommaAndName").Checked = true;

            ReferenceList stored = StyleGeneral.Journal.ReferenceList["en"];
            Assert.Equal(AuthorNameShowWay.FamilyNameCommaAndName, stored.AuthorNameShowWay);
            // Comma order replaces both separators with ';'.
            Assert.Equal(";", stored.AuthorFormat.Separater);
            Assert.Equal(";", stored.AuthorFormat.LastSeparater);
            Assert.True(StyleGeneral.IsChanged);

            Field<RadioButton>(editor, "rdoNameAndFamilyName").Checked = true;
            Assert.Equal(AuthorNameShowWay.NameAndFamilyName, stored.AuthorNameShowWay);
            // Leaving comma order brings back the separators loaded at construction, ',' and ' and
            // '.
            Assert.Equal(",", stored.AuthorFormat.Separater);
            Assert.Equal(" and ", stored.AuthorFormat.LastSeparater);
        }

        [Fact]
        public void MissingItemsEditorShowsTheStoredChoicesAndWritesNewOnes()
        {
            ReferenceList en = new ReferenceList();
            en.MissingAuthor.MissingItemE = MissingItem.MissingItemEnum.ReplaceText;
            en.MissingAuthor.ReplaceText = "Anon.";
            StyleGeneral.Journal = new Journal();
            StyleGeneral.Journal.ReferenceList.Add("en", en);

            StyleMissingItemsSettingCodedOrder editor = new StyleMissingItemsSettingCodedOrder(English());
            // The stored ReplaceText choice and its text appear on load.
            Assert.True(Field<RadioButton>(editor, "rdoAuthorReplaceText").Checked);
            Assert.Equal("Anon.", Field<TextBox>(editor, "txtNoAuthorRep").Text);

            Field<RadioButton>(editor, "rdoCityReplceUrl").Checked = true;
            Assert.Equal(MissingItem.MissingItemEnum.UrlExistOfOmitted, StyleGeneral.Journal.ReferenceList["en"].MissingPlace.MissingItemE);
        }

        [Fact]
        public void MissingItemsEditorOfALanguageWithoutSettingsWritesNewOnes()
        {
            StyleGeneral.Journal = new Journal();
            // The journal has no en entry yet; the indexer read at the end succeeds only if the
            // editor adds one.
            StyleMissingItemsSettingCodedOrder editor = new StyleMissingItemsSettingCodedOrder(English());
            Field<RadioButton>(editor, "rdoCityReplceUrl").Checked = true;
            Assert.Equal(MissingItem.MissingItemEnum.UrlExistOfOmitted, StyleGeneral.Journal.ReferenceList["en"].MissingPlace.MissingItemE);
        }

        [Fact]
        public void FootNoteEditorWritesNumberingAndRepeatRules()
        {
            StyleGeneral.Journal = new Journal();
            StyleGeneral.Journal.General.RefSystem = ReferenceSystem.CodeOrder;
            // Single is set first so the switch to Merge is a visible change.
            StyleGeneral.Journal.FootNote.RefRepeatRule = FootNoteRepeatRule.Single;
            StyleReferenceFootNote editor = new StyleReferenceFootNote();

            Field<RadioButton>(editor, "rdoAgainNum").Checked = true;
            Field<RadioButton>(editor, "rdoMerge").Checked = true;
            Assert.Equal(RefNumberRule.AgainNum, StyleGeneral.Journal.FootNote.RefNumRule);
            Assert.Equal(FootNoteRepeatRule.Merge, StyleGeneral.Journal.FootNote.RefRepeatRule);
        }

        [Fact]
        public void DeletingALanguageRemovesTheLanguageOfTheSelectedRow()
        {
            // Japanese is unavailable, so the manager shows two rows, 中文 then 英文, and row 1 maps
            // to English at index 2 of the stored list.
            LanguageSystem japanese = Japanese(), chinese = DefaultChinese();
            List<LanguageSystem> languages = ChineseStyleListing(japanese, chinese, English());
            using (StyleMultiLanguageManager manager = new StyleMultiLanguageManager())
            {
                manager.Show();
                manager.lstLanguage.SelectedIndex = 1;   // 英文
                // The Yes answer is queued before the click because the delete asks for
                // confirmation.
                OfficeAddinTests.AnswerNextDialog(DialogResult.Yes);
                Field<Button>(manager, "btnDel").PerformClick();
            }
            // Only English left the shared list; the others keep their order.
            Assert.Equal(new[] { japanese, chinese }, languages);
        }

        [Fact]
        public void CancelKeepsTheUnavailableLanguagesAndTheDefaultAsLoaded()
        {
            ChineseStyleListing(Japanese(), DefaultChinese(), English());
            using (StyleMultiLanguageManager manager = new StyleMultiLanguageManager())
            {
                manager.Show();
                manager.lstLanguage.SelectedIndex = 1;   // 英文
                // Marks English as default, and Cancel must then discard that change.
                Field<Button>(manager, "btnIsDefault").PerformClick();
                Field<Button>(manager, "btnCancel").PerformClick();
            }
            List<LanguageSystem> stored = StyleGeneral.Journal.MutilLanguageSystem["中文"];
            // The stored order is kept, including the unavailable ja that has no row.
            Assert.Equal(new[] { "ja", "zh-CHS", "en" }, stored.Select(l => l.ISOLanguageName));
            // Chinese stays the sole default.
            Assert.Equal(new[] { false, true, false }, stored.Select(l => l.IsDefaultLanguage));
        }

        [Fact]
        public void DeleteAndSetDefaultWithNoLanguageRowDoNothing()
        {
            // No listing exists for 中文, so the manager opens with no rows.
            StyleGeneral.Journal = new Journal();
            StyleGeneral.Journal.General.StyleLanguage.LanguageName = "中文";
            using (StyleMultiLanguageManager manager = new StyleMultiLanguageManager())
            {
                manager.Show();
                Field<Button>(manager, "btnDel").PerformClick();
                Field<Button>(manager, "btnIsDefault").PerformClick();
            }
            // Neither button added a listing.
            Assert.Empty(StyleGeneral.Journal.MutilLanguageSystem);
        }

        [Fact]
        public void DeletingTheLastLanguageRowEmptiesTheList()
        {
            List<LanguageSystem> languages = ChineseStyleListing(English());   // added to a style with no default
            using (StyleMultiLanguageManager manager = new StyleMultiLanguageManager())
            {
                manager.Show();
                OfficeAddinTests.AnswerNextDialog(DialogResult.Yes);
                // No row is picked explicitly, yet the only row is removed from both the control
                // and the stored list.
                Field<Button>(manager, "btnDel").PerformClick();
                Assert.Empty(manager.lstLanguage.Items);
            }
            Assert.Empty(languages);
        }

        [Fact]
        public void UrlTemplatesReplaceTheRowsAndSkipEmptyOnes()
        {
            using (Form form = new Form())
            {
                OnlineDatabaseEditUrlTemplates editor = new OnlineDatabaseEditUrlTemplates();
                form.Controls.Add(editor);
                // Showing the form runs the editor's load, which adds a blank row.
                form.Show();
                Assert.Empty(editor.UrlTemplates);   // the blank row added on load is no template

                // The setter replaces whatever rows are there with one row per pattern.
                editor.UrlTemplates = new[] {
                    new UrlTemplatePattern { Pattern = "127.0.0.1:8731/record/", Mode = UrlMatchMode.Normal },
                    new UrlTemplatePattern { Pattern = @"record/\d+", Mode = UrlMatchMode.Regex } };
                UrlTemplatePattern[] read = editor.UrlTemplates;
                // Exactly the two set patterns come back; empty rows are skipped.
                Assert.Equal(2, read.Length);
                Assert.Equal(UrlMatchMode.Normal, read[0].Mode);
                Assert.Equal(@"record/\d+", read[1].Pattern);
                Assert.Equal(UrlMatchMode.Regex, read[1].Mode);
            }
        }
    }
}
