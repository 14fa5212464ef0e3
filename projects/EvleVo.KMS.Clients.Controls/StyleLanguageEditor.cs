using System;
using System.Drawing;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the common part of the per-language style editors that StyleMultiLanguage
    // builds and no file holds (date format, edition, Chinese author format, in-text author-year, its
    // missing author, templates). Like the other editors, every change goes into StyleGeneral.Journal
    // at once and sets StyleGeneral.IsChanged.
    public class StyleLanguageEditor : UserControl
    {
        protected LanguageSystem language;
        private int top = 4;

        public StyleLanguageEditor()
        {
            this.Size = new Size(403, 513);
        }

        public StyleLanguageEditor(LanguageSystem lan)
            : this()
        {
            this.language = lan;
        }

        /// <summary>
        /// The reference list of this language; a new one is stored in the journal when there is none.
        /// </summary>
        protected ReferenceList GetReferenceList()
        {
            ReferenceList refList;
            if (!StyleGeneral.Journal.ReferenceList.TryGetValue(language.ISOLanguageName, out refList) || refList == null)
            {
                refList = new ReferenceList();
                StyleGeneral.Journal.ReferenceList.Add(language.ISOLanguageName, refList);
            }
            return refList;
        }

        /// <summary>
        /// The in-text author-year settings of this language; new ones are stored when there are none.
        /// </summary>
        protected InTextAuthorYear GetInTextAuthorYear()
        {
            InTextAuthorYear inText;
            if (!StyleGeneral.Journal.AuthorYearInText.TryGetValue(language.ISOLanguageName, out inText) || inText == null)
            {
                inText = new InTextAuthorYear();
                StyleGeneral.Journal.AuthorYearInText.Add(language.ISOLanguageName, inText);
            }
            return inText;
        }

        /// <summary>
        /// A group of radio buttons, one for each value; the one equal to current is checked.
        /// </summary>
        protected void AddChoices<T>(string title, string[] texts, T[] values, T current, Action<T> set)
        {
            GroupBox box = new GroupBox();
            box.Text = title;
            box.Location = new Point(0, top);
            box.Size = new Size(this.Width, 22 + texts.Length * 22);
            box.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            for (int i = 0; i < texts.Length; i++)
            {
                T value = values[i];
                RadioButton rdo = new RadioButton();
                rdo.Text = texts[i];
                rdo.AutoSize = true;
                rdo.Location = new Point(31, 18 + i * 22);
                rdo.Checked = value.Equals(current);
                rdo.CheckedChanged += delegate
                {
                    if (!rdo.Checked)
                        return;
                    set(value);
                    StyleGeneral.IsChanged = true;
                };
                box.Controls.Add(rdo);
            }
            this.Controls.Add(box);
            top += box.Height + 6;
        }

        /// <summary>
        /// A labelled text box holding current; every edit is stored through set.
        /// </summary>
        protected TextBox AddText(string label, string current, Action<string> set)
        {
            TextBox txt = new TextBox();
            AddField(label, txt);
            txt.Text = current;
            txt.TextChanged += delegate
            {
                set(txt.Text);
                StyleGeneral.IsChanged = true;
            };
            return txt;
        }

        /// <summary>
        /// A labelled number box holding current (kept within minimum..maximum).
        /// </summary>
        protected NumericUpDown AddNumber(string label, int current, int minimum, int maximum, Action<int> set)
        {
            NumericUpDown nup = new NumericUpDown();
            nup.Minimum = minimum;
            nup.Maximum = maximum;
            nup.Value = Math.Min(Math.Max(current, minimum), maximum);
            AddField(label, nup);
            nup.ValueChanged += delegate
            {
                set((int)nup.Value);
                StyleGeneral.IsChanged = true;
            };
            return nup;
        }

        private void AddField(string label, Control field)
        {
            Label lbl = new Label();
            lbl.Text = label;
            lbl.AutoSize = true;
            lbl.Location = new Point(6, top + 4);
            field.Location = new Point(150, top);
            field.Size = new Size(148, 21);
            this.Controls.Add(lbl);
            this.Controls.Add(field);
            top += 28;
        }
    }
}
