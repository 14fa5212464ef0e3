/*
 * Holds one group's data as exchanged with the server: ids, text details, type, owner and creator,
 * dates, access levels, share folder ids and resource sizes. Every text member is marked XmlIgnore
 * and has a CDATA companion property, so XmlSerializer writes and reads the text only through the
 * companion. ManagerIds and Deleted are XmlIgnore with no companion, so they never appear in the
 * XML.
 */
using System;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 群组信息数据实体
    /// </summary>
    public class GroupInfo
    {
        /// <summary>
        /// 群组的整形标志位，服务端针对XML序列化使用
        /// </summary>
        public int GroupIdInt { get; set; }

        /// <summary>
        /// 群组ID
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// 群组名称
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Name { get; set; }
        /// <summary>
        /// XML carries the name through this property; it wraps the string for writing and unwraps
        /// it when reading.
        /// </summary>
        public CDATA NameCDATA
        {
            // Relies on an implicit conversion from string to CDATA, and a null Name is passed to
            // that conversion as is.
            get { return Name; }
            set
            {
                // A null CDATA clears Name rather than reading Value from a null object.
                if (value == null)
                {
                    Name = null;
                    return;
                }

                // Only the wrapped text is kept; the CDATA object itself is not stored.
                Name = value.Value;
            }
        }
        /// <summary>
        /// 描述详细信息
        /// </summary>
       [System.Xml.Serialization.XmlIgnore]
        public string Description { get; set; }
        /// <summary>
        /// Uses the same CDATA pattern as NameCDATA, here for Description.
        /// </summary>
        public CDATA DescriptionCDATA
        {
            get { return Description; }
            set
            {
                if (value == null)
                {
                    Description = null;
                    return;
                }

                Description = value.Value;
            }
        }
        /// <summary>
        /// 描述图片地址
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Affiche { get; set; }
        /// <summary>
        /// Uses the same CDATA pattern as NameCDATA, here for the picture address.
        /// </summary>
        public CDATA AfficheCDATA
        {
            get { return Affiche; }
            set
            {
                if (value == null)
                {
                    Affiche = null;
                    return;
                }

                Affiche = value.Value;
            }
        }
        /// <summary>
        /// 组类型
        /// </summary>
        public int Type    { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DateCreate { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// Owner类型
        /// </summary>
        public int OwnerType { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int GroupState { get; set; }
        /// <summary>
        /// 语言
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Language { get; set; }
        /// <summary>
        /// Uses the same CDATA pattern as NameCDATA, here for Language.
        /// </summary>
        public CDATA LanguageCDATA
        {
            get { return Language; }
            set
            {
                if (value == null)
                {
                    Language = null;
                    return;
                }

                Language = value.Value;
            }
        }
        /// <summary>
        /// 可访问权限
        /// </summary>
        public int IdentityAuthentication { get; set; }
        
        /// <summary>
        /// 可知最低权限等级
        /// </summary>
        public int GroupSeeGrade { get; set; }
        /// <summary>
        /// 所有人数
        /// </summary>
        public int Proprietor
        {
            // A plain auto-property without XmlIgnore, so it is serialized like the other int
            // members.
            get;
            set;
        }

        /// <summary>
        /// 共享文献的文件夹ID
        /// </summary>

        public int ShareBibFolderId { get; set; }

        /// <summary>
        /// 共享文件的文件夹ID
        /// </summary>
        public int ShareFolderId { get; set; }
        /// <summary>
        /// 群组文献资源大小
        /// </summary>
        public long BibliographySize { get; set; }
        /// <summary>
        /// 群组附件资源大小
        /// </summary>
        public long FileSize { get; set; }
        /// <summary>
        /// 群组知识卡资源大小
        /// </summary>
        public long KnowledgeCardSize { get; set; }

        /// <summary>
        /// 共享知识卡的文件夹id
        /// </summary>
        public int ShareCardFolderId { get; set; }

        /// <summary>
        /// 群组管理者ID
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int[] ManagerIds { get; set; }

        /// <summary>
        /// 删除
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Deleted { get; set; }
    }
}
