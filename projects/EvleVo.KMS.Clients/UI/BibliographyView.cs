/*
 * Holds one bibliography record for display: an id, an optional publication year, the title, the
 * journal name and a status image. Each is a plain get/set property over a private field, with no
 * checks on set. Year is nullable, so a record without a known year keeps null rather than zero.
 */
using System;
using EvleVo;
namespace EvleVo.KMS.Clients.UI  
{
    public class BibliographyView
    {
        /// <summary>
        /// 书目编号
        /// </summary>
        private Guid bibliographyId;
        /// <summary>
        /// 出版年份
        /// </summary>
        private int? year;
        /// <summary>
        /// 文献名称
        /// </summary>
        private string title;
        /// <summary>
        /// 杂志名称
        /// </summary>
        private string media;

        /// <summary>
        /// Image shown as the record's state. The setter stores the caller's image reference
        /// without making a copy.
        /// </summary>
        private System.Drawing.Image stateFlag;

        public Guid BibliographyId
        {
            get { return bibliographyId; }
            set { bibliographyId = value; }
        }

        public int? Year
        {
            get { return year; }
            set { year = value; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Media
        {
            get { return media; }
            set { media = value; }
        }

        public System.Drawing.Image StateFlag
        {
            get { return stateFlag; }
            set { stateFlag = value; }
        }       
    }
}
