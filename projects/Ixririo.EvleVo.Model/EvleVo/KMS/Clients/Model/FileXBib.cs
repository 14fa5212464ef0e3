/*
 * Links a stored file to a bibliography record, with the local path of the file, a creation time
 * and two extension values whose use is not stated here.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    public class FileXBib
    {
        public Guid Id { get; set; }

        /// <summary>
        /// File Id
        /// </summary>
        public Guid FileId { get; set; }
        /// <summary>
        /// Bibliography Id
        /// </summary>
        public Guid BibliographyId { get; set; }

        
        /// <summary>
        /// 本地路径
        /// </summary>
        public string LocalPath { get; set; }

        public DateTime DateCreated { get; set; }

        public int ExtInt { get; set; }

        public string ExtString { get; set; }
    }
}
