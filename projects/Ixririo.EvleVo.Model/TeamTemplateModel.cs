/*
 * Describes one team template as a plain data class mapped to the SystemTemplates table rather
 * than a table named after the class. Every public property simply reads and writes its own
 * private field, and no property carries a Column attribute.
 */
using System;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Mapping.Table("SystemTemplates")]
    public class TeamTemplateModel
    {
        #region Model
        /// <summary>
        /// Each field has exactly one public property with the same name capitalized, and no
        /// property validates its value or derives state from another.
        /// </summary>
        private int teamtemplateID;
        private int teamID;
        private string templateName;
        private int softWareType;
        private int applicationType;
        private string suffix;
        /// <summary>
        /// path is a Guid while stringPath holds a string; they are separate fields, and neither is
        /// derived from the other.
        /// </summary>
        private Guid path;
        private string publisherID;
        private DateTime timeCreate;
        private DateTime timeUpdate;
        /// <summary>
        /// disable is an int, not a bool, so any integer can be stored; nothing here limits it to 0
        /// or 1.
        /// </summary>
        private int disable;
        /// <summary>
        /// downloadTimes is never incremented here; callers set it.
        /// </summary>
        private int downloadTimes;
        private int serverTemplateID;
        private string stringPath;
        private string teamName;
        public int TeamtemplateID
        {
            set { teamtemplateID = value; }
            get { return teamtemplateID; }
        }
        public int TeamID
        {
            set { teamID = value; }
            get { return teamID; }
        }
        public string TemplateName
        {
            set { templateName = value; }
            get { return templateName; }
        }
        public int SoftWareType
        {
            set { softWareType = value; }
            get { return softWareType; }
        }
        public int ApplicationType
        {
            set { applicationType = value; }
            get { return applicationType; }
        }
        public string Suffix
        {
            set { suffix = value; }
            get { return suffix; }
        }
        public Guid Path
        {
            set { path = value; }
            get { return path; }
        }
        public string PublisherID
        {
            set { publisherID = value; }
            get { return publisherID; }
        }
        public DateTime TimeCreate
        {
            set { timeCreate = value; }
            get { return timeCreate; }
        }
        public DateTime TimeUpdate
        {
            set { timeUpdate = value; }
            get { return timeUpdate; }
        }
        public int Disable
        {
            set { disable = value; }
            get { return disable; }
        }
        public int DownloadTimes
        {
            set { downloadTimes = value; }
            get { return downloadTimes; }
        }
        public int ServerTemplateID
        {
            set { serverTemplateID = value; }
            get { return serverTemplateID; }
        }
        public string StringPath
        {
            set { stringPath = value; }
            get { return stringPath; }
        }
        public string TeamName
        {
            set { teamName = value; }
            get { return teamName; }
        }
        #endregion Model

    }
}
