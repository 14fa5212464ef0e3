/*
 * Keeps the text within MaxLength as measured by StringTool.GetStringLength: an edit that goes
 * over restores the last accepted text and caret, or truncates with StringTool.SubString if
 * nothing was accepted yet.
 */
using System;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls {
    public class ByteLengthTextBox : TextBox {
        private string titleText = string.Empty;

        protected override void OnTextChanged(EventArgs e) {
            int select = SelectionStart;
            if(MaxLength > 0) {
                if(StringTool.GetStringLength(Text)>MaxLength) {
                    // Example: with MaxLength 10 and the caret at 11, the caret goes back to 9.
                    if(select >= MaxLength) {
                        select = MaxLength - 1;
                    }
                    if(string.IsNullOrEmpty(titleText)) {
                        Text = StringTool.SubString(Text, MaxLength);
                    } else {
                        Text = titleText;
                        SelectionStart = select;
                    }
                }
                // Records the accepted text for the next revert.
                titleText = Text;
            }
            base.OnTextChanged(e);
        }

    }
}
