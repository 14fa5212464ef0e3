/*
 * Plain property bag that links an integer job number to a bibliography Guid, along with that
 * entry's title, type, language and metadata strings.
 */
using System;
namespace EvleVo.Proofread.Server.Common.Model
{
    public class JobNumberXBibID
    {
        public int JobNumber { get; set; }
        public Guid BibliographyID { get; set; }
        public string Title { get; set; }
        public string AdditionalParemater { get; set; }
        public string Type { get; set; }
        public string Language { get; set; }
        public string MeteaData { get; set; }
    }
}
