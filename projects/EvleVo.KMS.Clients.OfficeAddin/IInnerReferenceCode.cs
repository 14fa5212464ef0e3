/*
 * Declares the code-style inner reference builder: the same three inputs plus an optional
 * Guid-to-string dictionary that defaults to null.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public interface IInnerReferenceCode
    {
        void CreateInnerReferenceCode(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null);
    }
}
