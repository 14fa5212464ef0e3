/*
 * Reads a journal record. Only Type is overridden, to Journal, so every field comes from the base
 * getters and their tags, with Media taken from the Journal line.
 */
using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote生成的期刊txt文档
    /// </summary>
    public class ImportEndNoteTxtBib_Journal : ImportEndNoteTxtBib
    {
        public ImportEndNoteTxtBib_Journal(string content)
            : base(content)
        {
            if (content != null)
            {
                this.content = content;
            }
        }

        private string content;

        /// <summary>
        /// 文献类型
        /// </summary>
        public override Ixririo.EvleVo.Model.BibliographyType Type
        {
            get { return Ixririo.EvleVo.Model.BibliographyType.Journal; }
        }
    }
}
