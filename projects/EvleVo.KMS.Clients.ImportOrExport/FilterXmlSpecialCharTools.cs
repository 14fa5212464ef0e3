namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Tells whether text holds a character that XML gives a meaning to.
    /// </summary>
    public static class FilterXmlSpecialCharTools
    {
        public static bool IsExistsXmlSpecialChar(string text)
        {
            return !string.IsNullOrEmpty(text) && text.IndexOfAny(new char[] { '&', '<', '>', '"', '\'' }) != -1;
        }
    }
}
