/*
 * Holds one shared instance of a range of client service classes in public static fields, so every
 * form and control in the UI works with the same objects instead of creating its own. The field
 * initializers build each instance with no arguments when the class's static fields are first
 * used, and nothing here guards concurrent use.
 */
using EvleVo.KMS.Clients.Business;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// Acts only as a static holder: it has no instance members, so callers reach the services
    /// through the type name, never through an object of this class.
    /// </summary>
    public class BuinessSpace
    {
        //笔记增删改查
        public static NoteBLL BLLNote = new NoteBLL();

        //共享文件夹增删改查
        public static ShareFolderBLL BLLShareFolder = new ShareFolderBLL();

        //共享文献删除
        public static ShareBibliographyBLL BLLShareBibliography = new ShareBibliographyBLL();

        //用户邀请
        public static InviteProcess BLLInviteProcess = new InviteProcess();

        //邀请用户信息增删改查
        public static InviteUserInfosBLL BLLInviteUserInfos = new InviteUserInfosBLL();

        //通用文件夹增删改查
        public static FolderBLL BLLFolder = new FolderBLL();

        //研究者
        public static AuthorBLL BLLAuthor = new AuthorBLL();

        //关键词
        public static KeywordBLL BLLKeyword = new KeywordBLL();

        //文献
        public static BibliographyBLL BLLBibliography = new BibliographyBLL();

        //文献标引
        public static LocalSearchedBLL BLLLocalSearched = new LocalSearchedBLL();

        //文献基本信息
        public static BibliographyHeadBLL BLLHead = new BibliographyHeadBLL();

        //附件
        public static AttachmentBLL BLLAttachment = new AttachmentBLL();

        //样式
        public static StyleSerializationBLL Stylebll = new StyleSerializationBLL();

        /// <summary>
        /// Stylebll above shares the 样式 comment but is a different type, so style calls must go
        /// through whichever of the two declares the member needed.
        /// </summary>
        public static StyleBLL BLLStyle = new StyleBLL();

        /// <summary>
        /// None of these fields is readonly, so assigning a new object here swaps it for every
        /// caller in the process at once.
        /// </summary>
        public static AutoDownloadFileBLL BLLAutoDownload = new AutoDownloadFileBLL();

        //系统版本
        public static VersionBLL BLLVersion = new VersionBLL();

        //论文校对
        public static ProofReadBLL BLLProofRead = new ProofReadBLL();

        //论文校对报告
        public static ProofReadReportBLL BLLProofReadReport = new ProofReadReportBLL();


        //知识卡片分类
        public static KnowledgeCardFolderBLL BLLKnowledgeCardFolder = new KnowledgeCardFolderBLL();

        //知识卡片
        public static KnowledgeCardBLL BLLKnowledgeCard = new KnowledgeCardBLL();

        public static BibTagBLL BLLBibTag = new BibTagBLL();

        //邀请系统信息

        public static InviteSystemInformationBLL BLLInviteSystemInformation = new InviteSystemInformationBLL();

        //笔记模板

        public static NoteTemplateBLL BLLNoteTemplate = new NoteTemplateBLL();

        //共享文档管理

        public static ShareFileFolderBLL BLLShareFileFolder = new ShareFileFolderBLL();

        //共享文献管理

        public static ShareBibFolderBLL BLLShareBibFolder = new ShareBibFolderBLL();

        //共享知识卡片管理
        public static ShareCardFolderBLL BLLShareCardFolder = new ShareCardFolderBLL();

        //文献组

        public static GroupInfoBLL BLLGroupInfo = new GroupInfoBLL();

        /// <summary>
        /// Being static, this object lives for the whole process, so any state it keeps stays until
        /// the process exits or the field is reassigned.
        /// </summary>
        public static CacheBibliographyIndex CacheBibIndex = new CacheBibliographyIndex();

        /// <summary>
        /// Static initializers run in declaration order, so this instance is created last, after
        /// every other field here is already set.
        /// </summary>
        public static BibliographyXHashCodeIndexBLL BibIndexBll = new BibliographyXHashCodeIndexBLL();









    }
}
