/*
 * Extends the shared bibliography model with proofreading data: a local full-text file path,
 * status and ready state, sample and sync flags, and a data-accuracy checkbox kept in the low bit
 * of an integer field. Attributes on the properties give, per bibliography type, the label, layout
 * and order used when a field is shown, and map some properties to database columns. Clone makes
 * an independent copy through a binary serialize and deserialize round trip, which is why the
 * class is marked serializable.
 */
using System;
using BibliographyReadyState = EvleVo.KMS.Clients.Model.BibliographyReadyState;
using BibliographyStatusFlag = EvleVo.KMS.Clients.Model.BibliographyStatusFlag;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// Serializable is required by Clone, because BinaryFormatter throws for types not marked with
    /// it; the XmlRoot namespace applies only when the object is written with XmlSerializer.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://services.example/Type/Client"
   + "http://services.example/Type/ClientOnlineDatabase"
   )]
    public class Bibliography : Ixririo.EvleVo.Model.Bibliography, ICloneable
    {
        /// <summary>
        /// Runs only the base parameterless constructor, so every property declared here keeps its
        /// default value until set.
        /// </summary>
        public Bibliography()
            : base()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bibliographyId">文献ID</param>
        public Bibliography(Guid bibliographyId)
        {
            // The parameterless base constructor runs implicitly before this assignment; nothing
            // else is copied or set.
            base.BibliographyId = bibliographyId;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="bibliographyId">文献ID</param>
        /// <param name="bibliography">文献</param>
        public Bibliography(Guid bibliographyId, Bibliography bibliography)
            : base(bibliography)
        {
            // Assigned after the base constructor has taken its data from the source, so the new
            // object carries bibliographyId rather than the source's id; this constructor itself
            // assigns none of the properties declared in this class.
            base.BibliographyId = bibliographyId;
        }
        /// <summary>
        /// 书目文献的唯一ID
        /// </summary>
        public Guid BibliographyOldId { get; set; }
        /// <summary>
        /// Every bibliography type gets the same label, Start layout and order 56, so the local
        /// full-text field sits in the same place whatever the type.
        /// </summary>
        [FieldInfo(BibliographyType.None, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Book, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Degree, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.InPress, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Journal, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Patent, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [Control(true, false, ControlTypeEnum.None, int.MaxValue)]
        [FieldInfo(BibliographyType.Report, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Course, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.WebPage, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Conference, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Newspaper, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Dictionary, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Standards, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Chapter, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Software, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        [FieldInfo(BibliographyType.Other, "本地全文文件", IsRequired = true, Layout = Layout.Start, Order = 56)]
        public string LocalFulltext { get; set; }
        /// <summary>
        /// Unlike LocalFulltext, only the None type gets a FieldInfo here, placed at the End layout
        /// with order 95.
        /// </summary>
        [Control(false, false, ControlTypeEnum.None, int.MaxValue)]
        [FieldInfo(BibliographyType.None, "附件标记", IsRequired = true, Layout = Layout.End, Order = 95)]
        public BibliographyStatusFlag StatusFlags { get; set; }

        public BibliographyReadyState ReadyState { get; set; }
        /// <summary>
        /// 是否样本数据
        /// </summary>
        [Column("IsSample", System.Data.DbType.Boolean)]
        public bool IsSample { get; set; }

        /// <summary>
        /// 是否已同步到在线库
        /// </summary>
        [Column("IsSynchronization", System.Data.DbType.Boolean)]
        public bool IsSynchronization { get; set; }

        /// <summary>
        /// Holds bit flags; the shown code uses only bit 0, through IsDataVeracity, and never
        /// touches the other bits.
        /// </summary>
        public int BackupField { get; set; }

        /// <summary>
        /// 最低位表示基本数据准确，此值仅用于校对
        /// </summary>
        [FieldInfo(BibliographyType.None, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.InPress, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.WebPage, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Conference, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Newspaper, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Book, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Degree, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Journal, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Report, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [Control(true, true, ControlTypeEnum.CheckBox, 2)]
        [FieldInfo(BibliographyType.Patent, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Course, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Standards, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Dictionary, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Chapter, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Software, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        [FieldInfo(BibliographyType.Other, "基本数据准确", IsRequired = true, Layout = Layout.Right, Order = 139)]
        public bool IsDataVeracity
        {
            get
            {
                // Masks off all but bit 0, so other bits never change the result: BackupField 6
                // (binary 110) reads false, 7 reads true.
                return (this.BackupField & (0x1)) == 1;
            }
            set
            {
                // Sets or clears only bit 0 and keeps the rest: true on 6 gives 7, false on 7
                // gives 6.
                if (value)
                    this.BackupField |= (0x1);
                else
                    this.BackupField &= ~(0x1);
            }
        }

        /// <summary> 
        /// 克隆
        /// </summary> 
        /// <returns></returns> 
        public object Clone()
        {
            // Serializing the whole object graph yields a deep copy that shares no referenced
            // objects with the original; every object reachable from this one must be serializable
            // or Serialize throws.
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, this);
            // Serialize leaves the position at the end, so without this rewind Deserialize would
            // find no data.
            ms.Position = 0;
            // The copy comes back typed as object and must be cast to Bibliography.
            return bf.Deserialize(ms);
        }
    }
}
