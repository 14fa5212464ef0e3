/*
 * One configuration entry, made of a string key and a string value.
 */
namespace EvleVo.KMS.Clients.Model
{
    public class SystemConfigures
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
