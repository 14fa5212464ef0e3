/*
 * Records one analysis request made of several values: its integer job number, the raw input text,
 * the creation time, and the requesting user's Guid and IP. Each value sits behind a plain
 * property. UserIP is kept as free text and its format is not checked.
 */
using System;

namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 存储分析的历史实体类
    /// </summary>
    public class MetadataAnalysisJob
    {
        int _jobNumber;

        public int JobNumber
        {
            get { return _jobNumber; }
            set { _jobNumber = value; }
        }
        string _rawMaterials;

        public string RawMaterials
        {
            get { return _rawMaterials; }
            set { _rawMaterials = value; }
        }
        DateTime _dateCreated;

        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; }
        }
        Guid _userID;

        public Guid UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        string _userIP;

        public string UserIP
        {
            get { return _userIP; }
            set { _userIP = value; }
        }
    }
}
