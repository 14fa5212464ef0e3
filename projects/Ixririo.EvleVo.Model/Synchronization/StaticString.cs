/*
 * Three string constants whose values match their own names.
 */
namespace Ixririo.EvleVo.Model.Synchronization
{

    public class StaticString
    {
        public const string OPTYPE = "OPTYPE";
        public const string PROVER = "PROVER";
        public const string RECODE = "RECODE";
    }
}
