/*
 * Data-access contract that updates a Bibliography, returns an int result, and returns a
 * Guid-to-Guid dictionary.
 */
using EvleVo.KMS.Clients.Model;
using System.Collections.Generic;
using System;

namespace EvleVo.KMS.Clients.IDataAccess
{
    public interface IBibliographyDAL
    {
       void UpdateBibliography(Bibliography item);

       int SelectBibliographyFullFile();

       Dictionary<Guid, Guid> GetNotFullFileDownload();
    }
}
