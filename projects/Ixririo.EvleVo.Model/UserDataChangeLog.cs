/*
 * Plain record, without mapping attributes, of one change to a user's data: version number, data
 * type, two data ids, extra text, operation kind and date.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 用户数据改变日志实体
    /// </summary>
    public class UserDataChangeLog
    {
        public Guid UserId { get; set; }
        public Int32 Version { get; set; }
        public DataType DataType { get; set; }
        public Guid DataId1 { get; set; }
        public Guid DataId2 { get; set; }
        public string AdditionalData { get; set; }
        public ChangeOperationType Operation { get; set; }
        public DateTime UpdateDate { get; set; }
    }
}
