namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 专有名词
    /// </summary>
    public class ProperNoun
    {
        /// <summary>
        /// 专有名词ID
        /// </summary>
        public int ProperNounId
        {
            get;
            set;
        }

        /// <summary>
        /// 是否确认过
        /// </summary>
        public bool IsConfirmation
        {
            get;
            set;
        }

        /// <summary>
        /// 专有名词名称
        /// </summary>
        public string ProperNounName
        {
            get;
            set;
        }

        /// <summary>
        /// 是否确认过-弹出框显示用
        /// </summary>
        public string IsConfirmationShow
        {
            // This display string is set separately and is not derived from IsConfirmation, so
            // keep the two in step when changing either.
            get;
            set;
        }
    }
}
