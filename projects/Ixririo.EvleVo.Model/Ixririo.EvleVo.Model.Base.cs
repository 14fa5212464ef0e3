using System;
using System.IO;
using System.Web;
using System.Xml.Serialization;
using Ixririo.EvleVo.Resources;



namespace Ixririo.EvleVo.Model
{   
    #region 枚举

    /// <summary>
    /// 邀请接受状态
    /// </summary>
    public enum AcceptState
    {
        /// <summary>
        /// 接受邀请
        /// </summary>
        AcceptInvite = 0,

        /// <summary>
        /// 拒绝邀请
        /// </summary>
        RejectInvite = 1,

        /// <summary>
        /// 未处理
        /// </summary>
        NoDispose = 2,

        /// <summary>
        /// 未注册
        /// </summary>
        NoRegister = 3,
    }

    /// <summary>
    /// 附件类型
    /// </summary>
    public enum AttachmentType
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0x000000,
        /// <summary>
        /// 链接
        /// </summary>
        URL = 0x000001,
        /// <summary>
        /// 文件
        /// </summary>
        File = 0x000002,
        /// <summary>
        /// 全文
        /// </summary>
        FullText = 0x000003,
        PDF = 0x000010,
        Word = 0x000020,
        Picture = 0x000040,
        KnowledgeCard = 0x000080,
    }

    /// <summary>
    /// 书目来源类型
    /// </summary>
    public enum BibSourceType
    {
        /// <summary>
        /// 非共享书目
        /// </summary>
        NotSource = 0x000000,
        /// <summary>
        /// 共享书目
        /// </summary>
        ShareBib = 0x000001,
    }

    /// <summary>
    /// 书目开放获取类型
    /// </summary>
    public enum BibliographyOpenAccessType
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 绿色
        /// </summary>
        GreenOA = 1,
        /// <summary>
        /// 金色
        /// </summary>
        GoldenOA = 2,
        /// <summary>
        /// 整合商
        /// </summary>
        Integrators = 3,
        /// <summary>
        /// 官方地址
        /// </summary>
        OfficialAddress = 4
    }

    /// <summary>
    /// 书目类型
    /// </summary>
    public enum BibliographyType
    {
        /// <summary>
        /// 通用
        /// </summary>
        [XmlEnum("general")]
        General = 0x000000,

        /// <summary>
        /// 图书
        /// </summary>
        [XmlEnum("book")]
        Book = 0x000001,

        /// <summary>
        /// 期刊
        /// </summary>
        [XmlEnum("journal")]
        Journal = 0x000002,

        /// <summary>
        /// 会议
        /// </summary>
        [XmlEnum("conference")]
        Conference = 0x000003,

        /// <summary>
        /// 学位
        /// </summary>
        [XmlEnum("degree")]
        Degree = 0x000004,

        /// <summary>
        /// 报纸
        /// </summary>
        [XmlEnum("newspaper")]
        Newspaper = 0x000005,

        /// <summary>
        /// 科技报告
        /// </summary>
        [XmlEnum("report")]
        Report = 0x000006,

        /// <summary>
        /// 标准
        /// </summary>
        [XmlEnum("standard")]
        Standard = 0x000007,

        /// <summary>
        /// 专利
        /// </summary>
        [XmlEnum("patent")]
        Patent = 0x000008,

        /// <summary>
        /// 汇编
        /// </summary>
        [XmlEnum("collection")]
        Collection = 0x000009,

        /// <summary>
        /// 档案
        /// </summary>
        [XmlEnum("archive")]
        Archive = 0x00000A,

        /// <summary>
        /// 古籍
        /// </summary>
        [XmlEnum("ancient")]
        Ancient = 0x00000B,

        /// <summary>
        /// 检索工具(指南)
        /// </summary>
        [XmlEnum("reference")]
        Reference = 0x00000C,

        /// <summary>
        /// 数据库
        /// </summary>
        [XmlEnum("database")]
        Database = 0x00000D,

        /// <summary>
        /// 软件/程序/源代码
        /// </summary>
        [XmlEnum("software")]
        Software = 0x00000E,

        /// <summary>
        /// 公报/公告
        /// </summary>
        [XmlEnum("eBulletin")]
        EBulletin = 0x00000F,
        None = 0x000010,
        Default = 0x000011,
        GBT_7714_2005 = 0x000012,
        PatentGuobie = 0x000013,
        Academic = 0x000014,
        JournalJM = 0x000015,
        JournalJMCN = 0x000016,
        JournalJMKJ = 0x000017,
        ConferencePaper = 0x000018,
        BoardOfStandards = 0x000019,
        BookSection = 0x00001A,
        China = 0x00001B,
        Law = 0x00001C,
        IEEE = 0x00001D,
        InPress = 0x00001E,
        Course = 0x00001F,
        WebPage = 0x000020,
        Dictionary = 0x000021,
        Standards = 0x000022,
        Chapter = 0x000023,
        Other = 0x000024,
        Image = 0x000025,
        Bulletin = 0x000026,
    }

    /// <summary>
    /// 变更操作类型
    /// </summary>
    public enum ChangeOperationType
    {
        /// <summary>
        /// 新增
        /// </summary>
        Insert = 0x000000,
        /// <summary>
        /// 更新
        /// </summary>
        Update = 0x000001,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 0x000002,
    }

    /// <summary>
    /// Starts at 1, unlike ChangeOperationType which starts at 0 for the same three operations, so
    /// the numeric values of the two enums must not be exchanged.
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// 新增
        /// </summary>
        Insert = 0x01,
        /// <summary>
        /// 更新
        /// </summary>
        Update = 0x02,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 0x03,
    }

    /// <summary>
    /// 机构是否包含期刊
    /// </summary>
    public enum ContainJournal
    {
        /// <summary>
        /// 期刊全文开放
        /// </summary>
        All = 0,
        /// <summary>
        /// 期刊部分文章全文开放
        /// </summary>
        Part = 1,
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 2
    }

    /// <summary>
    /// 控件类型枚举
    /// </summary>
    public enum ControlTypeEnum
    {
        /// <summary>
        /// 文本框
        /// </summary>
        TextBox=0,
        /// <summary>
        /// 文本输入框
        /// </summary>
        SingleTextBox = 1,
        /// <summary>
        /// 组合框
        /// </summary>
        ComboBox = 2,
        /// <summary>
        /// CheckBox
        /// </summary>
        CheckBox = 3,
        /// <summary>
        /// 另一版本模型的名称，即文本框
        /// </summary>
        Text = TextBox,
        None = 5
    }

    /// <summary>
    /// No explicit values, so members are numbered by position from 0; inserting or reordering a
    /// member shifts every later value and breaks any stored or transmitted number.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// 书目数据
        /// </summary>
        Bibliography,

        /// <summary>
        /// 笔记数据
        /// </summary>
        Note,

        /// <summary>
        /// 附件数据
        /// </summary>
        Attachment,

        /// <summary>
        /// 书目夹数据
        /// </summary>
        Folder,

        /// <summary>
        /// 书目X书目夹数据
        /// </summary>
        BibXFolder,

        /// <summary>
        /// Positional value 5; keep its place in the list.
        /// </summary>
        KnowledgeCard,

        /// <summary>
        /// Positional value 6.
        /// </summary>
        KnowledgeCardFolder,
        
        /// <summary>
        /// 提醒消息
        /// </summary>
        Alert,

        /// <summary>
        /// 提醒消息组
        /// </summary>
        AlertGroup,

        /// <summary>
        /// RSS源
        /// </summary>
        RssSource,

        /// <summary>
        /// Positional value 10.
        /// </summary>
        RssSourceItem,

        /// <summary>
        /// Positional value 11.
        /// </summary>
        RssSourceType,

        /// <summary>
        /// Positional value 12, the last member.
        /// </summary>
        Template
    }

    /// <summary>
    /// 学信-学历
    /// </summary>
    public enum Education
    {
        /// <summary>
        /// 无
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 大专
        /// </summary>
        JuniorColleage = 1,
        /// <summary>
        /// 本科
        /// </summary>
        Bachelor = 2,
        /// <summary>
        /// 硕士
        /// </summary>
        Master = 3,
        /// <summary>
        /// 博士
        /// </summary>
        Doctor = 4,
        /// <summary>
        /// 博士后
        /// </summary>
        Postdoctoral = 5,
        /// <summary>
        /// 其他
        /// </summary>
        Other = 6
    }

    /// <summary>
    /// 域匹配方式
    /// </summary>
    public enum FieldMatchMode
    {
        /// <summary>
        /// 单条匹配
        /// </summary>
        [XmlEnum("single")]
        Single = 0x000000,

        /// <summary>
        /// 多条匹配
        /// </summary>
        [XmlEnum("multiple")]
        Multiple = 0x000001,
    }

    /// <summary>
    /// 域处理标记
    /// </summary>
    public enum FieldProcessing
    {
        /// <summary>
        /// 无
        /// </summary>
        [XmlEnum("none")]
        None = 0x000000,

        /// <summary>
        /// 删除html标签
        /// </summary>
        [XmlEnum("removeHtml")]
        RemoveHtml = 0x000001,
    }

    /// <summary>
    /// 性别
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// Explicit values fix the stored numbers independently of declaration order.
        /// </summary>
        Male = 1,
        /// <summary>
        /// Value 2; NoSet is 0, so a default-initialised field reads as unset rather than a gender.
        /// </summary>
        Female = 2
    }

    /// <summary>
    /// Values are explicit, so members can be reordered without changing stored numbers.
    /// </summary>
    public enum GroupType
    {
        /// <summary>
        /// 领域
        /// </summary>
        FieldGroup = 0,

        /// <summary>
        /// 机构
        /// </summary>
        OrganizationGroup = 1,

        /// <summary>
        /// 关键词
        /// </summary>
        KeywordGroup = 2,

        /// <summary>
        /// 私有团队
        /// </summary>
        PrivateGroup = 3
    }

    /// <summary>
    /// 无效的数据异常类型
    /// </summary>
    [Serializable]
    public enum InvalidDataType
    {
        /// <summary>
        /// 未知
        /// </summary>
        NoSet = 0x000000,

        /// <summary>
        /// 输入值过长
        /// </summary>
        InputTooLong = 0x000001,

        /// <summary>
        /// 输入值过大
        /// </summary>
        DataTooLarger = 0x000002,

        /// <summary>
        /// 输入值过小
        /// </summary>
        DataTooSmall = 0x000003,

        /// <summary>
        /// 值小于0
        /// </summary>
        DataLessZero = 0x000004,

        /// <summary>
        /// 数据格式错误
        /// </summary>
        DataFormatError = 0x000005,

        /// <summary>
        /// 输入值为null
        /// </summary>
        InputDataIsNull = 0x000006,

        /// <summary>
        /// 空引用
        /// </summary>
        NullReference = 0x000007,

        /// <summary>
        /// 非法日期
        /// </summary>
        InvalidDateTime = 0x000008,
    }

    /// <summary>
    /// 无效的请求异常类型
    /// </summary>
    public enum InvalidRequestType
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0x000000,

        /// <summary>
        /// 不能支持该操作
        /// </summary>
        NotSupportOperation = 0x000001,

        /// <summary>
        /// 不支持该产品
        /// </summary>
        NotSupportVersion = 0x000002,

        /// <summary>
        /// 会话过期
        /// </summary>
        SessionTimeout = 0x000003,

        /// <summary>
        /// 授权超限
        /// </summary>
        AuthorizedOverrun = 0x000004,

        /// <summary>
        /// 非付费用户
        /// </summary>
        NotPaidUser = 0x000005,

        /// <summary>
        /// 无权限
        /// </summary>
        NotHaveRole = 0x000006,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknownError = 0x000007,
    }

    /// <summary>
    /// 无效的用户异常类型
    /// </summary>
    public enum InvalidUserType
    {
        /// <summary>
        /// 密码不正确
        /// </summary>
        PasswordInvalid = 0,

        /// <summary>
        /// 用户已禁用
        /// </summary>
        UserIsDisabled = 1,

        /// <summary>
        /// 用户已删除
        /// </summary>
        UserIsDeleted = 2,

        /// <summary>
        /// 邮箱未验证
        /// </summary>
        EmailIsNotVerified = 3,

        /// <summary>
        /// 后续处理
        /// </summary>
        FollowUpRequest = 4,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknownError = 999
        ,

        /// <summary>
        /// 超时异常错误
        /// </summary>
        OverdueException = 20,

        /// <summary>
        /// 用户超时异常错误
        /// </summary>
        UserOverdueException = 21,


        /// <summary>
        /// Values here are not contiguous: 0 to 4, then 20 to 22, with UnknownError at 999. Picking
        /// a new value must avoid all of these rather than taking the next number in source order.
        /// </summary>
        UserInfoLack = 22
    }

    /// <summary>
    /// 邀请类型
    /// </summary>
    public enum InviteType
    {
        /// <summary>
        /// Explicit 0; the default value of a field of this type.
        /// </summary>
        RegisterInvite=0,
        /// <summary>
        /// Explicit 1.
        /// </summary>
        NoRegisterInvite=1
    }

    /// <summary>
    /// 文件夹或书目数据删除情况
    /// </summary>
    public enum ItemDeleted
    {
        /// <summary>
        /// 未删除
        /// </summary>
        None = 0,
        /// <summary>
        /// 放入回收站
        /// </summary>
        RecycleBin = 1,
        /// <summary>
        /// 永久删除
        /// </summary>
        Deleted = 2,
    }

    /// <summary>
    /// 排版类型
    /// </summary>
    public enum Layout
    {
        /// <summary>
        /// 通用
        /// </summary>
        General = 0,
        /// <summary>
        /// 杂项
        /// </summary>
        Misc = 1,
        /// <summary>
        /// NF
        /// </summary>
        NF = 2,
        /// <summary>
        /// 自定义
        /// </summary>
        Custom = 3,
        /// <summary>
        /// 主要字段：另一版本模型的名称，即通用
        /// </summary>
        Main = General,
        /// <summary>
        /// 题录其他字段：另一版本模型的名称，即杂项
        /// </summary>
        Reference = Misc,
        Attachment = 6,
        Start = 7,
        Right = 8,
        Default = 9,
        End = 10,
    }

    /// <summary>
    /// 出版媒体类型
    /// </summary>
    public enum MediaType
    {
        /// <summary>
        /// 印刷出版
        /// </summary>
        Print = 0,
        /// <summary>
        /// CD出版
        /// </summary>
        CD = 1,
        /// <summary>
        /// 磁带出版
        /// </summary>
        MK = 2,
        /// <summary>
        /// 在线出版
        /// </summary>
        Online = 3
    }

    /// <summary>
    /// 消息类型
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// 邀请
        /// </summary>
        Invite,

        /// <summary>
        /// 邀请反馈
        /// </summary>
        InviteFeedback
    }

    /// <summary>
    /// 系统新闻（公告）类型
    /// </summary>
    public enum NewsType
    {
        /// <summary>
        /// 公司动态
        /// </summary>
        CompanyDynamic = 0,
        /// <summary>
        /// 项目申报
        /// </summary>
        ItemDeclare = 1,
        /// <summary>
        /// 综述报告
        /// </summary>
        SynthesizeReport = 2,
        /// <summary>
        /// 政策法规
        /// </summary>
        PolicyCode = 3
    }

    /// <summary>
    /// 对象类型
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// BibXFolder
        /// </summary>
        BibXFolder = 1,
        /// <summary>
        /// ShareFolder
        /// </summary>
        ShareFolder = 2,
        /// <summary>
        /// GroupXUser
        /// </summary>
        GroupXUser = 3,
        /// <summary>
        /// Bibliography
        /// </summary>
        Bibliography = 4,
        /// <summary>
        /// Group
        /// </summary>
        Group = 5,
        /// <summary>
        /// User
        /// </summary>
        User = 6,
        ShareFolderXBibliography = 7
    }

    /// <summary>
    /// 联机数据库
    /// </summary>
    public enum OnlineDatabaseType
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 中文数据库
        /// </summary>
        CN = 1,
        /// <summary>
        /// 英文数据库
        /// </summary>
        EN = 2
    }

    /// <summary>
    /// 开放获取状态
    /// </summary>
    public enum OpenAccessStatus
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 延期
        /// </summary>
        Delayed = 1,
        /// <summary>
        /// 全开放
        /// </summary>
        Fully = 2,
        /// <summary>
        /// 绿色
        /// </summary>
        Green = 3,
        /// <summary>
        /// 选择
        /// </summary>
        Choice = 4,
        /// <summary>
        /// 非开放
        /// </summary>
        NonOpen = 5
    }

    /// <summary>
    /// 操作内容类型
    /// </summary>
    public enum OperationKindType
    {
        /// <summary>
        /// 修改用户信息
        /// </summary>
        EditUser = 0,

        /// <summary>
        /// 修改用户优先级信息
        /// </summary>
        EditUserPriority = 1,

        /// <summary>
        /// 修改用户组织角色信息
        /// </summary>
        EditUserRole = 2
    }
    /// <summary>
    /// 出版周期
    /// </summary>
    public enum Periodical
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 周刊
        /// </summary>
        Weekly = 1,
        /// <summary>
        /// 旬刊
        /// </summary>
        OnceEveryTenDays = 2,
        /// <summary>
        /// 半月刊
        /// </summary>
        Semimonthly = 3,
        /// <summary>
        /// 月刊
        /// </summary>
        Monthly = 4,
        /// <summary>
        /// 双月刊
        /// </summary>
        Bimonthly = 5,
        /// <summary>
        /// 季刊
        /// </summary>
        Quarterly = 6,
        /// <summary>
        /// 半年刊
        /// </summary>
        Semiannually = 7,
        /// <summary>
        /// 年刊
        /// </summary>
        Yearly = 8,
        /// <summary>
        /// 不定期
        /// </summary>
        Nonscheduled = 9,
    }

    /// <summary>
    /// 真实身份
    /// </summary>
    public enum Profession
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 学生
        /// </summary>
        Student = 1,
        /// <summary>
        /// 教师
        /// </summary>
        Teacher = 2,
        /// <summary>
        /// 科研人员
        /// </summary>
        Researcher = 3,
        /// <summary>
        /// 管理人员
        /// </summary>
        Projector= 4,
        /// <summary>
        /// 其他
        /// </summary>
        Other = 5
    }

    /// <summary>
    /// 邀请消息状态
    /// </summary>
    public enum ReadState
    {
        /// <summary>
        /// 未阅读
        /// </summary>
        unRead = 0,

        /// <summary>
        /// 已阅读
        /// </summary>
        Readed = 1,

        /// <summary>
        /// 已接受
        /// </summary>
        Received = 2
    }

    /// <summary>
    /// Values are explicit from 0, so stored numbers stay fixed if members are reordered.
    /// </summary>
    public enum RssType
    {
        /// <summary>
        /// 期刊
        /// </summary>
        Journal = 0,

        /// <summary>
        /// 会议
        /// </summary>
        Conference = 1,

        /// <summary>
        /// 公报
        /// </summary>
        EBulletin = 2,
    }

    /// <summary>
    /// 运行环境枚举
    /// </summary>
    public enum Runtime 
    {
        /// <summary>
        /// WindowsXP操作系统
        /// </summary>
        WindowsXP=0,

        /// <summary>
        /// WindowsServer2000操作系统
        /// </summary>
        WindowsServer2000 = 1,

        /// <summary>
        /// WindowsServer2003操作系统
        /// </summary>
        WindowsServer2003 = 2,

        /// <summary>
        /// WindowsVista操作系统
        /// </summary>
        WindowsVista = 3,
    }

    /// <summary>
    /// 书目自动类型
    /// </summary>
    public enum SearchType
    {
        /// <summary>
        /// 书目自动更新
        /// </summary>
        BibliographyAutoUpdate = 0,

        /// <summary>
        /// 全文搜索
        /// </summary>
        FullFileSearch = 1
    }

    /// <summary>
    /// 安全级别
    /// </summary>
    public enum SecurityLevel
    {
        /// <summary>
        /// 低
        /// </summary>
        Low = 0,

        /// <summary>
        /// 中
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 高
        /// </summary>
        High = 2
    }

    /// <summary>
    /// Values are explicit from 0, with NoSet as the default for an unassigned field.
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,

        /// <summary>
        /// 用户手动建立的书目
        /// </summary>
        Direct = 1,

        /// <summary>
        /// 共享附件
        /// </summary>
        Shared = 2,

        /// <summary>
        /// 爬虫
        /// </summary>
        Crawler = 3,

        /// <summary>
        /// 管理员导入(后台管理系统中的我发表的)
        /// </summary>
        PublishDirect = 4,

        /// <summary>
        /// 编辑的后台管理系统发表的
        /// </summary>
        EditorDirect = 5,

        /// <summary>
        /// 导入
        /// </summary>
        Import = 6
    }

    /// <summary>
    /// 样式类型
    /// </summary>
    public enum StyleType
    {
        /// <summary>
        /// 期刊
        /// </summary>
        Journal = 0,

        /// <summary>
        /// 学位
        /// </summary>
        Degree = 1,

        /// <summary>
        /// 会议
        /// </summary>
        Conference = 2,

        /// <summary>
        /// 机构
        /// </summary>
        Institute = 3,
    }
    
    /// <summary>
    /// 模板类型
    /// </summary>
    public enum TemplateType
    {
        /// <summary>
        /// 本地
        /// </summary>
        localTemplate = 0,

        /// <summary>
        /// 期刊
        /// </summary>
        journalTemplate = 1,

        /// <summary>
        /// 学位论文
        /// </summary>
        degreeTemplate = 2,

        /// <summary>
        /// 实验报告
        /// </summary>
        experimentTemplate = 3,

        /// <summary>
        /// 资料整理
        /// </summary>
        othersTemplate = 4,

        /// <summary>
        /// 团队共享
        /// </summary>
        teamTemplate = 5,

        /// <summary>
        /// 用户自定义
        /// </summary>
        userDedinedTemplate = 6,

        /// <summary>
        /// 写作系统
        /// </summary>
        writingSystemTemplate = 7,
    }
    
    /// <summary>
    /// URL匹配方式
    /// </summary>
    public enum UrlMatchMode
    {
        /// <summary>
        /// 普通
        /// </summary>
        [XmlEnum("normal")]
        Normal = 0x000000,

        /// <summary>
        /// 正则
        /// </summary>
        [XmlEnum("regex")]
        Regex = 0x000001,
    }

    /// <summary>
    /// 用户角色
    /// </summary>
    public enum UserRole
    {
        /// <summary>
        /// 创建者
        /// </summary>
        Creator = 0,

        /// <summary>
        /// 管理者
        /// </summary>
        Manager = 1,

        /// <summary>
        /// 成员
        /// </summary>
        Member = 2
    }

    /// <summary>
    /// 用户来源
    /// </summary>
    public enum UserSource
    {
        /// <summary>
        /// 直接申请
        /// </summary>
        Direct = 0
    }
    /// <summary>
    /// 职称
    /// </summary>
    public enum UserTitle
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NoSet = 0,
        /// <summary>
        /// 初级
        /// </summary>
        Primary = 1,
        /// <summary>
        /// 中级
        /// </summary>
        Intermediate = 2,
        /// <summary>
        /// 高级
        /// </summary>
        Senior = 3
    }

    /// <summary>
    /// 版本语言
    /// </summary>
    public enum VersionLanguage
    {
        /// <summary>
        /// Member names are the identifiers themselves, so Enum.ToString and name-based parsing
        /// produce and expect these exact characters.
        /// </summary>
        简体 = 0,
        /// <summary>
        /// Value 1.
        /// </summary>
        繁体 = 1,
        /// <summary>
        /// Value 2.
        /// </summary>
        英文 = 2
    }

    #endregion
}
namespace Ixririo.EvleVo.Model.RefStyle
{
	#region 枚举
	
	/// <summary>
	/// Values are explicit from 0, so members can be reordered without changing stored numbers.
	/// </summary>
	[Serializable()]
	public enum Alignment
	{
		/// <summary>
		/// 居左
		/// </summary>
		Left = 0x000000,
		/// <summary>
		/// 居中
		/// </summary>
		Center = 0x000001,
		/// <summary>
		/// 居右
		/// </summary>
		Right = 0x000002,
		/// <summary>
		/// 两端
		/// </summary>
		Justify = 0x000003,
	}
	/// <summary>
	/// 作者缩写样式
	/// </summary>
	[Serializable()]
	public enum AuthorNameAbbreviations
	{
		/// <summary>
		/// 保持不变
		/// </summary>
		KeepOld = 0x000000,
		/// <summary>
		/// 取首字母和一个点
		/// </summary>
		FirstLetterAndSpot = 0x000001,
		/// <summary>
		/// 首字母大写
		/// </summary>
		FirstLetterCapitalization = 0x000002,
		/// <summary>
		/// 取首字母和一个空格
		/// </summary>
		FirstLetterAndSpace = 0x000003,
	}
	/// <summary>
	/// 作者名字显示方式
	/// </summary>
	[Serializable()]
	public enum AuthorNameShowWay
	{
		/// <summary>
		/// 姓在前名在后
		/// </summary>
		FamilyNameAndName = 0x000000,
		/// <summary>
		/// 姓空格名
		/// </summary>
		FamilyNameSpaceAndName = 0x000001,
		/// <summary>
		/// 名在前姓在后
		/// </summary>
		NameAndFamilyName = 0x000002,
		/// <summary>
		/// 姓逗号名
		/// </summary>
		FamilyNameCommaAndName = 0x000003,
	}
	/// <summary>
	/// 书目显示方式
	/// </summary>
	public enum BibliographyShowType
	{
		/// <summary>
		/// 默认
		/// </summary>
		Default = 0x000000,
		/// <summary>
		/// 中文
		/// </summary>
		ChineseRule = 0x000001,
		/// <summary>
		/// 英文
		/// </summary>
		EnglishRule = 0x000002
	}
	/// <summary>
	/// 方括号类型
	/// </summary>
	[Serializable()]
	public enum BracketType
	{
		/// <summary>
		/// [
		/// </summary>
		Middle = 0x000000,
		/// <summary>
		/// 无设置
		/// </summary>
		NoSet = 0x000001,
		/// <summary>
		/// 弓括号
		/// </summary>
		Round = 0x000002,
	}
	/// <summary>
	/// 主题词表示方式
	/// </summary>
	[Serializable()]
	public enum CaseStyleName
	{
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 0x000000,
		/// <summary>
		/// 句首字母大写，其它小写
		/// </summary>
		SentenceFirstLetterCap = 0x000001,
		/// <summary>
		/// 每个词首字母大写，其它小写
		/// </summary>
		TermFirstLetterCap = 0x000002,
	}
	/// <summary>
	/// 日期格式
	/// </summary>
	[Serializable()]
	public enum DateFormat
	{
		/// <summary>
		/// 年分隔符月分隔符日
		/// </summary>
		YearSignMonthSignDay = 0x000000,
		/// <summary>
		/// 月空格日空格年
		/// </summary>
		MonthSpaceDaySpaceYear = 0x000001,
		/// <summary>
		/// 年分隔符长月分隔符长日
		/// </summary>
		YearSignLongMonthSignLongDay = 0x000002
	}

	/// <summary>
	/// The values are explicit, so member order does not affect serialized numbers.
	/// </summary>
	[Serializable()]
	public enum EditionDisplay
	{
		/// <summary>
		/// 中文版本
		/// </summary>
		ChineseEdition = 0,
		/// <summary>
		/// 全部中文版本
		/// </summary>
		ChineseFullEdtion = 1,
		/// <summary>
		/// 英文版本
		/// </summary>
		EnglishEdition = 2,
		/// <summary>
		/// 全部英文版本
		/// </summary>
		EnglishFullEdition = 3,
	}
	/// <summary>
	/// 姓的首字母大小写和缩写
	/// </summary>
	[Serializable()]
	public enum FamilyNameCapAndAbbre
	{
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 0,
		/// <summary>
		/// 全部大写
		/// </summary>
		AllCapitalization = 1,
		/// <summary>
		/// 姓首字母大写
		/// </summary>
		FamilyNameCapitalization = 2
	}
	/// <summary>
	/// 脚注重复规则
	/// </summary>
	[Serializable()]
	public enum FootNoteRepeatRule
	{
		/// <summary>
		/// 合并同义脚注
		/// </summary>
		Merge = 0,
		/// <summary>
		/// 每个脚注独立
		/// </summary>
		Single = 1
	}
	/// <summary>
	/// 参考文献元素类型
	/// </summary>
	public enum ItemType
	{
		/// <summary>
		/// 字段
		/// </summary>
		Field = 0,
		/// <summary>
		/// 字段参数
		/// </summary>
		Parameter = 1,
		/// <summary>
		/// 前缀
		/// </summary>
		Pre_Char = 2,
		/// <summary>
		/// 后缀
		/// </summary>
		Post_Char = 3,
		/// <summary>
		/// 固定文本
		/// </summary>
		Fixed_Char = 4,
		/// <summary>
		/// 命令
		/// </summary>
		Enter_Char = 5,
	}
	/// <summary>
	/// 期刊名称类型
	/// </summary>
	[Serializable()]
	public enum JournalNameType
	{
		/// <summary>
		/// 期刊实际名称
		/// </summary>
		FullName = 0,
		/// <summary>
		/// 有中文名的期刊显示实际名称,否则显示ForeignName字段
		/// </summary>
		ForeignName = 1,
		/// <summary>
		/// ISO4名称
		/// </summary>
		ISO4Name = 3,
		/// <summary>
		/// SCI简称
		/// </summary>
		SCIName = 4,
		/// <summary>
		/// PubMed名称
		/// </summary>
		PubMedName = 5,
		/// <summary>
		/// APA全名
		/// </summary>
		APAName = 2,


	}
	/// <summary>
	/// 中间名与名之间的分割符
	/// </summary>
	[Serializable()]
	public enum MiddleNameAndNameSeparator
	{
		/// <summary>
		/// 无设置
		/// </summary>
		NonSeparator = 0,
		/// <summary>
		/// 中间名与名之间用空格分隔
		/// </summary>
		SpacesSeparator = 1,
		/// <summary>
		/// 用中间名与名之间分隔符进行分隔
		/// </summary>
		UserDefined = 2
	}
	/// <summary>
	/// 名的首字母大小写和缩写
	/// </summary>
	[Serializable()]
	public enum NameCapAndAbbre
	{
		/// <summary>
		/// 全部字母都大写
		/// </summary>
		AllCapitalization = 0,
		/// <summary>
		/// 名首字母大写，其余小写
		/// </summary>
		NameCapitalization = 1,
		/// <summary>
		/// 全部字母小写
		/// </summary>
		AllLowerCase = 2,
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 3
	}
	/// <summary>
	/// 序号格式
	/// </summary>
	[Serializable()]
	public enum NumberFormat
	{
		/// <summary>
		/// 阿拉伯数字
		/// </summary>
		Number = 0,
		/// <summary>
		/// 小写英文字母
		/// </summary>
		LowerLetter = 1,
		/// <summary>
		/// 大写英文字母
		/// </summary>
		LargeLetter = 2,
		/// <summary>
		/// 大写罗马字母
		/// </summary>
		CapitalRome = 3,
		/// <summary>
		/// 小写罗马字母
		/// </summary>
		LowerRome = 4,
		/// <summary>
		/// ①②③方式
		/// </summary>
		RoundNum = 5,
	}
	/// <summary>
	/// 序号后的格式
	/// </summary>
	public enum OrderNumberFormat
	{
		/// <summary>
		/// 增加句点
		/// </summary>
		AppendDotted = 0x000000,
		/// <summary>
		/// 增加括弧
		/// </summary>
		AppendBracket = 0x000001,
	}
	/// <summary>
	/// 机构作者名称显示方式
	/// </summary>
	public enum OrganAuthorCapitalType
	{
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 0,
		/// <summary>
		/// 全部字母都大写
		/// </summary>
		AllLetterCap = 1,
		/// <summary>
		/// 句首字母大写，其余小写
		/// </summary>
		SentenceFirstLetterCap = 2,
		/// <summary>
		/// 首字母大写，其余小写
		/// </summary>
		TermFirstLetterCap = 3
	}
	/// <summary>
	/// 页码显示方式
	/// </summary>
	[Serializable()]
	public enum PageFormat
	{
		/// <summary>
		/// 显示起始页码
		/// </summary>
		ShowStartPage = 0x000000,
		/// <summary>
		/// 显示起止页码
		/// </summary>
		ShowFullPage = 0x000001,
		/// <summary>
		/// 显示页码缩写
		/// </summary>
		ShowPageAbbreviations = 0x000002,
	}
	/// <summary>
	/// 行间距单位
	/// </summary>
	[Serializable()]
	public enum ParagraphUnit
	{
		/// <summary>
		/// 字符
		/// </summary>
		Character = 0x000000,
		/// <summary>
		/// 行
		/// </summary>
		Line = 0x000001,
		/// <summary>
		/// 磅
		/// </summary>
		Points = 0x000002,
		/// <summary>
		/// 毫米
		/// </summary>
		Millimeter = 0x000003,
	}

	/// <summary>
	/// 出版商地址
	/// </summary>
	public enum PublisherAddressCapitalType
	{
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 0,
		/// <summary>
		///  首字母大写,其余字母小写
		/// </summary>
		SentenceFirstLetterCap = 2,
		/// <summary>
		/// 每个单词首字母大写，其余小写
		/// </summary>
		TermFirstLetterCap = 3,
	}
	/// <summary>
	/// 出版商
	/// </summary>
	public enum PublisherCapitalType
	{
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 0x000000,
		/// <summary>
		/// 首字母大写,其余字母小写
		/// </summary>
		SentenceFirstLetterCap = 2,
		/// <summary>
		/// 每个单词首字母大写，其余小写
		/// </summary>
		TermFirstLetterCap = 3,
	}
	/// <summary>
	/// 参考文献项序号的编号规则
	/// </summary>
	[Serializable()]
	public enum RefNumberRule
	{
		/// <summary>
		/// 统一编号
		/// </summary>
		SerialNum = 0,
		/// <summary>
		/// 每页重新编号
		/// </summary>
		AgainNum = 1,
	}
	/// <summary>
	/// 按编号排序样式
	/// </summary>
	[Serializable()]
	public enum ReferenceSort
	{
		/// <summary>
		/// 正序
		/// </summary>
		ASC = 0,
		/// <summary>
		/// 倒序
		/// </summary>
		DESC = 1
	}
	/// <summary>
	/// 引用体系
	/// </summary>
	[Serializable()]
	public enum ReferenceSystem
	{
		/// <summary>
		/// 著者出版年
		/// </summary>
		AuthorYear = 0,
		/// <summary>
		/// 编码顺序
		/// </summary>
		CodeOrder = 1,
	}
	/// <summary>
	/// 相同作者，相同年份文献出现次序
	/// </summary>
	public enum SameAuthorYearAppedSuffix
	{
		/// <summary>
		/// 追加大写字母
		/// </summary>
		AppedUper = 0,
		/// <summary>
		/// 追加小写字母
		/// </summary>
		AppedLower = 1,
	}
	/// <summary>
	/// 书刊题名
	/// </summary>
	[Serializable()]
	public enum TitleCapitalType
	{
		/// <summary>
		/// 保持原样
		/// </summary>
		KeepOld = 0,
		/// <summary>
		/// 首字母大写,其余字母小写
		/// </summary>
		SentenceFirstLetterCap = 1,
		/// <summary>
		/// 每个单词首字母大写，其余小写
		/// </summary>
		TermFirstLetterCap = 2,
	}

	#endregion
}
namespace Ixririo.EvleVo.Model.Synchronization
{
    #region 枚举

    /// <summary>
    /// 加密类型
    /// </summary>
    public enum CryptType : byte
    {
        /// <summary>
        /// 加密
        /// </summary>
        Encrypt = 0x01,

        /// <summary>
        /// 解密
        /// </summary>
        Decrypt = 0x02,

        /// <summary>
        /// 直接通信
        /// </summary>
        Normal = 0x04
    }

    /// <summary>
    /// 数据压缩类型
    /// </summary>
    public enum DataCompressType : byte
    {
        /// <summary>
        /// 压缩
        /// </summary>
        Compress = 0x01,

        /// <summary>
        /// 解压缩
        /// </summary>
        Decompression = 0x02,

        /// <summary>
        /// 直接通信
        /// </summary>
        Normal = 0x04
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// 从服务器获取书目
        /// </summary>
        GetBibliography = 1,

        /// <summary>
        /// 更新书目
        /// </summary>
        UpdateBibliography,

        /// <summary>
        /// 删除书目
        /// </summary>
        DeleteBibliography,

        /// <summary>
        /// 从服务器获取书目集（多本）
        /// </summary>
        GetBibliographies,

        /// <summary>
        /// 从服务器获取文件夹
        /// </summary>
        GetFolder,

        /// <summary>
        /// 更新文件夹
        /// </summary>
        UpdateFolder,

        /// <summary>
        /// 删除文件夹
        /// </summary>
        DeleteFolder,

        /// <summary>
        /// 从服务器获取文件夹
        /// </summary>
        GetFolders,

        /// <summary>
        /// 从服务器获取笔记
        /// </summary>
        GetNote,

        /// <summary>
        /// 更新笔记
        /// </summary>
        UpdateNote,

        /// <summary>
        /// 删除笔记
        /// </summary>
        DeleteNote,

        /// <summary>
        /// 从服务器获取笔记集（多本）
        /// </summary>
        GetNotes,

        /// <summary>
        /// 从服务器获取附件（及附件的属性）
        /// </summary>
        GetAttachment,

        /// <summary>
        /// 更新附件（及附件的属性）
        /// </summary>
        UpdateAttachment,

        /// <summary>
        /// 删除附件（及附件的属性）
        /// </summary>
        DeleteAttachment,

        /// <summary>
        /// 从服务器获取附件（及附件的属性集）
        /// </summary>
        GetAttachments,

        /// <summary>
        /// 更新样式
        /// </summary>
        UpdateStyle,

        /// <summary>
        /// 获取样式集
        /// </summary>
        GetStyles,

        /// <summary>
        /// 获取样式名称集
        /// </summary>
        GetStyleName,

        /// <summary>
        /// 获取样式编号集 
        /// </summary>
        GetStyleNumber,

        /// <summary>
        /// 登录
        /// </summary>
        SignIn,

        /// <summary>
        /// 退出
        /// </summary>
        SignOut,

        /// <summary>
        /// 获取用户信息
        /// </summary>
        GetUserInfo,

        /// <summary>
        /// 获取注册码
        /// </summary>
        GetRegistrationCode,

        /// <summary>
        /// 点击异常
        /// </summary>
        SendClickException,

        /// <summary>
        /// 未知操作
        /// </summary>
        UnknownOperation,

        /// <summary>
        /// 用户邀请
        /// </summary>
        GetInviteUser,

        /// <summary>
        /// 获取共享书目夹
        /// </summary>
        GetShareFolder,

        /// <summary>
        /// 更新共享书目夹
        /// </summary>
        UpdateShareFolder,

        /// <summary>
        /// 删除共享书目夹
        /// </summary>
        DeleteShareFolder,

        /// <summary>
        /// 获取共享书目夹
        /// </summary>
        GetShareFolders,

        /// <summary>
        /// 获取团队成员角色
        /// </summary>
        GetGroupXUserRole,

        /// <summary>
        /// 更新团队成员角色
        /// </summary>
        UpdateGroupXUserRole,

        /// <summary>
        /// 删除团队成员角色
        /// </summary>
        DeleteGroupXUserRole,

        /// <summary>
        /// 获取团队成员角色
        /// </summary>
        GetGroupXUserRoles,

        /// <summary>
        /// 获取团队（机构）信息
        /// </summary>
        GetGroup,

        /// <summary>
        /// 更新团队（机构）信息
        /// </summary>
        UpdateGroup,

        /// <summary>
        /// 删除团队（机构）信息
        /// </summary>
        DeleteGroup,

        /// <summary>
        /// 获取团队（机构）信息
        /// </summary>
        GetGroups,

        /// <summary>
        /// 获取用户基本信息
        /// </summary>
        GetUserBaseMessage,

        /// <summary>
        /// 获取用户集基本信息
        /// </summary>
        GetUsersBaseMessage,

        /// <summary>
        /// 自动更新提交任务
        /// </summary>
        AutoUpdateSubmitTask,

        /// <summary>
        /// 自动更新获取结果
        /// </summary>
        AutoUpdateGetResult,

        /// <summary>
        /// 根据组群信息获取组群用户信息
        /// </summary>
        GetUsersBaseGroup,

        /// <summary>
        /// 根据组群信息获取邀请信息
        /// </summary>
        GetInviteInfoBaseGroup,

        /// <summary>
        /// 根据时间段获取用户的邀请信息或邀请反馈信息(服务器转为客户端)
        /// </summary>
        GetInviteInfosBaseDate,

        /// <summary>
        /// 邀请消息
        /// </summary>
        Invite,

        /// <summary>
        /// 邀请操作接受或拒绝
        /// </summary>
        InviteOperate,

        /// <summary>
        /// 删除邀请信息或邀请反馈信息
        /// </summary>
        DeleteInviteInfo,

        /// <summary>
        /// 系统消息操作
        /// </summary>
        SystemMessageOperate,

        /// <summary>
        /// 获取共享书目
        /// </summary>
        GetShareBibliography,

        /// <summary>
        /// 更新共享书目
        /// </summary>
        UpdateShareBibliography,

        /// <summary>
        /// 删除共享书目
        /// </summary>
        DeleteShareBibliography,

        /// <summary>
        /// 获取共享书目集
        /// </summary>
        GetShareBibliographies,

        /// <summary>
        /// 获取服务器端的书目更新数据
        /// </summary>
        SubmitTask,

        /// <summary>
        /// 获取完成结果
        /// </summary>
        GetResult,

        /// <summary>
        /// 删除共享书目从共享书目夹中
        /// </summary>
        RemoveShareBibliographyFromShareFolders,

        /// <summary>
        /// 获取团队调试日志
        /// </summary>
        GetGroupChangeLog,

        /// <summary>
        /// 根据团队ID获取调试日志
        /// </summary>
        GetGroupChangeLogsByGroupId,

        /// <summary>
        /// 删除系统消息
        /// </summary>
        DeleteSystemMessage,

        /// <summary>
        /// 更新系统消息状态
        /// </summary>
        UpdateSystemMessageState,

        /// <summary>
        /// 获取系统消息
        /// </summary>
        GetSystemMessage,

        /// <summary>
        /// 根据邀请信息的ID获取邀请信息或邀请反馈信息(服务器转为客户端)
        /// </summary>
        GetInviteInfosBaseID,

        /// <summary>
        /// 获取所有公共环境用户信息
        /// </summary>
        GetUserInformation,

        /// <summary>
        /// 获取未加入的组织基本信息
        /// </summary>
        GetNotJoinOrganizationName,

        /// <summary>
        /// 加入组织
        /// </summary>
        JoinOrganization,

        /// <summary>
        /// 用户是否为临时组织成员
        /// </summary>
        IsTempOrganizationMember,

        /// <summary>
        /// 根据最后样式更新时间获取样式列表
        /// </summary>
        GetStyleListByLastUpdateDate,

        /// <summary>
        /// 根据样式Id获取样式
        /// </summary>
        GetStyleByNFStyleId,

        /// <summary>
        /// Implicit values continue from the previous member, GetStyleByNFStyleId, so adding or
        /// removing any earlier member without an explicit value renumbers this and every later
        /// operation on the wire.
        /// </summary>
        GetUserDataChangeLogs,

        /// <summary>
        /// Value follows GetUserDataChangeLogs by one.
        /// </summary>
        DeleteKnowledgeCardFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        DeleteKnowledgeCard,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        UpdateKnowledgeCardFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        UpdateKnowledgeCard,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        GetKnowledgeCardFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        GetKnowledgeCard,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        CopyUserFile,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        GetResolvers,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        GetShareCardFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        GetShareBibFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        GetShareFileFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        UpdateShareCardFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        UpdateShareBibFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        UpdateShareFileFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        DeleteShareFileFolder,

        /// <summary>
        /// Value follows the previous member by one.
        /// </summary>
        DeleteShareBibFolder,

        /// <summary>
        /// Pinned to 88, so members after it keep their numbers even if the implicit run above
        /// changes length. If that run grows past this point, two operations share a value without
        /// any compile error.
        /// </summary>
        DeleteShareCardFolder = 88,

        /// <summary>
        /// 89, counting on from the pinned DeleteShareCardFolder.
        /// </summary>
        GetGroupInfo,

        /// <summary>
        /// 90.
        /// </summary>
        DeleteGroupInfo,

        /// <summary>
        /// 91.
        /// </summary>
        UpdateGroupInfo,

        /// <summary>
        /// 92.
        /// </summary>
        GetChangeLogByGroup,

        /// <summary>
        /// 93.
        /// </summary>
        GetChangeLogByVersion,

        /// <summary>
        /// 94.
        /// </summary>
        IsExitGroup,

        /// <summary>
        /// 95.
        /// </summary>
        GetGroupManagers,

        /// <summary>
        /// 96.
        /// </summary>
        GetGroupCountBaseUserId,

        /// <summary>
        /// 97.
        /// </summary>
        GetUnreadMessageCount,

        /// <summary>
        /// 98.
        /// </summary>
        GetAlertById,

        /// <summary>
        /// 99.
        /// </summary>
        GetAlertGroupById,

        /// <summary>
        /// 100.
        /// </summary>
        DeleteAlert,

        /// <summary>
        /// 101.
        /// </summary>
        DeleteAlertGroup,

        /// <summary>
        /// 102.
        /// </summary>
        InsertOrUpdateAlert,

        /// <summary>
        /// 103.
        /// </summary>
        InsertOrUpdateAlertGroup,

        /// <summary>
        /// 104.
        /// </summary>
        InsertOrUpdateRssSource,

        /// <summary>
        /// 105.
        /// </summary>
        InsertOrUpdateRssSourceType,

        /// <summary>
        /// 106.
        /// </summary>
        GetRssSourceById,

        /// <summary>
        /// 107.
        /// </summary>
        GetRssSourceTypeById,

        /// <summary>
        /// 108.
        /// </summary>
        DeleteRssSource,

        /// <summary>
        /// 109.
        /// </summary>
        DeleteRssSourceType,

        /// <summary>
        /// 110.
        /// </summary>
        AddGroupMember,

        /// <summary>
        /// 111.
        /// </summary>
        GetRssInfo,

        /// <summary>
        /// 112.
        /// </summary>
        GetRssCountByUserID,

        /// <summary>
        /// Pinned to 118 while the previous member is 112, so 113 to 117 belong to no member; a
        /// request carrying one of those numbers maps to no named operation.
        /// </summary>
        GetGroupSystag = 118,

        /// <summary>
        /// 119, counting on from GetGroupSystag.
        /// </summary>
        SendIEPulgException,

        /// <summary>
        /// 120.
        /// </summary>
        GetResolverUrlprofix,
        /// <summary>
        /// 121.
        /// </summary>
        GetSystemTemplateByApplicationType,

        /// <summary>
        /// 122.
        /// </summary>
        GetGroupTemplate,

        /// <summary>
        /// 123.
        /// </summary>
        downTemplate,

        /// <summary>
        /// 124.
        /// </summary>
        getUserTemplate,

        /// <summary>
        /// 125.
        /// </summary>
        GetSystemTemplateByID,

        /// <summary>
        /// 126.
        /// </summary>
        GetGroupTemplateByID,

        /// <summary>
        /// 127.
        /// </summary>
        GetUserTemplateByID,

        /// <summary>
        /// 128.
        /// </summary>
        UpdateTempalte,
        /// <summary>
        /// 129.
        /// </summary>
        DelTemplate,

        /// <summary>
        /// 130.
        /// </summary>
        GetTemplateByID,

        /// <summary>
        /// 131, the last member; new operations appended after it take 132 onward without
        /// disturbing existing numbers.
        /// </summary>
        GetMemberByGroupIDAndUserID,

        /// <summary>
        /// 132, IE插件异常
        /// </summary>
        IEPulgCatchExcpeion
    }

    /// <summary>
    /// 协议版本
    /// </summary>
    public enum ProtocolVersion : byte
    {
        /// <summary>
        /// V1.0.0协议
        /// </summary>
        V1,

        /// <summary>
        /// 未知协议
        /// </summary>
        UnknownVersion=0xFF,
    }

    /// <summary>
    /// 返回提示类型
    /// </summary>
    public enum ReturnTipType
    {
        /// <summary>
        /// 没有提示
        /// </summary>
        NoTip,

        /// <summary>
        /// 提示
        /// </summary>
        Tip,

        /// <summary>
        /// 警告
        /// </summary>
        Warning
    }

    /// <summary>
    /// 数据业务服务端状态
    /// </summary>
    public enum ServerStatus
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 鉴权失败
        /// </summary>
        AuthenticateFailure,

        /// <summary>
        /// 请求无效
        /// </summary>
        InvalidRequest,

        /// <summary>
        /// 内部错误
        /// </summary>
        InternalError,

        /// <summary>
        /// 未知错误
        /// </summary>
        UnknownError
    }

    #endregion
}
