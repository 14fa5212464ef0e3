namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// Every node kind has an explicit number. Changing an existing number alters what any stored
    /// or compared value refers to.
    /// </summary>
    public enum GroupShareEnum
    {
        /// <summary>
        /// 是那个可点击的一级
        /// </summary>
        GroupClub = 0,
        /// <summary>
        /// 群集合
        /// </summary>
        Group = 1,
        /// <summary>
        /// 共享文献
        /// </summary>
        ShareBibliography = 2,
        /// <summary>
        /// 共享文献笔记
        /// </summary>
        ShareBibliographyNote = 3,
        /// <summary>
        /// 共享知识卡片
        /// </summary>
        ShareKnowledgeCard = 4,
        /// <summary>
        /// 共享文件
        /// </summary>
        ShareFile = 5,
        /// <summary>
        /// 群论坛
        /// </summary>
        GroupBBS = 6,
        /// <summary>
        /// 群成员
        /// </summary>
        GroupMember = 7,
        /// <summary>
        /// 共享总数
        /// </summary>
        ShareTotal = 8,
        /// <summary>
        /// 我的群文件
        /// </summary>
        MyGroupCard = 9,
        /// <summary>
        /// 管理权限
        /// </summary>
        GroupManager = 10,
        /// <summary>
        /// 群搜索
        /// </summary>
        GroupSearch = 11,
        /// <summary>
        /// 新建群
        /// </summary>
        CreateGroup = 12,
        /// <summary>
        /// 共享文献-所有文献
        /// </summary>
        AllBibliography = 13,
        /// <summary>
        /// 共享文献-所有笔记
        /// </summary>
        AllBibliographyNote = 14,
        /// <summary>
        /// 共享文献-所有文件
        /// </summary>
        AllBibliographyFile = 15,
        /// <summary>
        /// 共享-所有知识卡片
        /// </summary>
        AllKnowledgeCard = 16,
        /// <summary>
        /// 共享文献-共享文献夹
        /// </summary>
        ShareBibliographyFolder = 17,
        /// <summary>
        /// 共享-共享知识卡片文件夹
        /// </summary>
        ShareKnowledgeCardFolder = 18,
        /// <summary>
        /// 共享文献-共享文件夹
        /// </summary>
        ShareFileFloder = 19,
        /// <summary>
        /// 共享共享文献笔记文件夹
        /// </summary>
        ShareNoteFolder = 20,

        /// <summary>
        /// 共享-最新文献夹
        /// </summary>
        TopBibliography = 21,
        /// <summary>
        /// 共享-最新文献笔记夹
        /// </summary>
        TopBibliographyNote = 22,
        /// <summary>
        /// 共享-最新文件夹
        /// </summary>
        TopFile = 23,
        /// <summary>
        ///  共享-最新知识卡片夹
        /// </summary>
        TopKnowledgeCard = 24,

        /// <summary>
        /// 笔记-分享文献-最新分享文档
        /// </summary>
        NoteShareLast = 25,
        /// <summary>
        /// 笔记-分享文献-最新十篇文档
        /// </summary>
        NoteLastTenNode = 26,
        /// <summary>
        /// 笔记-分享文献-最新分享周分享
        /// </summary>
        NoteLastWeekNode = 27,
        /// <summary>
        /// 笔记-分享文献-最新分享月分享
        /// </summary>
        NoteLastMonthNode = 28,
        /// <summary>
        /// 笔记-分享文献-本人贡献
        /// </summary>
        NoteOwnerShare = 29,
        /// <summary>
        /// 笔记-分享文献-他人贡献
        /// </summary>
        NoteOtherShare = 30,
        /// <summary>
        /// 笔记-分享文献-所有分享笔记
        /// </summary>
        AllNote = 31,

        /// <summary>
        /// 文件-分享文献-最新分享文档
        /// </summary>
        FileShareLast = 32,
        /// <summary>
        /// 文件-分享文献-最新十篇文档
        /// </summary>
        FileLastTenNode = 33,
        /// <summary>
        /// 文件-分享文献-最新分享周分享
        /// </summary>
        FileLastWeekNode = 34,
        /// <summary>
        /// 文件-分享文献-最新分享月分享
        /// </summary>
        FileLastMonthNode = 35,
        /// <summary>
        /// 文件-分享文献-本人贡献
        /// </summary>
        FileOwnerShare = 36,
        /// <summary>
        /// 文件-分享文献-他人贡献
        /// </summary>
	    FileOtherShare = 37,

        /// <summary>
        /// 文献-分享文献-最新分享文档
        /// </summary>
        BibShareLast = 38,
        /// <summary>
        /// 文献-分享文献-最新十篇文档
        /// </summary>
        BibLastTenNode = 39,
        /// <summary>
        /// 文献-分享文献-最新分享周分享
        /// </summary>
        BibLastWeekNode = 40,
        /// <summary>
        /// 文献-分享文献-最新分享月分享
        /// </summary>
        BibLastMonthNode = 41,
        /// <summary>
        /// 文献-分享文献-本人贡献
        /// </summary>
        BibOwnerShare = 42,
        /// <summary>
        /// 文献-分享文献-他人贡献
        /// </summary>
        BibOtherShare = 43,


        /// <summary>
        /// 卡片-分享卡片-最新分享文档
        /// </summary>
        CardShareLast = 44,
        /// <summary>
        /// 卡片-分享卡片-最新十篇文档
        /// </summary>
        CardLastTenNode = 45,
        /// <summary>
        /// 卡片-分享卡片-最新分享周分享
        /// </summary>
        CardLastWeekNode = 46,
        /// <summary>
        /// 卡片-分享卡片-最新分享月分享
        /// </summary>
        CardLastMonthNode = 47,
        /// <summary>
        /// 卡片文件-分享文献-本人贡献
        /// </summary>
        CardOwnerShare = 48,
        /// <summary>
        /// 卡片文件-分享文献-他人贡献
        /// </summary>
        CardOtherShare = 49,

        /// <summary>
        /// The four Card entries from here on continue the card numbering after CardOtherShare, and
        /// new values must not reuse 50 to 53.
        /// </summary>
        CardStyle = 50,

        CardImg = 51,

        CardWeb = 52,

        CardOther = 53
    }
}
