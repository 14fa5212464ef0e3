/*
 * Plain holder of a bibliography type, id, title and language, along with parameter strings,
 * authors and a search type; it has no logic.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    public class UpdateTask
    {
        public BibliographyType Type { get; set; }
        public Guid BibliographyId { get; set; }
        public string BibliographyTitle { get; set; }
        public string Language { get; set; }
        public string[] Params { get; set; }
        public Author[] Authors { get; set; }
        public SearchType SearchType { get; set; }
    }
}
