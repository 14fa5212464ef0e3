namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
    /// <summary>The DISPID of an HTML event MSHTML passes to an edit designer.</summary>
    public enum EventDispID
    {
    }
}
