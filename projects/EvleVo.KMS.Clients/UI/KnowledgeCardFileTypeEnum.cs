namespace EvleVo.KMS.Clients.UI
{
    /// <summary>The kinds of file a knowledge card holds (KnowledgeCard.CardType): web pages, pictures and other files.</summary>
    public enum KnowledgeCardFileTypeEnum
    {
        Web = 1,
        Pic = 2,
        File = 3
    }
}
