/*
 * Pairs an integer job number with an analysed metadata string.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
    public class MetadataAnalysisResult
    {
        public int JobNumber { get; set; }
        public string AnalysizedMedadata { get; set; }
    }
}
