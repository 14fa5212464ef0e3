/*
 * Serializable header for a bibliography list view: a Guid, a display name, flags for being
 * current and for being a system entry, the column names and two integer lists. Each value sits
 * behind a plain get/set or public field, with no logic tying them together.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 文献表头
    /// </summary>
    [Serializable]
    public class BibliographyHead
    {

        private bool current = false;
        /// <summary>
        /// 是否为当前显示 
        /// </summary>
        public bool Current
        {
            get { return current; }
            set { current = value; }
        }

        private Guid _Guid;
        /// <summary>
        /// 标识ID
        /// </summary>
        public Guid Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }
        private string name = null;
        /// <summary>
        /// 中文名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Starts as an empty list, so callers can add names without a null check; assigning null
        /// through the setter ends that guarantee.
        /// </summary>
        private List<string> columnes = new List<string>();
        /// <summary>
        /// 列名
        /// </summary>
        public List<string> Columnes
        {
            get { return columnes; }
            set { columnes = value; }
        }

        /// <summary>
        /// Both integer lists are public fields that start empty, and nothing here keeps their
        /// lengths in step with Columnes.
        /// </summary>
        public List<int> columnKey = new List<int>();

        public List<int> columnValue = new List<int>();

        /// <summary>
        /// 是否系统类型
        /// </summary>
        private bool _System = false;
        public bool System
        {
            get { return _System; }
            set { _System = value; }
        }

        /// <summary>
        /// Leaves Guid as Guid.Empty; XmlSerializer needs a parameterless constructor to create
        /// instances.
        /// </summary>
        public BibliographyHead()
        { }
        public BibliographyHead(Guid Guid)
        {
            this.Guid = Guid;
        }
       
    }




}
