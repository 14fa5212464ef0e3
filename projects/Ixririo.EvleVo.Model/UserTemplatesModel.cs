/*
 * Serializable template record built from private fields, each read and written through one
 * property with no checks. It carries a Table attribute naming SystemTemplates but has no Column
 * attributes.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;


namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table(Name = "SystemTemplates")]
    public class UserTemplatesModel 
    {
        /// <summary>
        /// The Guid ids default to Guid.Empty until they are set.
        /// </summary>
        private Guid usertemplateID;

        public Guid UsertemplateID
        {
            get { return usertemplateID; }
            set { usertemplateID = value; }
        }
        private Guid userID;

        public Guid UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        private string templateName;

        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }
        /// <summary>
        /// SoftWareType and ApplicationType are plain ints whose meanings are not defined here.
        /// </summary>
        private int softWareType;

        public int SoftWareType
        {
            get { return softWareType; }
            set { softWareType = value; }
        }
        private int applicationType;

        public int ApplicationType
        {
            get { return applicationType; }
            set { applicationType = value; }
        }
        private string suffix;

        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }
        /// <summary>
        /// Path is a Guid while StringPath holds a string; the two are separate values and nothing
        /// here keeps them in step.
        /// </summary>
        private Guid path;

        public Guid Path
        {
            get { return path; }
            set { path = value; }
        }
        /// <summary>
        /// Both timestamps start at DateTime.MinValue and change only when they are set.
        /// </summary>
        private DateTime timeCreate;

        public DateTime TimeCreate
        {
            get { return timeCreate; }
            set { timeCreate = value; }
        }
        private DateTime timeUpdate;

        public DateTime TimeUpdate
        {
            get { return timeUpdate; }
            set { timeUpdate = value; }
        }

        /// <summary>
        /// ServerTemplateID is an int, unlike the Guid ids above, and defaults to zero.
        /// </summary>
        private int serverTemplateID;

        /// <summary>
        /// ServertemplateId
        /// </summary>
        public int ServerTemplateID
        {
            get { return serverTemplateID; }
            set { serverTemplateID = value; }
        }
        private string stringPath;

        /// <summary>
        /// 保存路径
        /// </summary>
        public string StringPath
        {
            get { return stringPath; }
            set { stringPath = value; }
        }
    }
}
