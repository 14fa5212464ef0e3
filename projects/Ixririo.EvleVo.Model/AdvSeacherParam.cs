/*
 * Holds the four free-text criteria of an advanced journal search. Every property is virtual, so a
 * subclass can override how each one is read or set.
 */
using Ixririo.EvleVo.Model.Attributes;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 期刊高级检索参数
    /// </summary>
    public class AdvSeacherParam
    {
        public virtual string Title { get; set; }

        public virtual string Auther { get; set; }

        public virtual string Souces { get; set; }

        public virtual string AuthorAffiliation { get; set; }
    }
}
