namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
    /// <summary>The kinds of element the editor tells apart in mouse events.</summary>
    public enum HTMLElementType
    {
        BODY,
        IMG
    }
}
