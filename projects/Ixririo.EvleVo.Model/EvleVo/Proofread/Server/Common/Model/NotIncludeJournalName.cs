
/*
 * Maps a raw journal name to an office journal name under an integer Id. Each value is stored in a
 * field behind a plain get/set property.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
    public class NotIncludeJournalName
    {
        int _id;
        public int Id 
        {
            get { return _id; }
            set { _id = value; }
        }
        
        string _rawJournalName;
        
        public string RawJournalName
        {
            get { return _rawJournalName; }
            set { _rawJournalName = value; }
        }
        string _officeJournalName;

        public string OfficeJournalName
        {
            get { return _officeJournalName; }
            set { _officeJournalName = value; }
        }
    }
}
