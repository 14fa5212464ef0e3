/*
 * Records for one Guid whether it is loaded, plus an integer Hold value.
 */
using System;

namespace EvleVo.ProofRead.Model
{
    public class LoadInformation
    {
        #region property
        public Guid Id { get; set; }

        public bool IsLoad { get; set; }

        public int Hold { get; set; }
        #endregion
    }
}
