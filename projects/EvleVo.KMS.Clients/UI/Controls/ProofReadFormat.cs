/*
 * Edits the proof-read report style held in the shared SystemSetting.stylesetting object. On Load
 * the control fills its font lists with the installed families and shows the stored fonts, size,
 * spacing values and units. After that, each control's change event writes its new value straight
 * back to that shared setting, with no separate save step. Setting a control's value in Load also
 * raises its change event, so loading itself writes values back; a stored font size with no
 * matching entry is replaced by the size that ends up selected.
 */
using System;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using RefStyle = Ixririo.EvleVo.Model.RefStyle;
using System.Drawing.Text;
using System.Drawing;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class ProofReadFormat : UserControl
    {
        public ProofReadFormat()
        {
            InitializeComponent();
        }

        private void ProofReadFormat_Load(object sender, EventArgs e)
        {
            // Each family name goes into both lists in the same order, so the Asian and Western
            // lists hold identical items.
            InstalledFontCollection fontCollection = new InstalledFontCollection();
            foreach (FontFamily fontFamily in fontCollection.Families)
            {
                cmbProofReadAsianFontName.Items.Add(fontFamily.Name);
                cmbProofReadWesternFontName.Items.Add(fontFamily.Name);
            }

            // The selection is matched against the family-name strings just added. When it
            // changes, the handler writes the same name back to the setting.
            cmbProofReadWesternFontName.SelectedItem = SystemSetting.stylesetting.WesternFontName;
            cmbProofReadAsianFontName.SelectedItem = SystemSetting.stylesetting.AsianFontName;


            // Font size is mapped to its named size separately because the list holds names, not
            // point values.
            selectFont();



            // The designer sets no Minimum or Maximum, so the NumericUpDown defaults of 0 to 100
            // apply, and a stored value outside that range throws ArgumentOutOfRangeException. A
            // value that differs from the current one raises ValueChanged, which stores it back as
            // a float.
            nupdLineSpacing.Value = Convert.ToDecimal(SystemSetting.stylesetting.Paragraph.LineSpacing);
            nupdParagraphAfter.Value = Convert.ToDecimal(SystemSetting.stylesetting.Paragraph.ParagraphAfter);
            nupdParagraphBefore.Value = Convert.ToDecimal(SystemSetting.stylesetting.Paragraph.ParagraphBefore);


            // Binding the data source selects the first unit and raises SelectedIndexChanged,
            // which saves that unit. The stored units are read first, and the SelectedValue line
            // that follows puts the stored unit back, so it must stay after the binding.
            var lineSpacingUnit = SystemSetting.stylesetting.Paragraph.LineSpacingUnit;
            var paragraphAfterUnit = SystemSetting.stylesetting.Paragraph.ParagraphAfterUnit;
            var paragraphBeforeUnit = SystemSetting.stylesetting.Paragraph.ParagraphBeforeUnit;
            // ValueMember is set before SelectedValue because setting SelectedValue while
            // ValueMember is empty throws InvalidOperationException. SelectedValue then picks the
            // item whose Value equals the stored unit.
            cmbLineSpacingUnit.DataSource = Enum<RefStyle.ParagraphUnit>.GetItems();
            cmbLineSpacingUnit.ValueMember = "Value";
            cmbLineSpacingUnit.DisplayMember = "DisplayString";
            cmbLineSpacingUnit.SelectedValue = lineSpacingUnit;

            cmbParagraphAfterUnit.DataSource = Enum<RefStyle.ParagraphUnit>.GetItems();
            cmbParagraphAfterUnit.DisplayMember = "DisplayString";
            cmbParagraphAfterUnit.ValueMember = "Value";
            cmbParagraphAfterUnit.SelectedValue = paragraphAfterUnit;

            cmbParagraphBeforeUnit.DataSource = Enum<RefStyle.ParagraphUnit>.GetItems();
            cmbParagraphBeforeUnit.DisplayMember = "DisplayString";
            cmbParagraphBeforeUnit.ValueMember = "Value";
            cmbParagraphBeforeUnit.SelectedValue = paragraphBeforeUnit;

        }

        /// <summary>
        /// Maps the stored point size, through its string form, to a named size in the list. For
        /// example, 10.5 gives "10.5" and selects 五号. A size with no case, such as 11, falls to the
        /// default 五号, and the resulting SelectedIndexChanged overwrites FontSize with 10.5.
        /// </summary>
        private void selectFont()
        {
            switch (SystemSetting.stylesetting.FontSize.ToString())
            {
                case "42": cmbProofReadFontSize.SelectedItem = "初号";
                    break;
                case "36": cmbProofReadFontSize.SelectedItem = "小初"; break;
                case "26": cmbProofReadFontSize.SelectedItem = "一号"; break;
                case "24": cmbProofReadFontSize.SelectedItem = "小一"; break;
                case "22": cmbProofReadFontSize.SelectedItem = "二号"; break;
                case "18": cmbProofReadFontSize.SelectedItem = "小二"; break;
                case "16": cmbProofReadFontSize.SelectedItem = "三号"; break;
                case "15": cmbProofReadFontSize.SelectedItem = "小三"; break;
                case "14": cmbProofReadFontSize.SelectedItem = "四号"; break;
                case "12": cmbProofReadFontSize.SelectedItem = "小四"; break;
                case "10.5": cmbProofReadFontSize.SelectedItem = "五号"; break;
                case "9": cmbProofReadFontSize.SelectedItem = "小五"; break;
                case "7.5": cmbProofReadFontSize.SelectedItem = "六号"; break;
                case "6.5": cmbProofReadFontSize.SelectedItem = "小六"; break;
                case "5.5": cmbProofReadFontSize.SelectedItem = "七号"; break;
                case "5": cmbProofReadFontSize.SelectedItem = "八号"; break;
                default: cmbProofReadFontSize.SelectedItem = "五号"; break;
            }
        }

        /// <summary>
        /// Reverse of selectFont. There is one case for each of the sixteen items in the list, so
        /// any selected item sets FontSize. The pairs here and in selectFont must be kept in step.
        /// </summary>
        private void cmbProofReadFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbProofReadFontSize.SelectedItem.ToString())
            {
                case "初号": SystemSetting.stylesetting.FontSize = 42; break;
                case "小初": SystemSetting.stylesetting.FontSize = 36; break;
                case "一号": SystemSetting.stylesetting.FontSize = 26; break;
                case "小一": SystemSetting.stylesetting.FontSize = 24; break;
                case "二号": SystemSetting.stylesetting.FontSize = 22; break;
                case "小二": SystemSetting.stylesetting.FontSize = 18; break;
                case "三号": SystemSetting.stylesetting.FontSize = 16; break;
                case "小三": SystemSetting.stylesetting.FontSize = 15; break;
                case "四号": SystemSetting.stylesetting.FontSize = 14; break;
                case "小四": SystemSetting.stylesetting.FontSize = 12; break;
                case "五号": SystemSetting.stylesetting.FontSize = 10.5f; break;
                case "小五": SystemSetting.stylesetting.FontSize = 9; break;
                case "六号": SystemSetting.stylesetting.FontSize = 7.5f; break;
                case "小六": SystemSetting.stylesetting.FontSize = 6.5f; break;
                case "七号": SystemSetting.stylesetting.FontSize = 5.5f; break;
                case "八号": SystemSetting.stylesetting.FontSize = 5; break;

            }
        }

        /// <summary>
        /// This also runs during Load when the stored name is selected, writing that name back
        /// unchanged.
        /// </summary>
        private void cmbProofReadAsianFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemSetting.stylesetting.AsianFontName = cmbProofReadAsianFontName.SelectedItem.ToString();
        }

        private void cmbProofReadWesternFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemSetting.stylesetting.WesternFontName = cmbProofReadWesternFontName.SelectedItem.ToString();
        }

        /// <summary>
        /// The decimal is converted to float through its text form, so 1.5 stays 1.5. This runs
        /// both on user edits and on the assignments in Load.
        /// </summary>
        private void nupdParagraphBefore_ValueChanged(object sender, EventArgs e)
        {
            SystemSetting.stylesetting.Paragraph.ParagraphBefore = float.Parse(nupdParagraphBefore.Value.ToString());
        }

        private void nupdParagraphAfter_ValueChanged(object sender, EventArgs e)
        {
            SystemSetting.stylesetting.Paragraph.ParagraphAfter = float.Parse(nupdParagraphAfter.Value.ToString());
        }

        private void nupdLineSpacing_ValueChanged(object sender, EventArgs e)
        {
            SystemSetting.stylesetting.Paragraph.LineSpacing = float.Parse(nupdLineSpacing.Value.ToString());
        }

        private void cmbParagraphBeforeUnit_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Items come from the bound Enum<ParagraphUnit>.GetItems() list, so the cast yields
            // the wrapper whose Value is the unit to store.
            Enum<RefStyle.ParagraphUnit> paraUnit = cmbParagraphBeforeUnit.SelectedItem as Enum<RefStyle.ParagraphUnit>;
            SystemSetting.stylesetting.Paragraph.ParagraphBeforeUnit = paraUnit.Value;

        }

        private void cmbParagraphAfterUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            Enum<RefStyle.ParagraphUnit> paraUnit = cmbParagraphAfterUnit.SelectedItem as Enum<RefStyle.ParagraphUnit>;
            SystemSetting.stylesetting.Paragraph.ParagraphAfterUnit = paraUnit.Value;
        }

        /// <summary>
        /// This also fires when Load binds the data source and again when it restores
        /// SelectedValue, so the stored unit ends as the one put back last.
        /// </summary>
        private void cmbLineSpacingUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            Enum<RefStyle.ParagraphUnit> paraUnit = cmbLineSpacingUnit.SelectedItem as Enum<RefStyle.ParagraphUnit>;
            SystemSetting.stylesetting.Paragraph.LineSpacingUnit = paraUnit.Value;
        }
    }
}
