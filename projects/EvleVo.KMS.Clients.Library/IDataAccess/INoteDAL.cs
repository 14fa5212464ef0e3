/*
 * Data-access contract for notes: an int result per bibliography id, and a list of all Note
 * records.
 */
using System.Collections.Generic;

using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.IDataAccess
{
    public interface INoteDAL
    {
        int GetNoteNumCountByBibliographyId(Guid bibliographyId);
        List<Note> GetNotesAll();
    }
}
