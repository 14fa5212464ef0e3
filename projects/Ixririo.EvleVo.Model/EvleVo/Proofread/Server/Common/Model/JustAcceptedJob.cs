/*
 * Holds only the integer number of a just-accepted proofreading job.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 即将被考察的校验任务
    /// </summary>
    public class JustAcceptedJob
    {
        public int JobNumber { get; set; }
    }
}
