/*
 * Holds one SystemTemplates record as fields behind plain properties: an id, template name,
 * software and application type codes, a suffix, a Guid path and a string path, a publisher id,
 * created and updated times, a disable code and a download count. The class carries a Table
 * attribute, but none of its properties carries a Column attribute. No getter or setter does more
 * than read or store its field.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 系统模板的数据实体。SystemTemplate
    /// </summary>
    [Serializable]
    [Table("SystemTemplates")]
   public class systempTemplateModel
    {
        /// <summary>
        /// The int fields start at 0 and the string fields at null until set.
        /// </summary>
        private int systemtemplateID;
        /// <summary>
        /// 获取或设置systemtemplateID
        /// </summary>
        public int SystemtemplateID
        {
            get { return systemtemplateID; }
            set { systemtemplateID = value; }
        }

        private string templateName;
        /// <summary>
        /// 获取或设置templateName
        /// </summary>
        public string TemplateName
        {
            
            get{ return templateName;}
            set { templateName = value; }
        }

        /// <summary>
        /// SoftWareType and ApplicationType are raw ints with no range check; any value is stored
        /// as given.
        /// </summary>
        private int softWareType;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public int SoftWareType
        {
            get
            {
                return softWareType;
            }
            set
            {
                softWareType = value;
            }
        }


        private int applicationType;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public int ApplicationType
        {
            get
            {
                return applicationType;
            }
            set
            {
                applicationType = value;
            }
        }


        private string suffix;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public string Suffix
        {
            get
            {
                return suffix;
            }
            set
            {
                suffix = value;
            }
        }


        /// <summary>
        /// Path is a Guid and StringPath a separate string; setting one does not update the other.
        /// </summary>
        private System.Guid path;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public System.Guid Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        private string stringPath;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public string StringPath
        {
            get
            {
                return stringPath;
            }
            set
            {
                stringPath = value;
            }
        }


        /// <summary>
        /// PublisherID is held as a string, not a Guid.
        /// </summary>
        private string publisherID;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public string PublisherID
        {
            get
            {
                return publisherID;
            }
            set
            {
                publisherID = value;
            }
        }


        /// <summary>
        /// TimeCreate and TimeUpdate stay DateTime.MinValue until set; nothing here stamps them.
        /// </summary>
        private System.DateTime timeCreate;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public System.DateTime TimeCreate
        {
            get
            {
                return timeCreate;
            }
            set
            {
                timeCreate = value;
            }
        }


        private System.DateTime timeUpdate;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public System.DateTime TimeUpdate
        {
            get
            {
                return timeUpdate;
            }
            set
            {
                timeUpdate = value;
            }
        }


        /// <summary>
        /// Disable is an int, not a bool, so any value is stored as given.
        /// </summary>
        private int disable;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public int Disable
        {
            get
            {
                return disable;
            }
            set
            {
                disable = value;
            }
        }


        /// <summary>
        /// DownloadTimes is a plain counter; nothing here increments it, so callers must set the
        /// new total.
        /// </summary>
        private int downloadTimes;

        /// <summary>
        /// 获取或设置
        /// </summary>
        public int DownloadTimes
        {
            get
            {
                return downloadTimes;
            }
            set
            {
                downloadTimes = value;
            }
        }

    }
}
