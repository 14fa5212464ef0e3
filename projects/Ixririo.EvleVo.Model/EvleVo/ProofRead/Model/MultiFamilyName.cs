/*
 * Holds a surname, its spelling and a Length value that nothing here computes from the name.
 */
namespace EvleVo.ProofRead.Model
{
    public class MultiFamilyName
    {
        #region property
        public int Length { get; set; }

        public string FamilyName { get; set; }

        public string FamilyNameSpell { get; set; }
        #endregion
    }
}
