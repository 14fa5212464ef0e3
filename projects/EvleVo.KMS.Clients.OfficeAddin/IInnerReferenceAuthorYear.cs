/*
 * Declares one operation that builds an author-year inner reference from field data, a
 * bibliography list and a journal style.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public interface IInnerReferenceAuthorYear
    {
        void CreateInnerReferenceAuthorYear(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle);
    }
}
