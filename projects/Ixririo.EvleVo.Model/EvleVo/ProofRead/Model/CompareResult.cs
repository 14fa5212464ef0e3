using EvleVo.Proofread.Server.Common.Model;
namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 比较结果
    /// </summary>
    public class CompareResult
    {
        #region property
        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 操作方式
        /// </summary>
        public OperationMode OperationModel { get; set; }

        /// <summary>
        /// 原文/追加对象
        /// </summary>
        public string OriginalOrAppend { get; set; }

        /// <summary>
        /// 原文结尾
        /// </summary>
        public string EndOriginalContent { get; set; } 
        #endregion
    }
}
