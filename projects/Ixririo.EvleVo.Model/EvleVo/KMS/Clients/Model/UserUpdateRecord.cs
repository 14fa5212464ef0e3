using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 用户修改记录
    /// </summary>
    [Serializable]
    public class UserUpdateRecord
    {
        #region 成员

        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get;
            set;
        }

        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName
        {
            get;
            set;
        }

        /// <summary>
        /// 记录Id
        /// </summary>
        public Guid RecordId
        {
            // RecordId is the local record; RecordId2 keeps the previous id and NFRecordId the one
            // the server returns.
            get;
            set;
        }
        /// <summary>
        ///原来Id
        /// </summary>
        public Guid RecordId2
        {
            get;
            set;
        }


        /// <summary>
        /// 服务器回传的Id
        /// </summary>
        public Guid NFRecordId
        {
            get;
            set;
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public string OperationType
        {
            get;
            set;
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperationTime
        {
            get;
            set;
        }

        /// <summary>
        /// 是否作废。1表示已处理，0表示未处理
        /// </summary>
        public bool IsReceived
        {
            // Per its comment, true means handled and false not yet handled.
            get;
            set;
        }

        /// <summary>
        /// 内容类型
        /// </summary>
        public string FieldType
        {
            get;
            set;
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get;
            set;
        }

        #endregion
    }
}
