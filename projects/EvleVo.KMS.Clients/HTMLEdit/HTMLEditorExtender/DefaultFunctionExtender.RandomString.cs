using System;
using System.Text;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorExtender
{
    public partial class DefaultFunctionExtender
    {
        /// <summary>A name of lower-case letters and digits of the given length, for an image saved with the note.</summary>
        private string RandomString(int length)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder name = new StringBuilder(length);
            if (random == null)
                random = new Random();
            for (int i = 0; i < length; i++)
                name.Append(chars[random.Next(chars.Length)]);
            return name.ToString();
        }
    }
}
