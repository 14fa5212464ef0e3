namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 爬行状态枚举
    /// </summary>
    public enum EnumSearcherStatus
    {
        /// <summary>
        /// None=0. Done reuses 200 and the stop states reuse 3..5, in line with
        /// EnumSearcherErrorCode.
        /// </summary>
        None,
        /// <summary>
        /// 爬行中
        /// </summary>
        Processing = 1,
        /// <summary>
        /// 成功
        /// </summary>
        Done = 200,
        /// <summary>
        /// 下载已查总记录，未下载情况下，Web异常中断
        /// </summary>
        ErrorStop = 003,
        /// <summary>
        /// 用户因超时自动停止爬行
        /// </summary>
        UserStop = 004,
        /// <summary>
        /// （正在下载+已下载的%)总数据已抓取后台填充过程
        /// </summary>
        BackgroundFillBibligraphy = 005
    }
}
