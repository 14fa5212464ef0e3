/*
 * Holds one journal's full name with its abbreviations under several citation conventions, plus
 * ownership and timestamp data, and is shaped for XmlSerializer with journalName as the root
 * element. Every member is a plain get/set property over a private field. Converting between
 * abbreviation forms therefore means reading one property and writing another, and no property
 * fills in or checks any other.
 */
using System;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 期刊名缩写对象，用于期刊使用不同缩写方式处理时的转换
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("journalName")]
   public class JournalName
    {
        private Guid _journalId;
        private Guid _NFJournalId;
        private string _fullName;
        private string _foreignName;
        private string _apaName;
        private string _iso4Name;
        private string _sciName;
        private string _pubMedName;
        private bool _isSelf;
        private DateTime _dateCreated;
        private DateTime _lastUpdate;
        private string _journalSource;

        [System.Xml.Serialization.XmlElement("journalId")]
        public Guid JournalId { get { return this._journalId; } set { _journalId = value; } }

        /// <summary>
        /// NFJournalId is a second Guid kept alongside JournalId, and the class defines no relation
        /// between the two.
        /// </summary>
        [System.Xml.Serialization.XmlElement("nfJournalId")]
        public Guid NFJournalId { get { return this._NFJournalId; } set { this._NFJournalId = value; } }

        [System.Xml.Serialization.XmlElement("fullName")]
        public string FullName { get { return this._fullName; } set { _fullName = value; } }

        [System.Xml.Serialization.XmlElement("foreignName")]
        public string ForeignName { get { return this._foreignName; } set { _foreignName = value; } }

        [System.Xml.Serialization.XmlElement("apaName")]
        public string APAName { get { return this._apaName; } set { _apaName = value; } }

        [System.Xml.Serialization.XmlElement("iso4Name")]
        public string ISO4Name { get { return this._iso4Name; } set { _iso4Name = value; } }

        [System.Xml.Serialization.XmlElement("sciName")]
        public string SCIName { get { return this._sciName; } set { _sciName = value; } }

        [System.Xml.Serialization.XmlElement("pubMedName")]
        public string PubMedName { get { return this._pubMedName; } set { _pubMedName = value; } }

        /// <summary>
        /// XmlSerializer writes this bool as true or false.
        /// </summary>
        [System.Xml.Serialization.XmlElement("isSelf")]
        public bool IsSelf { get { return this._isSelf; } set { _isSelf = value; } }

        /// <summary>
        /// Both DateTime values are DateTime.MinValue when never assigned, and they are written in
        /// XmlSerializer's date-time format.
        /// </summary>
        [System.Xml.Serialization.XmlElement("dateCreated")]
        public DateTime DateCreated { get { return this._dateCreated; } set { _dateCreated = value; } }

        [System.Xml.Serialization.XmlElement("lastUpdate")]
        public DateTime LastUpdate { get { return this._lastUpdate; } set { _lastUpdate = value; } }

        /// <summary>
        /// Unlike the other camel-case element names, this one is JournalSource with a capital J,
        /// so incoming XML must use that exact casing to fill the property.
        /// </summary>
        [System.Xml.Serialization.XmlElement("JournalSource")]
        public string JournalSource { get { return this._journalSource; } set { _journalSource = value; } }
    }
}
