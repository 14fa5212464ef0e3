using System;
using System.Globalization;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the language combo of OnlineDatabaseSearch, shaped after RegionPicker.
    public class LanguagePicker : ComboBox
    {
        /// <summary>
        /// Compared by culture name, shown in the list by native name.
        /// </summary>
        public class LanguageItem
        {
            public string Name { get; set; }
            public string NativeName { get; set; }

            public override string ToString()
            {
                return this.NativeName;
            }
        }

        private bool showAllNeutralLanguages;

        /// <summary>
        /// True lists the neutral languages ("zh", "en"), false the specific ones ("zh-CN", "en-US").
        /// </summary>
        public bool ShowAllNeutralLanguages
        {
            get { return this.showAllNeutralLanguages; }
            // Changing the flag rebuilds the list, which also clears the current selection.
            set { this.showAllNeutralLanguages = value; this.DoDataBind(); }
        }

        /// <summary>
        /// Hides ComboBox.SelectedItem; calls made through a ComboBox reference still reach the
        /// base property.
        /// </summary>
        public new LanguageItem SelectedItem
        {
            get { return base.SelectedItem as LanguageItem; }
            set
            {
                if (value == null)
                    return;
                foreach (LanguageItem item in base.Items)
                {
                    // Matches by culture name ignoring case. An unknown name is appended to the
                    // list and selected.
                    if (String.Compare(item.Name, value.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        base.SelectedItem = item;
                        return;
                    }
                }
                base.SelectedIndex = base.Items.Add(value);
            }
        }

        public LanguagePicker()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DoDataBind();
        }

        public void DoDataBind()
        {
            base.Items.Clear();
            CultureTypes types = this.showAllNeutralLanguages ? CultureTypes.NeutralCultures : CultureTypes.SpecificCultures;
            foreach (CultureInfo culture in CultureInfo.GetCultures(types))
            {
                // Skips the invariant culture, whose name is empty.
                if (!String.IsNullOrEmpty(culture.Name))
                    base.Items.Add(new LanguageItem { Name = culture.Name, NativeName = culture.NativeName });
            }
        }
    }
}
