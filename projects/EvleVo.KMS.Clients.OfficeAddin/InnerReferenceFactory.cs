/*
 * Four implementations of IInnerReferenceFactory, each handing out a matching pair of a code-style
 * and an author-year citation object. The four cases are footnote or endnote, each in a plain or a
 * Wps-prefixed variant. A caller chooses one factory and takes both objects from it.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Footnote case: both methods return a new InnerNoteFoot instance on every call.
    /// </summary>
    public class InnerReferenceFootNoteFactory : IInnerReferenceFactory
    {
        #region IInnerReferenceFactory 成员

        public IInnerReferenceCode GetInnerReferenceCodeInstance()
        {
            return new InnerNoteFootRerenceCode();
        }

        public IInnerReferenceAuthorYear GetInnerReferenceAuthorYearInstance()
        {
            return new InnerNoteFootReferenceAuthorYear();
        }

        #endregion
    }

    /// <summary>
    /// Endnote case: returns the plain InnerReference classes.
    /// </summary>
    public class InnerReferenceEndNoteFactory : IInnerReferenceFactory
    {
        #region IInnerReferenceFactory 成员

        public IInnerReferenceCode GetInnerReferenceCodeInstance()
        {
            return new InnerReferenceCode();
        }

        public IInnerReferenceAuthorYear GetInnerReferenceAuthorYearInstance()
        {
            return new InnerReferenceAuthorYear();
        }

        #endregion
    }

    /// <summary>
    /// Wps-prefixed footnote case.
    /// </summary>
    public class WpsInnerReferenceFootNoteFactory : IInnerReferenceFactory
    {
        #region IInnerReferenceFactory 成员

        public IInnerReferenceCode GetInnerReferenceCodeInstance()
        {
            return new WpsInnerNoteFootRerenceCode();
        }

        public IInnerReferenceAuthorYear GetInnerReferenceAuthorYearInstance()
        {
            return new WpsInnerNoteFootReferenceAuthorYear();
        }

        #endregion
    }

    public class WpsInnerReferenceEndNoteFactory : IInnerReferenceFactory
    {

        #region IInnerReferenceFactory 成员

        public IInnerReferenceCode GetInnerReferenceCodeInstance()
        {
            return new WpsInnerReferenceCode();
        }

        public IInnerReferenceAuthorYear GetInnerReferenceAuthorYearInstance()
        {
            return new WpsInnerReferenceAuthorYear();
        }

        #endregion
    }
}
