/*
 * Holds a family name, its spelling and a length value.
 */
namespace EvleVo.KMS.Clients.Model
{
    public class MultiFamilyName
    {
        public int Length { get; set; }

        public string FamilyName { get; set; }

        public string FamilyNameSpell { get; set; }
    }
}
