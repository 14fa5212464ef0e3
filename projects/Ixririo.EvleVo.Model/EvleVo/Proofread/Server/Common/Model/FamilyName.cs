/*
 * Holds one family-name entry made of several values: the name text, its pinyin, an integer ID,
 * and the IsSelf and IsChina flags. Each value is stored in a field behind a plain, unchecked
 * property.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
    public class FamilyName
    {
        string _familyName;

        /// <summary>
        /// The property name keeps its leading underscore, so code that binds by member name must
        /// use _FamilyName.
        /// </summary>
        public string _FamilyName
        {
            get { return _familyName; }
            set { _familyName = value; }
        }
        

        bool _isSelf;

        public bool IsSelf
        {
            get { return _isSelf; }
            set { _isSelf = value; }
        }
        int _familyNameID;

        public int FamilyNameID
        {
            get { return _familyNameID; }
            set { _familyNameID = value; }
        }
        bool isChina;

        public bool IsChina
        {
            get { return isChina; }
            set { isChina = value; }
        }
        string familyNamePinyin;

        public string FamilyNamePinyin
        {
            get { return familyNamePinyin; }
            set { familyNamePinyin = value; }
        }
    }
}
