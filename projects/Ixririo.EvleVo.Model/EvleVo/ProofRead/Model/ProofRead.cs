using System;
using ProofReadState = EvleVo.KMS.Clients.Model.ProofReadState;
using Ixririo.EvleVo.Model;
using System.Drawing;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// FileName includes the file name and FilePath does not. ReferencesSetLocationStart and
    /// ReferencesSetLocationEnd bound the reference section by index. EmployDate is text in the
    /// yyyy-MM-dd pattern, so string order matches date order. Accuracy and ValidationRates are
    /// strings and must be parsed before any arithmetic. DateTime members that are never set stay
    /// at DateTime.MinValue. Binary serialization writes every member, including the Icon.
    /// </summary>
    [Serializable]
    public class ProofRead
    {
        /// <summary>
        /// 校对ID
        /// </summary>
        public Guid ProofReadId { get; set; }

        /// <summary>
        /// 文件地址带文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 是否是EvleVo写入的
        /// </summary>
        public bool WritenByEvleVo { get; set; }

        /// <summary>
        /// 排版编号
        /// </summary>
        public int JobNumber { get; set; }

        /// <summary>
        /// 源文档MD5
        /// </summary>
        public string DocumentMD5 { get; set; }

        /// <summary>
        /// 源文档SHA1
        /// </summary>
        public string DocumentSHA1 { get; set; }

        /// <summary>
        /// 参考文献开始索引
        /// </summary>
        public int ReferencesSetLocationStart { get; set; }

        /// <summary>
        /// 参考文献结束索引
        /// </summary>
        public int ReferencesSetLocationEnd { get; set; }

        /// <summary>
        /// 提交时间
        /// </summary>
        public DateTime SubmitDate { get; set; }
        /// <summary>
        /// 完成时间
        /// </summary>
        public DateTime FinishDate { get; set; }

        /// <summary>
        /// 校对完成格式为yyyy-MM-dd
        /// </summary>
        public string EmployDate { get; set; }

        /// <summary>
        /// 校对状态
        /// </summary>
        public ReadState ReadState { get; set; }

        /// <summary>
        /// 校对步骤
        /// </summary>
        public ProofReadState ProofReadState { get; set; }

        /// <summary>
        /// 文件地址不带文件名
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 校对日期
        /// </summary>
        public DateTime ReadDate { get; set; }

        /// <summary>
        /// 论文题目
        /// </summary>
        public string PaperTitle { get; set; }

        /// <summary>
        /// 校对类型
        /// </summary>
        public ProofReadType Type { get; set; }

        /// <summary>
        /// 是否校对成功
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 是否批量校对
        /// </summary>
        public bool IsBatch { get; set; }

        /// <summary>
        /// 文献用户使用风格, 存储文件夹ID
        /// </summary>
        public string QuotationStyle { get; set; }

        /// <summary>
        /// 准确率
        /// </summary>
        public string Accuracy { get; set; }

        /// <summary>
        /// 校对率
        /// </summary>
        public string ValidationRates { get; set; }

        /// <summary>
        /// 预留字段
        /// </summary>
        public int HoldField { get; set; }
        
        /// <summary>
        /// 校对成功时的图标
        /// </summary>
        public Icon IconStyle { get; set; }
    }
}
