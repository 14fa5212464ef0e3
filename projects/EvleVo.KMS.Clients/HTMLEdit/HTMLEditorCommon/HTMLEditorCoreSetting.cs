namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
    /// <summary>One editor setting: a key and its text value.</summary>
    public class HTMLEditorCoreSetting
    {
        public SettingKeyEnum Key { get; set; }

        public string Value { get; set; }
    }
}
