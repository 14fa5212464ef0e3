/*
 * Holds one bibliography header definition for serialization: its Guid, a name, flags for being
 * the current or a system header, the list of visible column names, and two integer lists that
 * this class never relates to that column list or to each other.
 */
using System;
using System.Collections.Generic;

namespace EvleVo.ProofRead.Model
{
    [Serializable()]
    public class BibliographyHead
    {
        /// <summary>
        /// Leaves Guid as Guid.Empty and both flags false until the caller sets them.
        /// </summary>
        public BibliographyHead() { }

        /// <summary>
        /// Sets only the Guid; Name stays null and every list starts empty.
        /// </summary>
        public BibliographyHead(Guid Guid)
        {
            this.Guid = Guid;
        }

        bool current;

        /// <summary>
        /// 是否当前表头
        /// </summary>
        public bool Current
        {
            get { return current; }
            set { current = value; }
        }

        Guid _Guid;

        /// <summary>
        /// 表头Id
        /// </summary>
        public Guid Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        string name;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 选中可见字段
        /// </summary>
        public List<string> Columnes
        {
            get { return columnes; }
            set { columnes = value; }
        }


        /// <summary>
        /// Starts as an empty list, so Columnes is non-null unless a caller assigns null through
        /// the setter.
        /// </summary>
        List<string> columnes = new List<string>();

        public List<int> columnKey = new List<int>();

        public List<int> columnValue = new List<int>();


        /// <summary>
        /// Inside this class the property name System hides the System namespace, so any System.xxx
        /// reference written here binds to this bool; use global::System instead.
        /// </summary>
        bool _System;

        /// <summary>
        /// 是否系统表头
        /// </summary>
        public bool System
        {
            get { return _System; }
            set { _System = value; }
        }
    }
}
