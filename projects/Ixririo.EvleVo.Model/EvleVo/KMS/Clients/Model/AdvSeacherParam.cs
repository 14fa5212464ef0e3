/*
 * Holds the four text criteria of an advanced search and copies them, field by field, into the
 * model-layer type of the same name, so that client-side criteria can be handed to that layer.
 */
namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    ///高级检索参数
    /// </summary>
    public class AdvSeacherParam
    {
        /// <summary>
        ///标题检索内容
        /// </summary>
        public virtual string Title { get; set; }
        /// <summary>
        ///作者检索内容
        /// </summary>
        public virtual string Auther { get; set; }
        /// <summary>
        ///来源检索内容
        /// </summary>
        public virtual string Souces { get; set; }
        /// <summary>
        ///	作者单位	
        /// </summary>
        public virtual string AuthorAffiliation { get; set; }


        /// <summary>
        /// Reads only from the adv argument, never from this instance; a null adv throws
        /// NullReferenceException at the first copy.
        /// </summary>
        public global::Ixririo.EvleVo.Model.AdvSeacherParam ConvertToIxririoParam(AdvSeacherParam adv)
        {
            global::Ixririo.EvleVo.Model.AdvSeacherParam param = new Ixririo.EvleVo.Model.AdvSeacherParam();
            param.Auther = adv.Auther;
            param.Title = adv.Title;
            param.Souces = adv.Souces;
            param.AuthorAffiliation = adv.AuthorAffiliation;
            return param;
        }
    }

}
