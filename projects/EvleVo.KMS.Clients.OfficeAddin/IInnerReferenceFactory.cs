/*
 * Supplies the code-style and author-year inner reference builders without exposing their concrete
 * classes.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    public interface IInnerReferenceFactory
    {
        IInnerReferenceCode GetInnerReferenceCodeInstance();

        IInnerReferenceAuthorYear GetInnerReferenceAuthorYearInstance();
    }
}
