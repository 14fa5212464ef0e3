/*
 * Stores one distinct exception (its stack, type and message, plus the client, operating system
 * and Word versions where it occurred) together with the processing state a person sets on it. It
 * is a data-only mapped class: each property is an auto-property whose Column attribute names its
 * column in the ExceptionGroupRecord table. No method here groups records or removes duplicates.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 记录异常的不重复的记录，作用是如果发生相同异常则进行消除重复的数据
    /// </summary>
    [Serializable]
    [Table("ExceptionGroupRecord")]
    public class ExceptionGroupRecord
    {
        #region ----------属性----------

        /// <summary>
        /// 异常记录Id
        /// </summary>
        [Column("ExceptionGroupID", DbType.Int32, true)]
        public int ExceptionGroupID
        {
            // ExceptionGroupID is an int rather than a Guid, and it is the property that passes
            // true as the third Column argument.
            get;
            set;
        }

        /// <summary>
        /// 异常堆栈
        /// </summary>
        [Column("Stack", DbType.String)]
        public string Stack
        {
            get;
            set;
        }

        /// <summary>
        /// 异常类型
        /// </summary>
        [Column("ExceptionType", DbType.String)]
        public string ExceptionType
        {
            get;
            set;
        }

        /// <summary>
        /// 异常消息
        /// </summary>
        [Column("ExceptionMessage", DbType.String)]
        public string ExceptionMessage
        {
            get;
            set;
        }

        /// <summary>
        /// 客户端版本号
        /// </summary>
        [Column("ClientVersion", DbType.String)]
        public string ClientVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 操作系统字符串
        /// </summary>
        [Column("OperationSystemVersion", DbType.String)]
        public string OperationSystemVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 用户使用的Microsoft Word版本
        /// </summary>
        [Column("WordVersion", DbType.String)]
        public string WordVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 对此错误记录进行处理的人员Id
        /// </summary>
        [Column("ProcessorID", DbType.Guid)]
        public Guid? ProcessorID
        {
            // Being nullable, ProcessorID can hold no processor at all rather than Guid.Empty.
            get;
            set;
        }

        /// <summary>
        /// 处理日期
        /// </summary>
        [Column("ProcessDate", DbType.DateTime)]
        public DateTime? ProcessDate
        {
            // As with ProcessorID, null means no date has been set. The two are set independently,
            // and nothing here links them.
            get;
            set;
        }

        //尚未处理：Pending;已经解决：Resolved;无需解决：Igore;暂时搁置：Delay;反复出现的相同错误：Repeat;非致命错误（用户可继续操作）：UnfatalError
        /// <summary>
        /// 错误处理状态（待处理（待重现）（默认）：尚未处理：Pending;处理完毕：已经解决：Resolved;
        /// 已经处理重现：Reproduced;无需处理：无需解决：Ignore;稍候处理：暂时搁置：Delay;已解决并进行了处理，反复出现的相同错误：Repeat，当重现时可继续应用的错误：UnfatalError）
        /// </summary>
        [Column("ProcessState", DbType.String)]
        public string ProcessState
        {
            // ProcessState is a free string and the names listed above are not enforced, so any
            // comparison against them must match the stored spelling exactly.
            get;
            set;
        }

        /// <summary>
        ///备注（当状态值为无需解决、处理完毕、暂时搁置、重复出现、非致命错误（用户可继续操作）时，需要指明原因及简单的文字说明）
        /// </summary>
        [Column("ProcessResult", DbType.String)]
        public string ProcessResult
        {
            // Nothing here requires ProcessResult for the states listed above; that rule is left
            // to the code that sets the state.
            get;
            set;
        }
#endregion
    }
}
