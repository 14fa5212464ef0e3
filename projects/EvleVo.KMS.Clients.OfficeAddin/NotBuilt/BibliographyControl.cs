/*
 * Declares an internal callback delegate that takes one Guid and returns nothing.
 */
using System;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    internal delegate void IndexToRefList(Guid guid_BibId);
}
