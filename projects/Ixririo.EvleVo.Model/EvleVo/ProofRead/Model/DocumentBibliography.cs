/*
 * Carries one link between a document and one of its bibliography entries, with the raw and edited
 * citation text, annotation strings and a display colour. All members are plain fields behind
 * get/set properties with no validation, so strings may be null and the Guids stay Guid.Empty
 * until assigned.
 */
using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 文献下的参考文献关系表
    /// </summary>
    public class DocumentBibliography
    {
        //文献ID
        private Guid _ProofReadID;
        //参考文献ID
        private Guid _BibliographyID;
        //原始参考文献信息
        private string _RawBibliography;
        //处理过的原始参考文献信息
        private string _ModifyBibliography;
        //全注释信息
        private string _CompleteAnnotationInfo;
        //标准引用信息
        private string _StandardAnnotationInfo;
        //显示颜色
        private int _DisplayColor;
        //"作者1; 作者2; ..."
        private string _RawAuthors;
        //主键
        private int _ID;

        /// <summary>
        /// 文献ID
        /// </summary>
        public Guid ProofReadId
        {
            get { return _ProofReadID; }
            set { _ProofReadID = value; }
        }

        /// <summary>
        /// 参考文献ID
        /// </summary>
        public Guid BibliographyID
        {
            get { return _BibliographyID; }
            set { _BibliographyID = value; }
        }

        /// <summary>
        /// 原始参考文献信息
        /// </summary>
        public string RawBibliography
        {
            get { return _RawBibliography; }
            set { _RawBibliography = value; }
        }

        /// <summary>
        /// 处理过的原始参考文献信息
        /// </summary>
        public string ModifyBibliography
        {
            // ModifyBibliography is stored independently of RawBibliography, and setting one never
            // updates the other.
            get { return _ModifyBibliography; }
            set { _ModifyBibliography = value; }
        }

        /// <summary>
        /// 全注释信息
        /// </summary>
        public string CompleteAnnotationInfo
        {
            get { return _CompleteAnnotationInfo; }
            set { _CompleteAnnotationInfo = value; }
        }

        /// <summary>
        /// 标准引用信息
        /// </summary>
        public string StandardAnnotationInfo
        {
            get { return _StandardAnnotationInfo; }
            set { _StandardAnnotationInfo = value; }
        }

        /// <summary>
        /// 显示颜色
        /// </summary>
        public int DisplayColor
        {
            // DisplayColor is a bare int; nothing here limits its range or maps it to a colour.
            get { return _DisplayColor; }
            set { _DisplayColor = value; }
        }

        /// <summary>
        /// The class stores the author string exactly as given and neither splits nor checks its
        /// semicolon-separated form, so any parsing is left to callers.
        /// </summary>
        public string RawAuthors
        {
            get { return _RawAuthors; }
            set { _RawAuthors = value; }
        }

        /// <summary>
        /// ID is an int kept apart from the two Guid ids above, and the class does not tie them
        /// together.
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
    }
}
