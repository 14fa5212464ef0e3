/*
 * Holds one proper noun with an integer id, a confirmation flag, and that flag as a string for
 * display.
 */
namespace EvleVo.KMS.Clients.Model
{
    public class ProperNoun
    {
        public int ProperNounId { get; set; }
        public bool IsConfirmation { get; set; }
        /// <summary>
        ///   专有名词内容
        /// </summary>
        public string ProperNounName { get; set; }
        /// <summary>
        /// 显示用 专有名词内容是否需要确认
        /// </summary>
        public string IsConfirmationShow { get; set; }
    }
}
