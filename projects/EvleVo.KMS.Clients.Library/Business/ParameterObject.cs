/*
 * Pairs a bibliography with an integer job number so that both can be passed around as one object.
 */
using EvleVo.KMS.Clients.Model;
namespace EvleVo.KMS.Clients.Business
{
    public class ParameterObject
    {
        /// <summary> 传入的参数文献 </summary>
        public Bibliography ParameterBibliography { get; set; }
        /// <summary>  进程号 </summary>
        public int JobNumber { get; set; }
        /// <summary>
        /// Stores both arguments as given, with no null or range checks.
        /// </summary>
        public ParameterObject(Bibliography bib, int jobNumber)
        {
            ParameterBibliography = bib;
            JobNumber = jobNumber;
        }
    }
}
