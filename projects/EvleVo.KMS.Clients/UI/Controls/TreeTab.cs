namespace EvleVo.KMS.Clients.UI
{
    /// <summary>The tabs of the navigation area on the left of the main window.</summary>
    public enum TreeTab
    {
        DocumentManagement,
        KnowledgeCard,
        Teamwork,
        LiteratureGain
    }
}
