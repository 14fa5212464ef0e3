/*
 * Gives the position of each default folder: KnowledgeCard is 0, Unclassified is 1, and so on up
 * to CardFile at 12.
 */
namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 知识卡默认文件夹，下表标
    /// </summary>
    public enum KnowledgeCardFolderIndexEnum
    {
        KnowledgeCard =0,
       Unclassified,
       FastClassification,
        FileType,
         WebPage,
         Image,
       Other,
       RecentlyRead,
 RecentlyAdded,
Search,
 Recycle,
KnowledgeCardFolder,
CardFile
    }
}
