/*
 * Carries one RSS feed's descriptive, audit and usage data in plain fields, each exposed through a
 * get/set property with no validation. The class has no storage attributes or serialization
 * markers. Properties documented as extensions hold display or aggregate values, such as a tooltip
 * text and a subscriber count, alongside the feed's own data.
 */
using System;
using System.Drawing;

namespace Ixririo.EvleVo.Model
{
     public class RssInfo
    {
        private int _rssid;
        private string _rssname;
        private string _rssurl;
        private int _updatecycle;
        /// <summary>
        /// Free text with no check against any list, and not linked in code to the RssType value
        /// held in _rss_Type.
        /// </summary>
        private string _type;
        private string _informationame;
        private string _rssintroduction;
        private DateTime _createdate;
        private DateTime _lastupdatedate;
        private int _subscriptionnum;
        /// <summary>
        /// The approval state as a bare int. This class does not define what each number means.
        /// </summary>
        private int _approvalstatus;
        private Guid _userid;
        /// <summary>
        /// Stays Guid.Empty until AuditUserId is set, just as _auditdate stays DateTime.MinValue
        /// until AuditDate is set.
        /// </summary>
        private Guid  _audituserid;
        private DateTime _auditdate;
        private RssType _rss_Type;
        private string _ToolTip;
        private int _rssCategory;
        private int _recommendNum;
        /// <summary>
        /// An int rather than a bool, so callers test it against numbers.
        /// </summary>
        private int _isInstallation;//是否已安装
        private int _rssUserCount;
        /// <summary>
        /// Leaves every field at its default: null strings, zero counts, Guid.Empty ids and
        /// DateTime.MinValue dates.
        /// </summary>
        public RssInfo()
        { 
        }
        /// <summary>
        /// 扩展：订阅该rss的用户数
        /// </summary>
        public int RssUserCount
        {
            get { return _rssUserCount; }
            set { _rssUserCount = value; }
        }
        /// <summary>
        /// 扩展：ToolTip内容
        /// </summary>
        public string ToolTip
        {
            get { return _ToolTip; }
            set { _ToolTip = value; }
        }
        /// <summary>
        /// 扩展：RSS枚举
        /// </summary>
        public RssType Rss_Type
        {
            get { return _rss_Type; }
            set { _rss_Type = value; }
        }
        /// <summary>
        /// rssid
        /// </summary>
        public int RssId
        {
            // The feed's integer id, unlike the Guid ids held for the creator and the auditor.
            get { return _rssid; }
            set { _rssid = value; }
        }


        /// <summary>
        /// RSS名字
        /// </summary>
        public string RssName
        {
            get { return _rssname; }
            set { _rssname = value; }
        }

        /// <summary>
        /// RSS地址
        /// </summary>
        public string RssUrl
        {
            get { return _rssurl; }
            set { _rssurl = value; }
        }

        /// <summary>
        /// 更新周期
        /// </summary>
        public int UpdateCycle
        {
            // A bare int whose unit this class does not state.
            get { return _updatecycle; }
            set { _updatecycle = value; }
        }

        /// <summary>
        /// 类型(Image/File/Html)
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// 域名
        /// </summary>
        public string InformatioName
        {
            get { return _informationame; }
            set { _informationame = value; }
        }

        /// <summary>
        /// 简介
        /// </summary>
        public string RssIntroduction
        {
            get { return _rssintroduction; }
            set { _rssintroduction = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime LastUpdateDate
        {
            get { return _lastupdatedate; }
            set { _lastupdatedate = value; }
        }

        /// <summary>
        /// 订阅量
        /// </summary>
        public int SubscriptionNum
        {
            // SubscriptionNum and RssUserCount are separate fields, and nothing here keeps them in
            // step.
            get { return _subscriptionnum; }
            set { _subscriptionnum = value; }
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        public int ApprovalStatus
        {
            get { return _approvalstatus; }
            set { _approvalstatus = value; }
        }        

        /// <summary>
        /// 创建者
        /// </summary>
        public Guid UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }        

        /// <summary>
        /// 审核者
        /// </summary>
        public Guid AuditUserId
        {
            get { return _audituserid; }
            set { _audituserid = value; }
        }             

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime AuditDate
        {
            get { return _auditdate; }
            set { _auditdate = value; }
        }

        /// <summary>
        /// 订阅分类
        /// </summary>
        public int RssCategory
        {
            get { return _rssCategory; }
            set { _rssCategory = value; }
        }

        /// <summary>
        /// 推荐总积分
        /// </summary>
        public int RecommendNum
        {
            // A plain int total with no bounds or overflow checks.
            get { return _recommendNum; }
            set { _recommendNum = value; }
        }

        /// <summary>
        /// 是否已安装
        /// </summary>
        public int IsInstallation
        {
            get { return _isInstallation; }
            set { _isInstallation = value; }
        }   

    }
}
