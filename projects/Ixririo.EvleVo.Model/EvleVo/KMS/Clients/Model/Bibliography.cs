/*
 * Extends the model-layer bibliography record with client-side data: an earlier identifier, a
 * local full-text file path, attachment flags, a readiness state, a sample marker, the sharer and
 * an int of search-condition bits. FieldInfo attributes tag LocalFulltext and ShareCreator once
 * per listed bibliography type with a label, required flag, layout and order. Column attributes
 * map IsSample, ShareCreator and Reserve to named columns with their DbTypes. Clone makes a deep
 * copy by writing the object to memory with BinaryFormatter and reading it back.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml.Serialization;

using System.Data.SqlClient;
using System.Data;

using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;
namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Clone depends on Serializable: BinaryFormatter throws SerializationException when this type,
    /// or any type reachable from it, lacks the attribute. XmlRoot sets the namespace expected when
    /// this type is the root element.
    /// </summary>
    [Serializable()]
    [XmlRoot(Namespace = "http://services.example/Type/Clienthttp://services.example/Type/ClientOnlineDatabase")]
    public class Bibliography : Ixririo.EvleVo.Model.Bibliography, ICloneable
    {
        /// <summary>
        /// Leaves BibliographyOldId at Guid.Empty and every other member declared here at its
        /// default.
        /// </summary>
        public Bibliography() : base() { }
        /// <summary>
        /// The base parameterless constructor runs implicitly first; the body then sets only the
        /// identifier.
        /// </summary>
        public Bibliography(Guid bibliographyId) { base.BibliographyId = bibliographyId; }
        /// <summary>
        /// Copies from an existing bibliography through the base constructor that takes one; the
        /// body afterwards sets only the identifier.
        /// </summary>
        public Bibliography(Guid bibliographyId, Bibliography bibliography)
            : base(bibliography)
        {
            // Runs after the base copy, so the given id replaces any id taken from the source; for
            // example, a copy built with a new Guid keeps that new Guid.
            base.BibliographyId = bibliographyId;
        }
        #region Private Fields

        /// <summary>
        /// Starts as Guid.Empty, so a record without an earlier identifier reports Guid.Empty
        /// rather than a default-constructed random value.
        /// </summary>
        private Guid _bibliographyOldId=Guid.Empty;

        /// <summary>
        /// 旧的文献Guid
        /// </summary>
        public Guid BibliographyOldId
        {
            get { return _bibliographyOldId; }
            set { _bibliographyOldId = value; }
        }
        #endregion
        
        /// <summary>
        /// Null until assigned. The attributes on LocalFulltext repeat one FieldInfo entry per
        /// bibliography type, each with IsRequired true and order 56, and the Patent entry is
        /// written with fully qualified names.
        /// </summary>
        string _localFulltext;

        /// <summary>
        ///本地全文
        /// </summary>
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.GBT_7714_2005, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.ConferencePaper, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Academic, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.PatentGuobie, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.IEEE, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Report, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.BookSection, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.BoardOfStandards, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.China, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Law, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Journal, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.JournalJM, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.JournalJMCN, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.JournalJMKJ, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Default, "本地全文文件", IsRequired = true, Layout = Layout.Default, Order = 56)]
        [Control(true, false, Ixririo.EvleVo.Model.ControlTypeEnum.Text, Int32.MaxValue)]
        [Ixririo.EvleVo.Model.FieldInfo(BibliographyType.Patent, "本地全文文件", IsRequired = true, Layout = Ixririo.EvleVo.Model.Layout.Default, Order = 56)]
        public string LocalFulltext
        {
            get
            {
                return _localFulltext;
            }
            set
            {
                _localFulltext = value;
            }
        }

        /// <summary>
        ///附件标记
        /// </summary>
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Default, "附件标记", IsRequired = true, Layout = Layout.Attachment, Order = 95)]
        [Control(false, false, Ixririo.EvleVo.Model.ControlTypeEnum.Text, Int32.MaxValue)]
        public BibliographyStatusFlag StatusFlags { get; set; }

        /// <summary>
        /// 文献准备状态标识：0准备中、1准备完成
        /// </summary>
        public BibliographyReadyState ReadyState { get; set; }

        /// <summary>
        /// 样例数据
        /// </summary>
        [Column("IsSample", DbType.Boolean)]
        public bool IsSample { get; set; }

        /// <summary>
        /// 共享创建者
        /// </summary>
        [Column("ShareCreator", DbType.String)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Default, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.GBT_7714_2005, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.PatentGuobie, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Academic, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.JournalJM, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.JournalJMCN, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.ConferencePaper, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Report, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.BoardOfStandards, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.BookSection, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.China, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Law, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.IEEE, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.Journal, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [FieldInfo(Ixririo.EvleVo.Model.BibliographyType.JournalJMKJ, "共享人", IsRequired = false, Layout = Layout.Attachment, Order = 00)]
        [Control(false, false, Ixririo.EvleVo.Model.ControlTypeEnum.Text, Int32.MaxValue)]
        [Ixririo.EvleVo.Model.FieldInfo(BibliographyType.Patent, "共享人", IsRequired = false, Layout = Ixririo.EvleVo.Model.Layout.Attachment, Order = 00)]
        public string ShareCreator { get; set; }



        /// <summary>
        /// 线上数据库搜索时的条件，Bit为表示，0：和条件 1：或条件 2：非条件（默认全为0） 
        /// </summary>
        [Column("Reserve", DbType.Int32)]
        public int Reserve { get; set; }
#region Clone
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The serialize-then-deserialize round trip yields new objects for the fields that
            // BinaryFormatter writes, so the copy shares no mutable members with this instance.
            BinaryFormatter Formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            Formatter.Serialize(stream, this);
            // Rewinds to the start; without it Deserialize would read from the end of the data and
            // throw SerializationException.
            stream.Position = 0;
            // The result is typed object, as ICloneable.Clone declares, so a caller needs a cast
            // to use it as a Bibliography.
            object clonedObj = Formatter.Deserialize(stream);
            return clonedObj;
        }
        #endregion

    }
}
