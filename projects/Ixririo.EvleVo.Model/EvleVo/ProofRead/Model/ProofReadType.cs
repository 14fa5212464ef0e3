namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 校对类型
    /// </summary>
    public enum ProofReadType
    {
        None = 0
    }

    /// <summary>
    /// 引文文件夹类型
    /// </summary>
    public enum QuotationFolderType
    {
        None = 0
    }
}
