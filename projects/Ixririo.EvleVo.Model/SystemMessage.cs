using System;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 管理员推送的系统消息。
    /// </summary>
    public class SystemMessage
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public long Version
        {
            get;
            set;
        }

        /// <summary>
        /// The kind of message, which decides how the client reads RelateData.
        /// </summary>
        public MessageType MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// 接收消息的用户。
        /// </summary>
        public Guid Owner { get; set; }

        /// <summary>
        /// The user who pushed the message. Owner is the one who receives it.
        /// </summary>
        public Guid Sender { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string MessageContent
        {
            get;
            set;
        }
        /// <summary>
        /// json 用于存储相关的数据 客户端使用
        /// </summary>
        public string RelateData
        {
            get;
            set;
        }

        /// <summary>
        /// 阅读状态
        /// </summary>
        public ReadState ReadState
        {
            get;
            set;
        }

        
        /// <summary>
        /// Key of the message record. Version is a separate, ordering value.
        /// </summary>
        public Guid SystemMessageID
        {
            get;
            set;
        }
    }
}
