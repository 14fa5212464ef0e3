namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// A single configuration key/value pair. Both parts are plain strings, so typed settings must
    /// be parsed by the caller.
    /// </summary>
    public class UserConfigures
    {
        /// <summary>
        /// 配置Key
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 配置值
        /// </summary>
        public string Value { get; set; }
    }

    
}
