/*
 * Data-access contract that reads Attachment records, either for one bibliography id or all at
 * once.
 */
using System.Collections.Generic;

using System;
using Ixririo.EvleVo.Model;
namespace EvleVo.KMS.Clients.IDataAccess
{
    public interface IAttachmentDAL
    {
        //根据参考文献的id 获取该文献下的全文集合
        List<Attachment> GetAttachmentsByBibliographyId(Guid bibliographyId);
        //获取所有的全文集合
        List<Attachment> GetAttachments();
    }
}
