/*
 * Pairs a job number with a bibliography Guid, using lowercase property names.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    public class NotFoundTask
    {
        public int jobNumber { get; set; }
        public Guid bibliographyID { get; set; }
    }
}
