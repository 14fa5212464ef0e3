/*
 * Lets the user edit how pinyin author names are formatted: the letter case of the family, middle
 * and given name, and the separator between the middle and given name. The constructor reads the
 * current values from the shared StyleGeneral.Journal.AuthorSpell object into the radio buttons
 * and the text box. Each event handler then writes its one setting straight back into that object
 * and sets StyleGeneral.IsChanged. No edits are buffered, so by the time the button closes the
 * form, every choice has already been applied.
 */
using System;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    public partial class StyleAuthorChineseSpell : Form
    {
        /// <summary>
        /// Loads the stored settings into the controls. The handlers that the designer attached in
        /// InitializeComponent are detached first and reattached at the end. This way, setting
        /// Checked during loading does not write the values back or set StyleGeneral.IsChanged. It
        /// must run after InitializeComponent, because that call creates the controls and attaches
        /// the handlers.
        /// </summary>
        public StyleAuthorChineseSpell()
        {
            InitializeComponent();
            // TextChanged on txtSeparator is not detached in this list, unlike the other handlers.
            rdoFamilyNameAllLowerCase.CheckedChanged -= new EventHandler(rdoFamilyNameAllLowerCase_CheckedChanged);
            rdoFamilyNameFirstLetterCapitalization.CheckedChanged -= new EventHandler(rdoFamilyNameFirstLetterCapitalization_CheckedChanged);
            rdoFamilyNameAllCapitalization.CheckedChanged -= new EventHandler(rdoFamilyNameAllCapitalization_CheckedChanged);
            rdoMiddleNameAllLowerCase.CheckedChanged -= new EventHandler(rdoMiddleNameAllLowerCase_CheckedChanged);
            rdoMiddleNameFirstLetterCapitalization.CheckedChanged -= new EventHandler(rdoMiddleNameFirstLetterCapitalization_CheckedChanged);
            rdoMiddleNameAllCapitalization.CheckedChanged -= new EventHandler(rdoMiddleNameAllCapitalization_CheckedChanged);
            rdoNameAllLowerCase.CheckedChanged -= new EventHandler(rdoNameAllLowerCase_CheckedChanged);
            rdoNameFirstLetterCapitalization.CheckedChanged -= new EventHandler(rdoNameFirstLetterCapitalization_CheckedChanged);
            rdoNameAllCapitalization.CheckedChanged -= new EventHandler(rdoNameAllCapitalization_CheckedChanged);
            this.txtSeparator.Leave -= new EventHandler(txtSeparator_Leave);
            rdoUserDefined.CheckedChanged -= new EventHandler(rdoUserDefined_CheckedChanged);
            rdoSpacesSeparator.CheckedChanged -= new EventHandler(rdoSpacesSeparator_CheckedChanged);
            rdoNonSeparator.CheckedChanged -= new EventHandler(rdoNonSeparator_CheckedChanged);
            // An unrecognised stored case selects the all-capitals button and also writes
            // AllCapitalization back to the settings. For example, an unrecognised FamilyNameCase
            // leaves FamilyNameCase equal to AllCapitalization after construction. The same
            // fallback is used for the middle and given name below.
            switch (StyleGeneral.Journal.AuthorSpell.FamilyNameCase)
            {
                case NameCapAndAbbre.AllCapitalization:
                    rdoFamilyNameAllCapitalization.Checked = true;
                    break;
                case NameCapAndAbbre.NameCapitalization:
                    rdoFamilyNameFirstLetterCapitalization.Checked = true;
                    break;
                case NameCapAndAbbre.AllLowerCase:
                    rdoFamilyNameAllLowerCase.Checked = true;
                    break;
                default:
                    rdoFamilyNameAllCapitalization.Checked = true;
                    StyleGeneral.Journal.AuthorSpell.FamilyNameCase = NameCapAndAbbre.AllCapitalization;
                    break;
            }
            switch (StyleGeneral.Journal.AuthorSpell.MiddleNameCase)
            {
                case NameCapAndAbbre.AllCapitalization:
                    rdoMiddleNameAllCapitalization.Checked = true;
                    break;
                case NameCapAndAbbre.NameCapitalization:
                    rdoMiddleNameFirstLetterCapitalization.Checked = true;
                    break;
                case NameCapAndAbbre.AllLowerCase:
                    rdoMiddleNameAllLowerCase.Checked = true;
                    break;
                default:
                    rdoMiddleNameAllCapitalization.Checked = true;
                    StyleGeneral.Journal.AuthorSpell.MiddleNameCase = NameCapAndAbbre.AllCapitalization;
                    break;
            }
            switch (StyleGeneral.Journal.AuthorSpell.NameCase)
            {
                case NameCapAndAbbre.AllCapitalization:
                    rdoNameAllCapitalization.Checked = true;
                    break;
                case NameCapAndAbbre.NameCapitalization:
                    rdoNameFirstLetterCapitalization.Checked = true;
                    break;
                case NameCapAndAbbre.AllLowerCase:
                    rdoNameAllLowerCase.Checked = true;
                    break;
                default:
                    rdoNameAllCapitalization.Checked = true;
                    StyleGeneral.Journal.AuthorSpell.NameCase = NameCapAndAbbre.AllCapitalization;
                    break;
            }
            // Unlike the three case switches, this one has no default branch. If NameSeparator
            // holds any other value, none of the three separator buttons is checked and the stored
            // value is left as it is.
            switch (StyleGeneral.Journal.AuthorSpell.NameSeparator)
            {
                case MiddleNameAndNameSeparator.NonSeparator:
                    rdoNonSeparator.Checked = true;
                    break;
                case MiddleNameAndNameSeparator.SpacesSeparator:
                    rdoSpacesSeparator.Checked = true;
                    break;
                case MiddleNameAndNameSeparator.UserDefined:
                    rdoUserDefined.Checked = true;
                    break;
            }
            // TextChanged is still attached here, so this runs txtSeparator_TextChanged whenever
            // the stored text differs from the box's empty initial text. That handler writes the
            // same text back and sets StyleGeneral.IsChanged. txtSeparator.Enabled is changed only
            // by the separator handlers, which are detached at this point, so the box keeps its
            // designer state whichever separator was loaded.
            this.txtSeparator.Text = StyleGeneral.Journal.AuthorSpell.Separator;
            rdoFamilyNameAllLowerCase.CheckedChanged += new EventHandler(rdoFamilyNameAllLowerCase_CheckedChanged);
            rdoFamilyNameFirstLetterCapitalization.CheckedChanged += new EventHandler(rdoFamilyNameFirstLetterCapitalization_CheckedChanged);
            rdoFamilyNameAllCapitalization.CheckedChanged += new EventHandler(rdoFamilyNameAllCapitalization_CheckedChanged);
            rdoMiddleNameAllLowerCase.CheckedChanged += new EventHandler(rdoMiddleNameAllLowerCase_CheckedChanged);
            rdoMiddleNameFirstLetterCapitalization.CheckedChanged += new EventHandler(rdoMiddleNameFirstLetterCapitalization_CheckedChanged);
            rdoMiddleNameAllCapitalization.CheckedChanged += new EventHandler(rdoMiddleNameAllCapitalization_CheckedChanged);
            rdoNameAllLowerCase.CheckedChanged += new EventHandler(rdoNameAllLowerCase_CheckedChanged);
            rdoNameFirstLetterCapitalization.CheckedChanged += new EventHandler(rdoNameFirstLetterCapitalization_CheckedChanged);
            rdoNameAllCapitalization.CheckedChanged += new EventHandler(rdoNameAllCapitalization_CheckedChanged);
            this.txtSeparator.Leave += new EventHandler(txtSeparator_Leave);
            rdoUserDefined.CheckedChanged += new EventHandler(rdoUserDefined_CheckedChanged);
            rdoSpacesSeparator.CheckedChanged += new EventHandler(rdoSpacesSeparator_CheckedChanged);
            rdoNonSeparator.CheckedChanged += new EventHandler(rdoNonSeparator_CheckedChanged);
        }

        /// <summary>
        /// The nine case handlers follow one pattern. The radio buttons in each group box map onto
        /// one property: FamilyNameCase, MiddleNameCase or NameCase. Each handler stores its fixed
        /// NameCapAndAbbre value and marks the style as changed. None of them reads the sender's
        /// Checked state.
        /// </summary>
        private void rdoFamilyNameAllCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.FamilyNameCase = NameCapAndAbbre.AllCapitalization;
            StyleGeneral.IsChanged = true;
        }

        private void rdoFamilyNameFirstLetterCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.FamilyNameCase = NameCapAndAbbre.NameCapitalization;
            StyleGeneral.IsChanged = true;
        }

        private void rdoFamilyNameAllLowerCase_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.FamilyNameCase = NameCapAndAbbre.AllLowerCase;
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// These three handlers belong to the middle-name group and set only MiddleNameCase.
        /// </summary>
        private void rdoMiddleNameAllCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.MiddleNameCase = NameCapAndAbbre.AllCapitalization;
            StyleGeneral.IsChanged = true;
        }

        private void rdoMiddleNameFirstLetterCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.MiddleNameCase = NameCapAndAbbre.NameCapitalization;
            StyleGeneral.IsChanged = true;
        }

        private void rdoMiddleNameAllLowerCase_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.MiddleNameCase = NameCapAndAbbre.AllLowerCase;
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// These three handlers belong to the given-name group and set only NameCase.
        /// </summary>
        private void rdoNameAllCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.NameCase = NameCapAndAbbre.AllCapitalization;
            StyleGeneral.IsChanged = true;
        }

        private void rdoNameFirstLetterCapitalization_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.NameCase = NameCapAndAbbre.NameCapitalization;
            StyleGeneral.IsChanged = true;
        }

        private void rdoNameAllLowerCase_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.NameCase = NameCapAndAbbre.AllLowerCase;
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// The separator choice also controls txtSeparator. The box is enabled only while the
        /// user-defined separator is chosen. The no-separator and space options disable it but
        /// leave the stored Separator text untouched.
        /// </summary>
        private void rdoNonSeparator_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.NameSeparator = MiddleNameAndNameSeparator.NonSeparator;
            txtSeparator.Enabled = false;
            StyleGeneral.IsChanged = true;
        }

        private void rdoSpacesSeparator_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.NameSeparator = MiddleNameAndNameSeparator.SpacesSeparator;
            txtSeparator.Enabled = false;
            StyleGeneral.IsChanged = true;
        }

        /// <summary>
        /// This handler re-enables the box, so the text kept from an earlier choice is shown again
        /// and can be edited.
        /// </summary>
        private void rdoUserDefined_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.NameSeparator = MiddleNameAndNameSeparator.UserDefined;
            txtSeparator.Enabled = true;
            StyleGeneral.IsChanged = true;
        }

        private void txtSeparator_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The separator text is written on every keystroke, not when the box loses focus. Typing
        /// three characters therefore sets Separator three times and sets IsChanged each time. The
        /// text is stored whatever NameSeparator currently holds.
        /// </summary>
        private void txtSeparator_TextChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.AuthorSpell.Separator = txtSeparator.Text;
            StyleGeneral.IsChanged = true;
        }

        private void StyleAuthorChineseSpell_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closing only hides the form. The settings were already written by the handlers, so
        /// closing does not undo them. The designer also sets this button as the form's
        /// CancelButton with DialogResult.Cancel, so pressing Esc closes the form in the same way.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
