namespace Ixririo.EvleVo.Model
{
    using System;

    /// <summary>
    /// 模板
    /// </summary>   
    [Serializable]
    public class Template
    {
        #region ----------属性----------  

        /// <summary>
        /// 模板Id
        /// </summary>
        public Guid TemplateID
        {
            // Not mapped to a table; it carries template data between layers.
            get;
            set;
        }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            get;
            set;
        }

        /// <summary>
        /// 软件类型
        /// </summary>
        public int SoftWareType
        {
            get;
            set;
        }

        /// <summary>
        /// 应用类型
        /// </summary>
        public int ApplicationType
        {
            get;
            set;
        }

        /// <summary>
        /// 后缀名
        /// </summary>
        public string Suffix
        {
            get;
            set;
        }

        /// <summary>
        /// 模板地址
        /// </summary>
        public string Path
        {
            // A string here, whereas TeamTemplateModel.Path is a Guid. Copying one into the other
            // needs a conversion.
            get;
            set;
        }
        /// <summary>
        /// PublisherID
        /// </summary>
        public int SourceID
        {
            // The existing comment labels this PublisherID, but it is an int while
            // TeamTemplateModel.PublisherID is a string.
            get;
            set;
        }
        /// <summary>
        /// Publisher
        /// </summary>
        public string Source
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime TimeCreate
        {
            get;
            set;
        }

        /// <summary>
        /// 服务器的ServerTemplateID
        /// </summary>
        public int ServerTemplateID
        {
            get;
            set;
        }

        /// <summary>
        /// 在服务器的IcoindexID
        /// </summary>
        public int IcoIndex
        {
            // Index of the template's icon on the server, per the existing comment.
            get;
            set;
        }

        /// <summary>
        /// 团队自己的TeamID
        /// </summary>
        public int TeamID
        {
            get;
            set;
        }
        #endregion
    }
}
