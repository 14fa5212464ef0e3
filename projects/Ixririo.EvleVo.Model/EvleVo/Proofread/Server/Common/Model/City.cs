/*
 * Carries one city record made of several values: an integer city ID, integer IDs for the country
 * and the province it belongs to, Chinese and English names, an alias and an IsSelf flag. Each
 * value sits in a field behind a plain get/set property. Nothing checks that the IDs point to
 * existing records or that the names are non-null.
 */
namespace EvleVo.Proofread.Server.Common.Model
{
    public class City
    {
        int cityID;

        public int CityID
        {
            get { return cityID; }
            set { cityID = value; }
        }
        int countryIDBelongTo;

        public int CountryIDBelongTo
        {
            get { return countryIDBelongTo; }
            set { countryIDBelongTo = value; }
        }
        int provinceID;

        public int ProvinceID
        {
            get { return provinceID; }
            set { provinceID = value; }
        }
        string cityChineseName;

        public string CityChineseName
        {
            get { return cityChineseName; }
            set { cityChineseName = value; }
        }
        string cityEnglishName;

        public string CityEnglishName
        {
            get { return cityEnglishName; }
            set { cityEnglishName = value; }
        }
        string cityAlias;

        public string CityAlias
        {
            get { return cityAlias; }
            set { cityAlias = value; }
        }
        bool isSelf;

        public bool IsSelf
        {
            get { return isSelf; }
            set { isSelf = value; }
        }
    }
}
